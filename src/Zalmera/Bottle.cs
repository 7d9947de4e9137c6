/*
 * Sprays particles and plays a spray sound while the bottle is dragged over a container tagged
 * CharOutfit, and stops emission when the drag leaves every container or the mouse is released.
 * alreadyCalled gates the spray so repeated drag ticks do not restart it.
 */
using UnityEngine;



namespace Zalmera
{
    public class Bottle : MonoBehaviour
    {
        PickController pc;
        ParticleSystem ps;
        bool alreadyCalled;

        void Start()
        {
            pc = GetComponent<PickController>();
            ps = transform.GetChild(1).GetComponent<ParticleSystem>();

            pc.OnMouseDragCollHit += OnHover;
            pc.OnMouseDragNoCollHit += OffHover;
            pc.OnMouseUp += OffHover;
        }

        void OnHover(Container cont)
        {
            if(cont.tagName == Zalmera.TagName.CharOutfit)
            {
                if (!alreadyCalled)
                {
                    alreadyCalled = true;
                    ps.Play();
                    ps.enableEmission = true;

                    // Cancelling first keeps only one pending sound; it fires 0.1 s after the
                    // spray starts, and reset clears the gate 1.5 s later so a long hover sprays
                    // again.
                    CancelInvoke("delaySound");
                    Invoke("delaySound", 0.1f);
                }
            }
        }

        void OffHover()
        {
            ps.enableEmission = false;
            alreadyCalled = false;
        }

        void delaySound()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "perfume spray");
            Invoke("reset", 1.5f);
        }
            void reset()
            {
            alreadyCalled = false;
            }
     
    }
}
