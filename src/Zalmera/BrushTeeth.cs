/*
 * Tilts the brush to 90 degrees on z and plays its effect while it is dragged over a mouth
 * container. It resets the tilt and stops the sound when the drag touches nothing or the mouse is
 * released. One audio controller, created at start, is reused for every play.
 */
using UnityEngine;

namespace Zalmera
{
    public class BrushTeeth : MonoBehaviour
    {
        PickController pc;
        public AudioClip snd;
        private bool canPlaySound = true;
        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleHover;
            pc.OnMouseDragNoCollHit += HandleNoHover;
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, snd.name, 1f, true);
        }

        void HandleHover(Container cont)
        {
            if (cont.tagName == TagName.CharMouth)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 90);
                // Checking IsPlaying keeps repeated hover calls from restarting the sound.
                if (!ac.IsPlaying)
                    ac.Play();
            }
        }

        void HandleNoHover()
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            ac.Stop();
        }

        void HandleMouseUp()
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            ac.Stop();
        }
    }
}
