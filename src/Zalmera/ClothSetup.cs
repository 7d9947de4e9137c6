/*
 * Shows exactly one of a cloth's five looks at a time. Worn on a character, it shows the standing,
 * sitting or sleeping look to match that character's stance. It shows the folded look while picked
 * up and the hanged look when HangedSetup is called. Once worn, it follows the character's stance
 * changes until it is next pressed, which unsubscribes it and folds it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera
{
	public class ClothSetup : MonoBehaviour
	{
		[Serializable]
		public class ClothState
		{
			public GameObject obj;
		}

		public List<CharController.CharacterType> compattible_character;
		public ClothState standingObject;
		public ClothState sittingObject;
		public ClothState sleepingObject;
		public ClothState foldedObject;
		public ClothState hangedObject;

		private PickController pc;
		private CharController character;

		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnMouseDown += HandleMouseDown;
			InputManager.Instance.OnDrop += HandleDrop;
		}

		// Worn on a character the cloth follows the character's stance; on a mannequin it stands.
		void HandleWasAccepted (Container con)
		{
			// Only outfit slots change the look; being accepted into any other container leaves
			// the current look as it is.
			if (con.tagName == TagName.CharOutfit) {
				character = con.GetComponentInParent<CharController> ();
				if (character == null) {
					Show (standingObject);
					return;
				}
				// The cloth is shown at once in the character's current stance and then kept in
				// step through OnChangeState.
				character.OnChangeState += ShowStance;
				ShowStance (character.CurrentStance);
			}
		}

		// Dropped on the open clothes layout the cloth is stored there.
		void HandleDrop (GameObject obj)
		{
			if (obj == gameObject)
				MenuCanvas.Instance.AddIfOverUI (gameObject, MenuLayout.LayoutType.ClothesLayout, 0f);
		}

		void HandleMouseDown ()
		{
			if (character != null) {
				character.OnChangeState -= ShowStance;
				character = null;
			}
			Show (foldedObject);
		}

		void ShowStance (CharController.StanceTypes stance)
		{
			if (stance == CharController.StanceTypes.SITTING)
				Show (sittingObject);
			else if (stance == CharController.StanceTypes.SLEEPING)
				Show (sleepingObject);
			else
				Show (standingObject);
		}

		void Show (ClothState state)
		{
			// Every state's object is switched, and only the one matching the given state stays
			// on.
			foreach (ClothState s in new ClothState[] { standingObject, sittingObject, sleepingObject, foldedObject, hangedObject })
				s.obj.SetActive (s == state);
		}

		public void HangedSetup (int order)
		{
			Show (hangedObject);
			// Inactive sprites are included, so every part of the hanged look gets the same
			// sorting order.
			foreach (SpriteRenderer sr in hangedObject.obj.GetComponentsInChildren<SpriteRenderer> (true))
				sr.sortingOrder = order;
		}

		// The worn shoes are drawn just in front of the cloth.
		public void setShoeZPosition ()
		{
			Transform feet = GetComponentInParent<CharController> ().Feet.container.transform;
			// Each worn shoe keeps its x and y and gets a z 0.01 below the cloth's, so a cloth at
			// z 5 puts the shoes at 4.99. A CharController must be a parent of this object, or the
			// lookup fails.
			foreach (Transform shoe in feet)
				shoe.position = new Vector3 (shoe.position.x, shoe.position.y, transform.position.z - 0.01f);
		}
	}
}
