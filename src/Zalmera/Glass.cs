/*
 * Tracks a glass that can be filled, drunk and broken. Champagne calls Fill, holding the glass
 * over a character's mouth for one second drinks it, and a fall of two units or more onto anything
 * not on layer 13 breaks it. The fall height is the y position at mouse release minus the y
 * position at impact.
 */
using UnityEngine;

namespace Zalmera
{
    public class Glass : MonoBehaviour
    {
        public bool isFilled;
        public bool broken;

        public Sprite filledSpr;

        public GameObject brokenFull;
        public GameObject brokenEmpty;

        public GameObject cont;
        public GameObject cont1;
        public GameObject champagneCont;

        Sprite emptySpr;

        PickController pc;

        bool drinked;
        float dropY;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDragCollHit += OnHover;
            pc.OnMouseDragNoCollHit += NoHover;
            pc.OnHitGround += HandleOnHitGround;

            emptySpr = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        }

        void HandleMouseUp()
        {
            // Example: released at y 5 and hitting ground at y 2.5 gives a 2.5 drop, so it breaks;
            // hitting at y 3.5 gives 1.5 and it survives.
            dropY = transform.position.y;
        }

        void OnHover(Container cont)
        {
            // drinked blocks drinking again until Fill or Empty clears it.
            if (cont.tagName == TagName.CharMouth && !drinked)
            {
                Invoke("Drink", 1.0f);
            }
        }

        void NoHover()
        {
            CancelInvoke("Drink");
        }

        void HandleOnHitGround(Collision2D coll)
        {
            
            if(coll.gameObject.layer == 13)
            {
                return;
            }
           

            if(dropY - transform.position.y < 2.0f)
            {
                return;
            }

            broken = true;

            // A full glass shows both broken pieces and an empty one only the empty pieces; cont
            // and cont1 are shown either way.
            if (isFilled)
            {
                brokenEmpty.SetActive(true);
                brokenFull.SetActive(true);
            }
            else
            {
                brokenEmpty.SetActive(true);
            }

            cont.SetActive(true);
            cont1.SetActive(true);

            Destroy(champagneCont.gameObject);
            transform.GetChild(0).gameObject.SetActive(false);

            pc.disableMove = true;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "coffee_glass_breaking");
        }

        void Drink()
        {
            CancelInvoke("Drink");
            drinked = true;
            isFilled = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = emptySpr;
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "drinking from bottle");
        }

        public void Fill()
        {
            // Filling a glass that is already full changes nothing, so drinked keeps its value.
            if (!isFilled)
            {
                isFilled = true;
                drinked = false;
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = filledSpr;
            }
        }

        public void Empty()
        {
            isFilled = false;
            drinked = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = emptySpr;
        }

    }
}
