/*
 * When a container whose GameObject is named FruitContainer accepts this pickable object, its
 * scale becomes newScale; the shown code never restores it.
 */
using UnityEngine;

namespace Zalmera
{
	public class RescaleOnRecieved : MonoBehaviour 
	{
		public Vector3 newScale;
		private PickController pc;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
		}
		
		void HandleWasAccepted (Container con)
		{
			if(con.name == "FruitContainer")
			{
				transform.localScale = newScale;
			}
		}
	}
}
