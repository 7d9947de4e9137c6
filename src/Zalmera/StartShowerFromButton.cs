/*
 * Forwards each tap on this object to the assigned Shower's HandleMouseDown, so the button toggles
 * the same water, sound and bubble handling as tapping the shower.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class StartShowerFromButton : MonoBehaviour 
	{
        private PickController pc;

        public Shower targetShower;
        #region Unity methods

        #endregion
        // Use this for initialization
        void Start () 
		{
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;	
		}

        private void HandleMouseDown()
        {
            targetShower.HandleMouseDown();
        }
        #region Editor methods

        #endregion
    }
}
