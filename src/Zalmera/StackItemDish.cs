using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
	public class StackItemDish : MonoBehaviour
	{
		public List<GameObject> itemList = new List<GameObject> ();

		void Start ()
		{
			Container con = GetComponent<Container> ();
			con.OnReceivedObject += HandleReceivedObject;
			con.OnRemovedObject += HandleRemovedObject;
		}

		// A dish put on the stack is drawn above the dish on top of it.
		void HandleReceivedObject (PickController pc)
		{
			if (itemList.Count > 0)
				pc.SetSortingOrderTo (itemList [itemList.Count - 1].GetComponentInChildren<SpriteRenderer> ().sortingOrder + 1, "S_PICK");
			itemList.Add (pc.gameObject);
		}

		void HandleRemovedObject (PickController pc)
		{
			itemList.Remove (pc.gameObject);
		}
	}
}
