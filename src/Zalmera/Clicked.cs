/*
 * Relays the PickController mouse-down to a UnityEvent set in the Inspector, and does nothing
 * while this component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{ 
	public class Clicked : MonoBehaviour {

		PickController pc;

		public UnityEvent onClick;

		void Click()
		{
			if (!enabled)
				return;
			
			if(onClick != null)
				onClick.Invoke ();
		}

		void Awake()
		{
			Help.FillComponent (gameObject, ref pc);
			pc.OnMouseDown += Click;
		}
	}
}
