/*
 * Shows a purchase prompt for a locked character, hidden by a zero scale and shown by TryToUnlock
 * with the item's picture and price. The locked object is kept until Close, so after BuyThis
 * starts MaturityTest and hides the panel, UnlockLastItem can still unlock that object.
 */
using UnityEngine;

namespace Zalmera
{
    using UnityEngine.UI;

    public class CharacterUnlocker : MonoBehaviour
    {
        public static CharacterUnlocker Instance;

        private GameObject locked;
        public RawImage raw;
        public Text Price;

        // Use this for initialization
        private void Awake()
        {
            Instance = this;
            transform.localScale = Vector3.zero;
        }

        public void UnlockLastItem()
        {
            if (locked != null)
                MenuLockItem.SetLockState(locked, false);
        }

        public void UnlockAllChars()
        {
            foreach (MenuLockItem item in GameManager.Instance.lockedItems)
            {
                // Only locked items that carry a CharController are unlocked; other locked items
                // stay as they are.
                if (item.GetComponent<CharController>() && item.IsLocked)
                {
                    item.SetLockState(false);
                }
            }
        }

        public void Close()
        {
            transform.localScale = Vector3.zero;
            locked = null;
        }

        public void BuyThis()
        {
            MaturityTest.Instance.BeginTest();
            transform.localScale = Vector3.zero;
        }

        public void TryToUnlock(GameObject lo, Texture txt, float price)
        {
            transform.localScale = Vector3.one;
            raw.texture = txt;
            locked = lo;

            // The price shows as the float's default text plus "$", e.g. 1.99 becomes "1.99$".
            Price.text = price.ToString() + "$";
        }
    }
}
