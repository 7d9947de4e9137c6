/*
 * Drinks a filled milk bottle after it hovers over a character's mouth for one second, then swaps
 * to the squished sprite and plays a drinking sound. Nothing sets isFilled back to true, so each
 * bottle is drunk only once.
 */
using UnityEngine;

namespace Zalmera
{ 
    public class CH_milkbottle : MonoBehaviour
    {
        PickController pc;
        bool isHover;
        public Sprite squishedBottle;
        bool isFilled = true;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleOnHit;
            pc.OnMouseDragNoCollHit += HandleOnNoHit;
        }

        void HandleOnHit(Container cont)
        {
            if (cont.tagName == TagName.CharMouth && isFilled)
            {
                isHover = true;
                Invoke("Drink", 1.0f);
            }

        }

        void HandleOnNoHit()
        {
            if (isHover)
            {
                // Cancels every pending Invoke on this component, so leaving the mouth before the
                // second passes stops the pending Drink.
                CancelInvoke();
                isHover = false;
            }
        }

        void Drink()
        {
            CancelInvoke("Drink");
            isFilled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = squishedBottle;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "drink milk with straw");
        }


    }
}
