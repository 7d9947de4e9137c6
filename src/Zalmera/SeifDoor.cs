/*
 * Opens a safe door after a set number of taps and closes it on the next tap, playing an Animator
 * state and a sound each time. The counter i runs only while the door is closed and goes back to
 * zero when the door opens.
 */
using UnityEngine;

namespace Zalmera
{
	public class SeifDoor : MonoBehaviour 
	{
        private PickController pc;
        private int i;
        private bool isOpen;

        public int amountOfClicks;
        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleClick;	
		}

        private void HandleClick()
        {
            if(!isOpen)
            {
                i++;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "safe button click");
                // The test is exact equality. With amountOfClicks 3, taps one and two only click
                // and tap three opens the door. If amountOfClicks is zero or negative, i starts at
                // 1 and the door never opens by tapping.
                if (i == amountOfClicks)
                {
                    i = 0;
                    OpenDoor();
                }
            }
            else
            {
                CloseDoor();
            }
        }

        public void OpenDoor()
        {
            GetComponent<Animator>().Play("Open");
            isOpen = true;
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "safe door open");
        }

        /// <summary>
        /// Because CloseDoor checks isOpen, calling it on a closed door does nothing. OpenDoor has
        /// no such check.
        /// </summary>
        public void CloseDoor()
        {
            if(isOpen)
            {
                GetComponent<Animator>().Play("Close");
                isOpen = false;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "safe door close");
            }
            
        }
        #region Editor methods

        #endregion
    }
}
