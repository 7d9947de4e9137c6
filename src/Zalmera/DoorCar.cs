/*
 * Opens or closes a car door on each click, playing the matching animation state and sound;
 * CallCar reads isOpen and calls CloseDoor before driving out.
 */
using UnityEngine;

namespace Zalmera
{
    public class DoorCar : MonoBehaviour
    {
        public bool isOpen { get; set; }
        Animator anim;
        PickController pc;

        void Start()
        {
            pc = GetComponent<PickController>();
            anim = GetComponent<Animator>();
            pc.OnMouseDown += HandleOnMouseDown;
        }

        void HandleOnMouseDown()
        {
            // The flag flips first, so it already holds the new state when the branch picks an
            // animation.
            isOpen = !isOpen;

            if (isOpen)
                OpenDoor();
            else
                CloseDoor();
        }

        public void OpenDoor()
        {
            anim.Play("Open");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "car door open");
        }

        public void CloseDoor()
        {
            isOpen = false;
            anim.Play("Close");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "car door close");
        }
    }
}
