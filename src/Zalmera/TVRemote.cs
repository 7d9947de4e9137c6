/*
 * Turns a TV on and changes its channel while the remote is dragged and held still to the left of
 * the TV. The TV turns off five seconds after the remote is released. Invoke timers drive the
 * whole flow. Drag events schedule TurnOnTv, which moves to the next channel only if the remote
 * has not moved since the last drag event. Release cancels those calls and schedules TurnOffTv.
 * Holding the remote in the right hand mirrors it horizontally.
 */
using UnityEngine;

namespace Zalmera
{
	public class TVRemote : MonoBehaviour {

        public Transform tv;
        PickController pc;
        Vector3 pos;
        bool isOn;

        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleOnMouseUp;
            pc.OnMouseDrag += HandleOnMouseDrag;
            pc.OnWasAccepted += HandleOnWasAccepted;
            pc.OnWasRemoved += HandleOnWasRemoved;
		}

        private void HandleOnWasAccepted(Container cont)
        {
            if(cont.tagName == TagName.CharHandR)
            transform.localScale = new Vector3(-1, 1, 1);
        }      
        
        private void HandleOnWasRemoved(Container cont)
        {
            if(cont.tagName == TagName.CharHandR)
            transform.localScale = new Vector3(1, 1, 1);
        }

        private void HandleOnMouseDrag()
        {
            // The remote reacts only while its x is less than the TV's x.
            if (tv.transform.position.x > transform.position.x)
            {
                // This snapshot is what TurnOnTv compares against to detect that the remote is
                // being held still.
                pos = transform.position;

                CancelInvoke("TurnOffTv");
                if (!isOn)
                    Invoke("TurnOnTv", 1f);
                // Every drag event adds another repeating call. The CancelInvoke in TurnOnTv or
                // HandleOnMouseUp clears all of them at once.
                InvokeRepeating("TurnOnTv", 2f, 5f);
            }
        }

        private void HandleOnMouseUp()
        {
                CancelInvoke("TurnOnTv");
                Invoke("TurnOffTv", 5f);
        }

        void TurnOnTv()
        {
            // The on sound plays only while isOn is false, so repeated calls do not replay it.
            if (!isOn)
                tv.GetComponent<Tv>().TurnOnTvSound();
            CancelInvoke("TurnOffTv");
            if (pos == transform.position)
            {
                // Once the channel changes, the remaining TurnOnTv calls are cancelled. Setting
                // isOn stops later drags from scheduling the one-second start again.
                CancelInvoke("TurnOnTv");
                isOn = true;
                tv.GetComponent<Tv>().NextChannel();
            }

            
        }

        /// <summary>
        /// Resets isOn, so the next drag plays the on sound again.
        /// </summary>
        void TurnOffTv()
        {
            tv.GetComponent<Tv>().TurnOffTv(false);
            tv.GetComponent<Tv>().TurnOffTvSound();
            isOn = false;
        }

        #region Editor methods

        #endregion
    }
}
