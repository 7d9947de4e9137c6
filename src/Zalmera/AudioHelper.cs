/*
 * Plays one clip through a controller from SoundManager. Which events trigger it is chosen by
 * inspector flags: PickController input, container receive or remove, and hovering a tagged
 * container while dragging. Start subscribes only the flagged handlers and then builds the
 * controller. Refresh can rebuild it later, and handlers pick up the new one because they read the
 * field. Play and Stop drive a timed sequence that fires onCompleted when the clip ends. The
 * shared stoped flag blocks event-triggered plays while that sequence runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
namespace Zalmera
{
    public class AudioHelper : MonoBehaviour
    {
        public SoundManager.SoundType type = SoundManager.SoundType.Effect;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool Wait;
        /// <summary>
        /// Invoked only when a sequence started by Play lasts a full clip length without Stop being
        /// called.
        /// </summary>
        public UnityEvent onCompleted;
        [HideInInspector]
        public AudioController controller;
        /// <summary>
        /// True while no Play sequence is running. Event handlers and Play only start sound while
        /// it is true.
        /// </summary>
        public bool stoped = true;
        public bool is3DSound = false;
        public Transform SoundPosition;
        public void Activate()
        {
            Debug.Log(stoped);
            stoped = true;
        }
        PickController pc;
        Container container;
        public bool PlayOnDrop;
        public bool PlayOnMouseUp;
        public bool PlayOnMouseDown;
        public bool PlayOnMouseDrag;
        public bool PlayOnRecieve;
        public bool PlayOnRemove;
        public bool PlayOnHover;
        public TagName ContainerTag;
        public bool PlayOnToggle;
        /// <summary>
        /// Flips on every mouse down in toggle mode. Odd presses play and even presses stop.
        /// </summary>
        bool toggled;
        /// <summary>
        /// Set after a hover plays and cleared only by StopHover. This stops the clip from
        /// replaying while the drag stays over the container.
        /// </summary>
        bool sounded;

        void OnDrop(Collision2D coll)
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (stoped)
            {
                controller.Play();
            }
        }
        void MouseUp()
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (stoped)
            {
                controller.Play();
            }
        }
        void MouseDown()
        {
            if (!gameObject.activeInHierarchy)
                return;
            // In toggle mode the stoped gate is ignored, so a press can stop sound even during a
            // Play sequence.
            if (PlayOnToggle)
            {
                toggled = !toggled;
                if (toggled)
                {
                    controller.Play();
                }
                else
                {
                    controller.Stop();
                }
            }
            else if (stoped)
            {
                controller.Play();
            }
        }

        void Drag()
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (stoped)
            {
                controller.Play();
            }
        }
        void Hover(Container cont)
        {
            if (cont.tagName == ContainerTag)
            {
                if (!sounded)
                {
                    sounded = true;
                    controller.Play();
                    // Schedules a stop after one clip length. sounded stays set, so another hover
                    // on the same drag does not replay.
                    Invoke("StopOnHover", controller.SoundClip.length);
                }
            }
        }

        /// <summary>
        /// Runs when the drag no longer hits a collider. It rearms hover playback and cuts any
        /// sound still playing.
        /// </summary>
        void StopHover() { sounded = false; controller.Stop(); }
        void StopOnHover() { controller.Stop(); }

        void Add(PickController pc)
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (stoped)
            {
                controller.Play();
            }
        }
        void Remove(PickController pc)
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (stoped)
            {
                controller.Play();
            }
        }
        // Use this for initialization
        void Start()
        {
            // Handlers are attached only for flags set before Start. Changing a flag later has no
            // effect.
            pc = gameObject.GetComponent<PickController>();
            if (pc != null)
            {
                if (PlayOnDrop)
                {
                    pc.OnHitGround += OnDrop;
                }
                if (PlayOnMouseDown)
                {
                    pc.OnMouseDown += MouseDown;
                }
                if (PlayOnMouseUp)
                {
                    pc.OnMouseUp += MouseUp;
                }

                if (PlayOnMouseDrag)
                {
                    pc.OnMouseDrag += Drag;
                }
                if (PlayOnHover)
                {
                    pc.OnMouseDragCollHit += Hover;
                }
                if (PlayOnHover)
                {
                    pc.OnMouseDragNoCollHit += StopHover;
                }
            }

            container = gameObject.GetComponent<Container>();
            if (container != null)
            {
                if (PlayOnRecieve)
                {
                    container.OnReceivedObject += Add;
                }
                if (PlayOnRemove)
                {
                    container.OnRemovedObject += Remove;
                }
            }
            // For 3D sound, SoundPosition is used when set, else this object's transform. 2D sound
            // passes no position. clip must be assigned because its name selects the sound.
            if (SoundPosition != null && is3DSound)
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, SoundPosition, true);
            else if (is3DSound)
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, transform, true);
            else
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, null,false);

            controller.MakeIt3D = is3DSound;
        }
        /// <summary>
        /// Replaces the controller using the current fields, so it can be called after changing
        /// clip, volume, loop or 3D settings.
        /// </summary>
        public void Refresh()
        {
            if (SoundPosition != null && is3DSound)
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, SoundPosition,true);
            else if(is3DSound)
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, transform,true);
            else
                controller = SoundManager.Instance.Init(type, clip.name, volume, loop, null, false);

            controller.MakeIt3D = is3DSound;
        }
        IEnumerator play()
        {

            controller.Play();
            // Example: with a 2-second clip, calling Stop at 1 second cancels this sequence, so
            // onCompleted is not fired.
            yield return new WaitForSeconds(clip.length);
            if (!stoped)
            {
                if (onCompleted != null)
                {
                    onCompleted.Invoke();
                }
            }
            stoped = true;
        }
        public void Play()
        {
            // Clearing stoped makes repeated calls do nothing until the coroutine finishes or Stop
            // is called.
            if (gameObject.activeInHierarchy && stoped)
            {
                StartCoroutine("play");
                stoped = false;
            }

        }

        public void Stop()
        {
            // The running coroutine is cancelled, so onCompleted is skipped and a later Play starts
            // a fresh sequence.
            StopCoroutine("play");
            stoped = true;
            controller.Stop();
        }
    }
}
