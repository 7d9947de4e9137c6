/*
 * Plays the mop sound while, during a drag, the mop's point is over something on layer 11, and
 * stops it otherwise or on release.
 */
using UnityEngine;

namespace Zalmera {
    public class mopRaicast : MonoBehaviour
    {
        public GameObject point;
        public AudioClip dragMopSound;
        PickController pc;

        bool over;
        bool alreadyCalled;
        AudioController ac;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, dragMopSound.name, 1f, true);
        }

        void HandleMouseDrag()
        {
            over = false;
            // The probe spot is the mop's position plus the point's local offset, unrotated and
            // unscaled, cast with zero length.
            RaycastHit2D[] hit = Physics2D.RaycastAll((Vector2)transform.position + (Vector2)point.transform.localPosition, Vector2.down, 0);
            foreach (RaycastHit2D h in hit)
            {
                if (h.transform != null && h.transform.gameObject.layer == 11)
                {
                    over = true;
                    break;
                }
            }

            if (over)
            {
                // alreadyCalled starts the sound once per stretch over layer 11 instead of on each
                // drag step.
                if (!alreadyCalled)
                {
                    alreadyCalled = true;
                    ac.Play();
                }
            }
            else
            {
                alreadyCalled = false;
                ac.Stop();
            }
        }
        void HandleMouseUp()
        {
            ac.Stop();
        }
    }
}
