/*
 * Shows one star slot per unit of a MenuLockItem's price and fills as many as the player's balance
 * in that item's currency covers, switching the lock icon once the balance reaches the price.
 * SetLock rebuilds the slots for an item. StarsChanged, subscribed in Start to MenuCanvas's
 * StarsAmmountChanged, refreshes the fill, and does nothing until SetLock has set an item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class StarsBar : MonoBehaviour
    {
        List<GameObject> stars;
        public GameObject Effect;

        public UnityEngine.UI.Image LockRenderer;
        public Sprite Locked;
        public Sprite Unlocked;
        
        

        MenuLockItem itm;
        public GameObject StarObject;

        public void SetLock(MenuLockItem item)
        {
            // Children are gathered first and then destroyed, clearing the slots from any earlier
            // item.
            List<Transform> trns = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                trns.Add(transform.GetChild(i));
            }
            for (int i = 0; i < trns.Count; i++)
            {
                Destroy(trns[i].gameObject);
            }


            stars = new List<GameObject>();
            itm = item;

            for (int i = 0; i < itm.Price; i++)
            {
                // Each slot's first child is its filled marker, which StarsChanged switches on or
                // off.
                GameObject g = Instantiate(StarObject);
                g.transform.SetParent(this.transform);
                g.transform.localScale = Vector3.one;

                stars.Add(g);
            }
        }

        bool Once = false;
        public void StarsChanged()
        {
            // Unity reports a destroyed component as equal to null, so a destroyed bar
            // unsubscribes itself and returns before touching its objects.
            if (this == null || this.gameObject == null)
            {
                MenuCanvas.Instance.StarsAmmountChanged -= StarsChanged;
                return;
            }

            //only for itms, not for characters
            if (itm == null){
                return;
            }

            int HowMany = MenuLockItem.GetCurrency(itm.currency);

            // Every marker is cleared first, then only the first HowMany are lit.
            for (int i = 0; i < stars.Count; i++)
                stars[i].transform.GetChild(0).gameObject.SetActive(false);
            
    
            //Enough to unlock
            if (HowMany >= itm.Price)
            {
                Effect.SetActive(true);

                // Clamped to the price so the fill loop stays inside stars; with price 3 and a
                // balance of 5, three slots fill.
                HowMany = itm.Price;
                LockRenderer.sprite = Unlocked;
                LockRenderer.rectTransform.localScale = Vector3.one * 1.4f;
            }
            else
            {
                Effect.SetActive(false);

                LockRenderer.sprite = Locked;
                LockRenderer.rectTransform.localScale = Vector3.one;
            }

           
            // With price 5 and a balance of 2, the else branch shows the locked sprite and two
            // slots light.
            for(int i = 0; i < HowMany;i++)
            {
                stars[i].transform.GetChild(0).gameObject.SetActive(true);
            }

         

        }

        void Start()
        {
            MenuCanvas.Instance.StarsAmmountChanged += StarsChanged;
        }
    }

}
