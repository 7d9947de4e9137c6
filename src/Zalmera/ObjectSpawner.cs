using UnityEngine;
using System;

namespace Zalmera
{
	public class ObjectSpawner : MonoBehaviour
	{
		public Action<GameObject> OnObjSpawn;

		public GameObject item;
		public int nrOfSpawns = 5;

		void Start ()
		{
			GameManager.Instance.allObjectSpawners.Add (this);
			GetComponent<PickController> ().OnMouseDown += Spawn;
		}

		// A press on the spawner hands a new copy of the item to the pointer.
		void Spawn ()
		{
			if (nrOfSpawns <= 0)
				return;
			nrOfSpawns--;
			GameObject obj = Instantiate (item, transform.position, Quaternion.identity) as GameObject;
			InputManager.Instance.TopMost = obj.GetComponent<PickController> ();
			InputManager.Instance.TopMost.MouseDown ();
			if (OnObjSpawn != null)
				OnObjSpawn (obj);
		}
	}
}
