/*
 * Drives a mop: while it is dragged, a zero-length raycast from its position plus raycastOffset
 * looks for objects on layer L_FREEZE, and over such a floor it loops a mopping sound and plays
 * water particles. Hovering a container tagged MopClean spawns a particle effect and half a second
 * later destroys that container's parent object; hovering one tagged Mop with canRemove set plays
 * UnWet on the container's parent animator. Entering a container, releasing the mouse or leaving
 * the floor silences the sound and clears the water particles.
 */
using UnityEngine;

namespace Zalmera
{
    public class Mop : MonoBehaviour
    {
        public Vector3 raycastOffset;
        public bool canRemove;

        public ParticleSystem ps;
        public ParticleSystem waterParticle;

        PickController pc;

        bool inCont;
        bool soundPlayed;

        Vector3 initPosition;

        AudioController ac;

        /// <summary>
        /// Holds the MopClean container between HandleHover and the delayed CleanCup.
        /// </summary>
        Container lastCup;

        bool alreadyCalled;

        Transform theFloor;

        Vector2 lastMousePos;

        void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDragCollHit += HandleHover;

            pc.OnWasAccepted += HandleOnWasAccepted;
            pc.OnWasRemoved += HandleOnWasRemoved;

            pc.OnMouseDown += HandleOnMouseDown;
            pc.OnMouseDrag += HandleOnMouseDrag;
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "mop_the_floor_loop", 1.0f, true);

            lastMousePos = Vector2.zero;
            theFloor = null;
        }

        void HandleHover(Container cont)
        {
            if (cont.tagName == TagName.Mop && canRemove)
            {
                cont.transform.parent.GetComponent<Animator>().Play("UnWet");
            }

            if (cont.tagName == TagName.MopClean)
            {
                // alreadyCalled stays set until CleanCup runs, so only one clean is queued at a
                // time, and floor mopping in HandleOnMouseDrag is suspended meanwhile.
                if (!alreadyCalled)
                {
                    alreadyCalled = true;
                    lastCup = cont;

                    Instantiate(ps, lastCup.transform.position + new Vector3(0, 0, 0), Quaternion.identity);
                    StopWaterParticle();

                    Invoke("CleanCup", 0.5f);
                }
            }
        }

        void CleanCup()
        {

            // Every Container component under the cup's parent is destroyed before the parent
            // object itself.
            Container[] conts = lastCup.transform.parent.GetComponentsInChildren<Container>();

            foreach (Container cnt in conts)
            {
                Destroy(cnt);
            }

            Destroy(lastCup.transform.parent.gameObject);
            alreadyCalled = false;
        }

        void HandleOnMouseDown()
        {
            initPosition = Vector3.zero;
        }

        void HandleOnMouseDrag()
        {
            // With a distance of zero the cast only finds colliders at the offset point; any hit
            // sets theFloor and no hit clears it.
            RaycastHit2D[] hitInfo = Physics2D.RaycastAll(transform.position + raycastOffset, Vector2.down, 0, LayerMask.GetMask("L_FREEZE"));

            foreach (RaycastHit2D hit in hitInfo)
            {
                if (hit.transform != null)
                {
                                    theFloor = hit.transform;
                                    break;
                }
            }

            if (hitInfo.Length == 0)
            {
                theFloor = null;
             
            }

            if (theFloor != null && !alreadyCalled)
            {
                    // Movement cancels any pending StopSound to keep the loop running; a still
                    // mouse schedules StopSound 0.1 s later, so brief pauses do not cut the sound
                    // at once.
                    if (Vector2.Distance(InputManager.Instance.GetMousePosition, lastMousePos) > 0)
                    {
                        CancelInvoke("StopSound");
                        if (!ac.IsPlaying)
                        {
                            ac.Play();
                            waterParticle.Play();
                        }
                    }
                    else
                    {
                        Invoke("StopSound", 0.1f);
                    }

                    waterParticle.Play();
                    lastMousePos = InputManager.Instance.GetMousePosition;
            }
            else
            {
                lastMousePos = Vector2.zero;
                StopWaterParticle();
                Invoke("StopSound", 0.1f);
            }

        }

        void HandleMouseUp()
        {
            StopSound();
            StopWaterParticle();
        }

        void HandleOnWasAccepted(Container cont)
        {
            inCont = true;
            // The sound stops 0.1 s after entering a container, while the water particles are
            // cleared at once.
            Invoke("StopSound", 0.1f);
            StopWaterParticle();

            if (cont.tagName == TagName.MopCont)
            {

            }
        }

        void HandleOnWasRemoved(Container cont)
        {
            inCont = false;

            if (cont.tagName == TagName.MopCont)
            {
                // Leaving a container tagged MopCont tilts child 0 to -5 degrees on z.
                transform.GetChild(0).eulerAngles = new Vector3(0, 0, -5);
            }
        }

        void StopSound()
        {
                ac.Stop();
                soundPlayed = false;
        }

        void StopWaterParticle()
        {
            // Pause followed by Clear halts the system and removes the particles already shown, so
            // the water vanishes instantly instead of fading.
            waterParticle.Pause();
            waterParticle.Clear();
        }
    }
}
