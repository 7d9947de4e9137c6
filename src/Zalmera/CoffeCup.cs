/*
 * Lets a cup be filled, drunk from at a character's mouth and broken by a long fall.
 * PickController events drive all of it: mouse-up records the release height, a ground hit breaks
 * the cup if it fell far enough, and holding a filled cup over the mouth for one second empties
 * it.
 */
using UnityEngine;

namespace Zalmera {
    public class CoffeCup : MonoBehaviour
    {
        PickController pc;
        public bool isFilled;

        bool isHover;

        public Sprite fullCup;
        /// <summary>
        /// Captured from the child sprite at Start so Drink can restore the empty look.
        /// </summary>
        Sprite emptyCup;

        public GameObject brokenFull;
        public GameObject brokenEmpty;
        public GameObject cont;
        public GameObject cont1;

        float dropY;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleOnHit;
            pc.OnMouseDragNoCollHit += HandleOnNoHit;
            pc.OnHitGround += HandleOnHitGround;

            pc.OnMouseUp += HandleMouseUp;

            emptyCup = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        }

        void HandleMouseUp()
        {
            dropY = transform.position.y;
        }

        void HandleOnHitGround(Collision2D coll)
        {
            // Contacts with objects on layer 13 never break the cup.
            if(coll.gameObject.layer == 13)
            {
                return;
            }            
            
            // The cup must land at least 2 units below its release height: released at y=5,
            // landing at y=3.5 is spared, at y=2.8 it breaks.
            if ((dropY - transform.position.y) < 2)
            {                
                return;
            }
            
            if (isFilled)
            {
                brokenEmpty.SetActive(true);
                brokenFull.SetActive(true);
                cont.SetActive(true);
                cont1.SetActive(true);
                transform.GetChild(0).gameObject.SetActive(false);
                // Disable the PickController and collider so the broken cup stops responding.
                pc.enabled = false;
                pc.BoxColliderObj.enabled = false;
            } else {
                brokenEmpty.SetActive(true);
                cont.SetActive(true);
                cont1.SetActive(true);
                transform.GetChild(0).gameObject.SetActive(false);
                pc.enabled = false;
                pc.BoxColliderObj.enabled = false;
            }

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "coffee_glass_breaking");
        }

        void HandleOnHit(Container cont)
        {
            if(cont.tagName == TagName.CharMouth)
            {
                if (isFilled)
                {
                    isHover = true;
                    // This can fire on each drag step over the mouth, so several Drink calls may
                    // be queued.
                    Invoke("Drink", 1);
                }
            }
        }

        void HandleOnNoHit()
        {
            if (isHover)
            {
                // Leaving the mouth before the second passes cancels every pending call on this
                // component.
                CancelInvoke();
                isHover = false;
            }
            
        }

        void Drink()
        {
            // Drops the other Drink calls queued by repeated hits.
            CancelInvoke("Drink");
            isFilled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = emptyCup;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "drinking from bottle");
        }

        public void AddCoffe()
        {
            isFilled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fullCup;
        }

        public void HandlePickup(bool enable)
        {
            pc.disableMove = enable;
        }       
    }
}
