/*
 * Swaps a blanket between a folded sprite and an on-bed sprite as it is dragged over or away from
 * a container whose tagName matches its own, resizing its collider and snapping it onto that
 * container. PickController events drive every change, and Start caches the folded sprite and
 * original collider size so each path back to folded can restore them. When either sleep position
 * holds a child, a sleep-state object is shown and, shortly after, DisableCloth turns off a
 * collider inside each sleeper's hierarchy; HandleOnWasRemoved turns it back on. ChangeStage lets
 * other code show or hide the sleep state after a brief delay.
 */
using UnityEngine;

namespace Zalmera
{
    public class Blanket : MonoBehaviour
    {
        PickController pc;
        public Sprite onBed;
        Sprite folded;
        SpriteRenderer sr;
        BoxCollider2D box;
        public Vector2 newBoxSize;
        Vector2 oldBoxSize;
        public Container sleepPos1;
        public Container sleepPos2;
        /// <summary>
        /// Taken from child 1 in Start; shown while someone lies under the blanket.
        /// </summary>
        GameObject sleepSt;

        public TagName tagName;

        AudioController ac;
        bool isSleeping;


		void Start ()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleMouseDragNoCollHit;
            pc.OnWasAccepted += HandleOnWasAccepted;
            pc.OnWasRemoved += HandleOnWasRemoved;
            pc.OnMouseDown += HandleOnMouseDown;
            pc.OnMouseUp += HandleOnMouseUp;

            // One AudioController is created here and reused, so drag ticks check IsPlaying
            // instead of starting overlapping sounds.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "drop pillow", 1.0f);
            box = GetComponent<BoxCollider2D>();
            oldBoxSize = box.size;
            // Needs at least two children: child 0 holds the sprite renderer and child 1 the
            // sleep-state object.
            sleepSt = transform.GetChild(1).gameObject;

            sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
            // Whatever sprite is shown at start becomes the folded look, so the prefab must start
            // folded.
            folded = sr.sprite;
        }

        void HandleMouseDragCollHit(Container cont)
        {
            if (cont.tagName == this.tagName)
            {
                // Takes the container's sort order so the blanket draws at the bed's depth; the
                // container must carry an OverriderSortOrder component.
                GetComponent<PickController>().SetSortingOrderTo(cont.GetComponent<OverriderSortOrder>().sortingOrder);

                // The sound plays only on the tick where the sprite first flips to onBed; later
                // ticks over the same bed find it already set and stay silent.
                if (sr.sprite != onBed && !ac.IsPlaying)
                {
                    ac.Play();
                }

                sr.sprite = onBed;

                box.size = newBoxSize;
                GetComponent<PickController>().transform.position = cont.transform.position;

                // One occupied sleep position is enough; each drag tick over the bed with a
                // sleeper schedules another DisableCloth 0.2 s later.
                if (sleepPos1.transform.childCount > 0 || sleepPos2.transform.childCount > 0)
                {
                    sleepSt.SetActive(true);
                    Invoke("DisableCloth", 0.2f);
                }
            }
            else
            {
                GetComponent<PickController>().SetSpritesSortingOrders(false);
                ac.Stop();
                sr.sprite = folded;

                box.size = oldBoxSize;

                sleepSt.SetActive(false);
            }
        }

        void HandleMouseDragNoCollHit()
        {
            GetComponent<PickController>().SetSpritesSortingOrders(false);
            ac.Stop();
            sr.sprite = folded;

            box.size = oldBoxSize;

            sleepSt.SetActive(false);
        }

        void HandleOnMouseDown()
        {
            // Sleep-position colliders stay off for the whole drag so they cannot take the hover
            // before the bed; HandleOnMouseUp turns them back on.
            sleepPos1.GetComponent<BoxCollider2D>().enabled = false;
            sleepPos2.GetComponent<BoxCollider2D>().enabled = false;
        }

        void HandleOnMouseUp()
        {
            sleepPos1.GetComponent<BoxCollider2D>().enabled = true;
            sleepPos2.GetComponent<BoxCollider2D>().enabled = true;
        }

        void HandleOnWasAccepted(Container cont)
        {
            // Being taken into the right hand or a container tagged None returns the blanket to
            // its folded look and hides the sleep state.
            if (cont.tagName == TagName.CharHandR || cont.tagName == TagName.NONE)
            {
                ac.Stop();
                sr.sprite = folded;

                box.size = oldBoxSize;
                sleepSt.SetActive(false);
            }
        }

        public void DisableCloth()
        {
            // Follows the sleeper's child 0, then its child 0, then child 6, and turns off that
            // object's collider.
            if (sleepPos1.transform.childCount > 0 && sleepPos1.transform.GetChild(0).GetChild(0).GetChild(6) != null)
            {
                sleepPos1.transform.GetChild(0).GetChild(0).GetChild(6).GetComponent<BoxCollider2D>().enabled = false;
            }

            if (sleepPos2.transform.childCount > 0 && sleepPos2.transform.GetChild(0).GetChild(0).GetChild(6) != null)
            {
                sleepPos2.transform.GetChild(0).GetChild(0).GetChild(6).GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        void HandleOnWasRemoved(Container cont)
        {
            // Only removal from a container that matches this blanket's tagName restores the
            // sleepers' colliders, mirroring DisableCloth.
            if (cont.tagName == tagName)
            {
                if (sleepPos1.transform.childCount > 0 && sleepPos1.transform.GetChild(0).GetChild(0).GetChild(6) != null)
                {
                    sleepPos1.transform.GetChild(0).GetChild(0).GetChild(6).GetComponent<BoxCollider2D>().enabled = true;
                }

                if (sleepPos2.transform.childCount > 0 && sleepPos2.transform.GetChild(0).GetChild(0).GetChild(6) != null)
                {
                    sleepPos2.transform.GetChild(0).GetChild(0).GetChild(6).GetComponent<BoxCollider2D>().enabled = true;
                }
            }
        }

        public void ChangeStage(bool isSleeping)
        {
            // Stored in the field so Delay, run by name 0.05 s later, can read it; a second call
            // inside that window overwrites it and both queued calls see the newer value.
            this.isSleeping = isSleeping;
            Invoke("Delay", 0.05f);
        }

        void Delay()
        {
            if (isSleeping)
            {
                sleepSt.SetActive(true);
            }
            else if(sleepPos1.IsEmpty && sleepPos2.IsEmpty)
            {
                sleepSt.SetActive(false);
            }
        }
    }
}
