/*
 * Sets this pickable object's scale by character type when a character's hat container accepts it,
 * and resets the scale to one when any container removes it. Start subscribes both handlers to the
 * PickController events, so nothing is rescaled before Start runs.
 */
using UnityEngine;

namespace Zalmera
{
	public class RescaleOnCharHat : MonoBehaviour {
	
		private PickController pc;
		public Vector3 newScaleForDad;
		public Vector3 newScaleForMom;
		public Vector3 newScaleForTeen;
		public Vector3 newScaleForKid;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
		}
		
		void HandleWasAccepted (Container con)
		{
			// Only hat containers with a CharController somewhere above them change the scale; any
			// other accepting container leaves the current scale as it is.
			if(con.tagName == TagName.CharHat && con.GetComponentInParent<CharController>() != null)
			{ 
				if(con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.DAD)
				{
					transform.localScale = newScaleForDad;
				}
				else if(con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.MOM)
				{
					transform.localScale = newScaleForMom;
				}
				else if(con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENBOY || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL)
				{
					transform.localScale = newScaleForTeen;
				}
				else if(con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.BOY || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL)
				{
					transform.localScale = newScaleForKid;
				}
			}
		}
		
		void HandleWasRemoved (Container com)
		{
			transform.localScale = Vector3.one;
		}
	
	
	}
}
