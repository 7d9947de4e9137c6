/*
 * Plays the brushing sound while the brush is dragged across a character's hat and the mouse keeps
 * moving, tilting it 45 degrees. Drag events keep canPlay current and collision events start or
 * stop the sound; losing contact, releasing or leaving a container resets it.
 */
using UnityEngine;

namespace Zalmera {
    public class HairBrush : MonoBehaviour
    {
        PickController pc;
        public AudioClip sound;
        AudioController audio;
        Vector2 lastMousePos;
        bool canPlay;
        bool alreadCalled;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += DragCollHit;
            pc.OnMouseDragNoCollHit += NoDrag;

            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDrag += HandleMouseDrag;
            audio = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound.name, 1f, true);

            pc.OnWasAccepted += InCont;
            pc.OnWasRemoved += OutCont;
        }

        void InCont(Container cont)
        {
        }

        void OutCont(Container cont)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        void HandleMouseDrag()
        {
            // A drag step without mouse movement schedules canPlay off after 0.2 seconds; any
            // movement cancels that, so brushing stops once the mouse rests 0.2 seconds.
            if(Vector2.Distance((Vector2)InputManager.Instance.GetMousePosition, lastMousePos) == 0)
            {
                Invoke("canPlaySetFalse", .2f);
            } else {
                CancelInvoke("canPlaySetFalse");
                canPlay = true;
            }
            lastMousePos = InputManager.Instance.GetMousePosition;
        }

        void DragCollHit(Container con)
        {
            if(con.tagName == TagName.CharHat && canPlay)
            {
                // alreadCalled keeps the sound from restarting on every drag step over the hat.
                if (!alreadCalled)
                {
                    alreadCalled = true;
                    audio.Play();
                    transform.eulerAngles = new Vector3(0, 0, -45);
                    print("can");
                }
            } else if(con.tagName != TagName.CharHat || !canPlay)
            {
                alreadCalled = false;
                audio.Stop();
                print("cant");
            }

        }

        void NoDrag()
        {
            alreadCalled = false;
            audio.Stop();
            transform.eulerAngles = new Vector3(0, 0, 0);
        }

        void HandleMouseUp()
        {
            alreadCalled = false;
            audio.Stop();
        }

        void canPlaySetFalse()
        {
            canPlay = false;
        }
    }
}
