/*
 * Logs to the console on 2D trigger exit and while the mouse is over it.
 */
using UnityEngine;

namespace Zalmera
{
	public class CheckIfInTrigger : MonoBehaviour {

		public Carrier toyCar;
		
		void OnTriggerExit2D(Collider2D coll)
		{
			print("aaa");
		}
		
		void OnMouseOver()
		{
			print("over");
		}
		
	}
}
