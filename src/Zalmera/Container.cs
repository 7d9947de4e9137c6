/*
 * A slot that objects can be dropped into. Receive parents the PickController to the slot and
 * makes its rigidbody kinematic, or discards the object when the slot accepts nothing. Each
 * outcome notifies the object first and then the slot's own listeners. The container is in
 * GameManager's list from Start until it is destroyed.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	[RequireComponent(typeof(BoxCollider2D))]
	public class Container : MonoBehaviour
	{
		public Action<PickController> OnReceivedObject;
		public Action<PickController> OnRemovedObject;
		public Action<PickController> OnDiscardObject;

		public TagName tagName;
		public bool DoNotAcceptAnything;
		public bool setZtoZero;

		/// <summary>
		/// The slot is empty when no direct child has a PickController; other children do not
		/// count.
		/// </summary>
		public bool IsEmpty {
			get {
				foreach (Transform child in transform) {
					if (child.GetComponent<PickController> () != null)
						return false;
				}
				return true;
			}
		}

		void Start ()
		{
			GameManager.Instance.allContainers.Add (this);
		}

		void OnDestroy ()
		{
			if (GameManager.Instance != null)
				GameManager.Instance.allContainers.Remove (this);
		}

		public void Receive (PickController pc)
		{
			if (DoNotAcceptAnything) {
				Discard (pc);
				return;
			}
			pc.transform.SetParent (transform);
			pc.transform.localPosition = new Vector3 (pc.transform.localPosition.x, pc.transform.localPosition.y, setZtoZero ? 0f : pc.transform.localPosition.z);
			pc.RigidbodyObj.isKinematic = true;
			pc.TriggerWasAccepted (this);
			if (OnReceivedObject != null)
				OnReceivedObject (pc);
		}

		public void Remove (PickController pc)
		{
			pc.TriggerWasRemoved (this);
			if (OnRemovedObject != null)
				OnRemovedObject (pc);
		}

		public void Discard (PickController pc)
		{
			pc.transform.SetParent (null);
			// A discarded object stays kinematic only when it is on the freeze layer.
			pc.RigidbodyObj.isKinematic = pc.onFreezeLayer;
			pc.TriggerWasDiscarded (this);
			if (OnDiscardObject != null)
				OnDiscardObject (pc);
		}
	}
}
