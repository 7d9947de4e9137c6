/*
 * Changes an item's look while it is dragged over an empty container whose tagName matches: child
 * 0 takes the onNeck sprite and optional local offset pos, the item snaps to the container, and
 * the box collider can switch to alternate offset and size. Hovering any other container, leaving
 * all containers, being discarded or being released outside a container restores the defaults
 * captured in Start. A shared AudioController plays the configured sound once as the look changes.
 */
using UnityEngine;

namespace Zalmera
{
    public class ChangeStateInContainer : MonoBehaviour
    {
        PickController pc;
        public Sprite defSpr;
        Vector3 defPos;
        public Sprite onNeck;

        public TagName tagName;
        public Vector2 pos;

        public AudioClip sound;

        public bool inContAtStart;

        AudioController ac;

        public bool changeBoxColliderInUse = true;
        BoxCollider2D boxCollider;
        Vector2 boxColliderOffsetDefault;
        Vector2 boxColliderSizeDefault;
        public Vector2 boxColliderOffsetOn;
        public Vector2 boxColliderSizeOn;

        void Start()
        {
            // Defaults are captured only when changeBoxColliderInUse is set; otherwise boxCollider
            // stays null, so the flag must not be switched on after Start.
            if (changeBoxColliderInUse)
            {
                boxCollider = GetComponent<BoxCollider2D>();
                boxColliderOffsetDefault = boxCollider.offset;
                boxColliderSizeDefault = boxCollider.size;
            }
           
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnMouseDragNoCollHit += HandleMouseDragNoCollHit;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasDiscarded += HandleWasDiscarded;

            // With no defSpr assigned, the sprite shown at start becomes the default.
            if (defSpr == null)
            {
                defSpr = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
            }

            // defPos is read before the inContAtStart offset is applied, so it holds the unplaced
            // position.
            defPos = transform.GetChild(0).transform.localPosition;

            // A pos of zero means no offset, so an item with pos (0,0) keeps its default position
            // both here and while hovering.
            if (inContAtStart && pos != Vector2.zero)
            {
                transform.GetChild(0).transform.localPosition = new Vector3(pos.x, pos.y, transform.GetChild(0).transform.localPosition.z);
            }

            // The clip's name selects the sound; without a clip the literal name "No audio" is
            // passed.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound ? sound.name : "No audio");
        }

        void HandleMouseDragCollHit(Container con)
        {
            if (con.tagName == tagName && con.IsEmpty)
            {
                // The sound plays only when the sprite actually changes, so repeated hover ticks
                // stay silent.
                if (transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != onNeck && !ac.IsPlaying)
                {
                    ac.Play();
                }

                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = onNeck;

                if (pos != Vector2.zero)
                {
                    transform.GetChild(0).transform.localPosition = new Vector3(pos.x, pos.y, transform.GetChild(0).transform.localPosition.z);
                }
                pc.transform.position = con.transform.position;

                if (changeBoxColliderInUse)
                {
                    boxCollider.offset = boxColliderOffsetOn;
                    boxCollider.size = boxColliderSizeOn;
                }
            }
            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = defSpr;
                transform.GetChild(0).transform.localPosition = defPos;

                if (changeBoxColliderInUse)
                {
                    boxCollider.offset = boxColliderOffsetDefault;
                    boxCollider.size = boxColliderSizeDefault;
                }
            }
        }

        void HandleMouseDragNoCollHit()
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = defSpr;
            transform.GetChild(0).transform.localPosition = defPos;

            if (changeBoxColliderInUse)
            {
                boxCollider.offset = boxColliderOffsetDefault;
                boxCollider.size = boxColliderSizeDefault;
            }
        }

        void HandleWasDiscarded(Container con)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = defSpr;
            transform.GetChild(0).transform.localPosition = defPos;

            if (changeBoxColliderInUse)
            {
                boxCollider.offset = boxColliderOffsetDefault;
                boxCollider.size = boxColliderSizeDefault;
            }
        }

        void HandleMouseUp()
        {
            // GetComponentInParent also checks this object itself; the item reverts only when
            // neither it nor any ancestor has a Container, so released inside a container it keeps
            // the placed look.
            if (pc.GetComponentInParent<Container>() == null)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = defSpr;
                transform.GetChild(0).transform.localPosition = defPos;
            }
        }

    }
}
