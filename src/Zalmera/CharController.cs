/*
 * Drives a draggable family character, registering itself with GameManager and InputManager. It
 * turns PickController's press, drag and release into emotion-menu input. It tracks its stance for
 * listeners such as worn clothes, and it hides its renderers while out of view. The static
 * HoldingCharacter is true from a press on any character until its release.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera
{
	public class CharController : MonoBehaviour
	{
		/// <summary>
		/// MAN is another name for DAD, and both equal 0, so MOM is 1 and the later types follow
		/// from there.
		/// </summary>
		public enum CharacterType { DAD, MAN = DAD, MOM, TEENBOY, TEENGIRL, BOY, GIRL }
		public enum StanceTypes { STANDING, SITTING, SLEEPING }

		[Serializable]
		public class BodySlot
		{
			public Container container;
		}

		public static bool HoldingCharacter;

		public Action<StanceTypes> OnChangeState;

		public CharacterType CharType;
		public StanceTypes CurrentStance;
		public BodySlot Hair;
		public BodySlot Feet;
		public BodySlot LeftHand;
		public BodySlot RightHand;
		public Visibiliti visibilityObject;

		private PickController pc;
		private Vector3 mouseDownPosition;
		private List<Renderer> hiddenRenderers = new List<Renderer> ();

		void Start ()
		{
			GameManager.Instance.allCharacters.Add (this);
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnMouseUp += HandleMouseUp;
			pc.OnWasRemoved += HandleWasRemoved;
			InputManager.Instance.OnDrop += HandleDrop;
			if (visibilityObject != null)
				visibilityObject.OnVisibility += HandleVisibility;
		}

		void OnDestroy ()
		{
			if (GameManager.Instance != null)
				GameManager.Instance.allCharacters.Remove (this);
		}

		public void ChangeStance (StanceTypes stance)
		{
			CurrentStance = stance;
			if (OnChangeState != null)
				OnChangeState (stance);
		}

		void HandleMouseDown ()
		{
			HoldingCharacter = true;
			// The press point is kept so that HandleMouseDrag can tell a tap from a drag.
			mouseDownPosition = InputManager.Instance.GetMousePosition;
			EmotionManager.Instance.holding = true;
		}

		// A press that moves the character is a drag, not a tap on it.
		void HandleMouseDrag ()
		{
			// Moving more than 0.2 units from the press point ends the hold. For example, a move
			// of 0.3 counts as a drag, but a move of 0.1 does not.
			if (Vector2.Distance (InputManager.Instance.GetMousePosition, mouseDownPosition) > 0.2f)
				EmotionManager.Instance.holding = false;
		}

		// A tap opens the emotions menu over the character.
		void HandleMouseUp ()
		{
			HoldingCharacter = false;
			EmotionManager.Instance.ShowMenu (this, transform.position);
		}

		// Dropped on the open characters layout the character is stored there.
		void HandleDrop (GameObject obj)
		{
			if (obj == gameObject)
				MenuCanvas.Instance.AddIfOverUI (gameObject, MenuLayout.LayoutType.CharactersLayout, 0f);
		}

		void HandleWasRemoved (Container container)
		{
			// Once the character is taken out of any container it stands again, so any clothes
			// subscribed to its stance switch back to their standing look.
			ChangeStance (StanceTypes.STANDING);
		}

		// Out of view the character's renderers are switched off; ResetVis shows them again.
		void HandleVisibility (bool visible)
		{
			if (visible) {
				ResetVis ();
				return;
			}
			foreach (Renderer r in GetComponentsInChildren<Renderer> ()) {
				// Only renderers that are on get hidden and remembered, so ResetVis never turns on
				// one that was already off. The visibility object's own renderer is never hidden.
				if (r.enabled && r.gameObject != visibilityObject.gameObject) {
					r.enabled = false;
					hiddenRenderers.Add (r);
				}
			}
		}

		public void ResetVis ()
		{
			foreach (Renderer r in hiddenRenderers) {
				if (r != null)
					r.enabled = true;
			}
			hiddenRenderers.Clear ();
		}
	}
}
