/*
 * Shows a pop-up emotion picker next to a tapped character and applies the chosen face to that
 * character. The menu fills its buttons with the character's head, hair and face sprites, plays a
 * voice clip for the pick, and then hides itself. Start caches the child PickControllers and wires
 * the first six to ChangeFace with indices 0 to 5. ShowMenu sets selectedCharacter and
 * HideEmotionUI clears it, so ChangeFace is only meaningful while the menu is open. FixedUpdate
 * keeps the menu's height inside a fixed band whatever position ShowMenu computed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera {
	public class EmotionManager : MonoBehaviour {
		public static EmotionManager Instance;
		/// <summary>
		/// Filled once in Start, in child order; ChangeFace reads the button sprite at the same
		/// index it was wired to.
		/// </summary>
		List< PickController >emotionPickController;
		
		public AudioClip audioShow;
		
		
		[System.Serializable]
		public class EmotionSound {
			public AudioClip Adult;
			public AudioClip Teen;
			public AudioClip Kid;
		}
		
		/// <summary>
		/// Indexed by button position, so each list needs at least six entries.
		/// </summary>
		public List<EmotionSound> maleSound;
		public List<EmotionSound> femaleSound;

		public int clicked {
			get;
			set;
		}
		
		public CharController selectedCharacter {
			get;
			set;
		}
		public PickController lastCharacterClicked {
			get;
			set;
		}
		
		[Tooltip("If this is 0 it won't autohide, else it will hide in x seconds.")]
		public float selfHideIn;
		
		[HideInInspector]
		public bool holding;
		
		void FixedUpdate()
		{
			if(gameObject.activeSelf)
			{
				// Keeps world y between 5.9 and 9.4; for example, a ShowMenu position at y = 4 is
				// pulled up to 5.9.
				transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, 5.9f, 9.4f), transform.position.z);
			}
		}

		void Awake() {
			Instance = this;
		}

		Transform firstParent;
		void Start() {
			firstParent = transform.parent;
			// The object deactivates itself before collecting children, so the next call passes
			// true to include inactive children.
			gameObject.SetActive(false);
			emotionPickController = new  List< PickController >();
			
			foreach (var emotion in GetComponentsInChildren<PickController>(true)) {
				emotionPickController.Add(emotion);
			}
			// Assumes at least six PickController children; the order of GetComponentsInChildren
			// decides which face index each button gets.
			emotionPickController[0].OnMouseDown += HandleEmotionPickMouseDown0;
			emotionPickController[1].OnMouseDown += HandleEmotionPickMouseDown1;
			emotionPickController[2].OnMouseDown += HandleEmotionPickMouseDown2;
			emotionPickController[3].OnMouseDown += HandleEmotionPickMouseDown3;
			emotionPickController[4].OnMouseDown += HandleEmotionPickMouseDown4;
			emotionPickController[5].OnMouseDown += HandleEmotionPickMouseDown5;
		}
		
		public void ShowMenu(CharController character, Vector3 charPosition) {

			if(character.CurrentStance == CharController.StanceTypes.SLEEPING)
				return;

			// The menu only opens while holding is set; when it is clear the call does nothing.
			if(holding)
			{
				transform.eulerAngles = Vector3.zero;
				ResetScale();
				// Stops an auto-hide scheduled by HideAfter so it cannot close the newly opened
				// menu.
				CancelInvoke("HideEmotionUI");
				selectedCharacter = character;
				SoundManager.Instance.Play(SoundManager.SoundType.Effect,(audioShow != null) ? audioShow.name : "No audio");
				// Activation must come before PopulateEmotion, because that method only finds
				// active children.
				gameObject.SetActive(true);

				PopulateEmotion();

				// Vertical offset above the character. For BOY or GIRL below y 3.2 it is 5; for
				// other types below y 4 it is y + 1.7 (y = 2 gives 3.7); otherwise it stays 2.
				float yThreshold = 2f;
				if((character.CharType == CharController.CharacterType.BOY || character.CharType == CharController.CharacterType.GIRL)) {
					if(charPosition.y < 3.2f) yThreshold = 5;
				} else {
					if(charPosition.y < 4f) yThreshold = charPosition.y + 1.7f;
				}

				// Opens on the side facing the screen centre, 2.5 units right of a character left
				// of the camera and 2.5 units left otherwise.
				if(selectedCharacter.transform.position.x < Camera.main.transform.position.x)
					transform.position = selectedCharacter.transform.position + new Vector3(2.5f, yThreshold, 0);
				else 
					transform.position = selectedCharacter.transform.position + new Vector3(-2.5f, yThreshold, 0);
				GetComponent<Animator>().Play("emotion_pop_up");
				clicked = 0;
			}
		}
		
		/// <summary>
		/// Schedules HideEmotionUI after selfHideIn seconds; 0 or below schedules nothing.
		/// </summary>
		public void HideAfter()
		{
			if(selfHideIn > 0)
				Invoke("HideEmotionUI", selfHideIn);
		}
		
		public void HideEmotionUI() {
			CancelInvoke("HideEmotionUI");
			GetComponent<Animator>().Play("emotion_preSetup");
			selectedCharacter = null;
			gameObject.SetActive(false);
			// Puts the menu back under the parent captured in Start, in case other code reparented
			// it while it was open.
			transform.parent = firstParent;
			transform.eulerAngles = Vector3.zero;
		}
		
		private void PopulateEmotion() {
			// Button i gets face i from the character's Emotion; children 0, 1 and 2 hold the
			// head, face and hair renderers.
			PickController[] emotionButtons = GetComponentsInChildren<PickController>();
			
			for (int i = 0; i < emotionButtons.Length; i++) {
				emotionButtons[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedCharacter.GetComponent<Emotion>().characterHead.sprite;
				emotionButtons[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = selectedCharacter.GetComponent<Emotion>().faces[i];
				// Hair sits at local y 0.54, or at 0.2 for BOY and GIRL.
				emotionButtons[i].transform.GetChild(2).transform.localPosition = new Vector3(0, 0.54f, emotionButtons[i].transform.GetChild(2).transform.localPosition.z);
				if(selectedCharacter.CharType == CharController.CharacterType.BOY || selectedCharacter.CharType == CharController.CharacterType.GIRL) {
					emotionButtons[i].transform.GetChild(2).transform.localPosition = new Vector3(0, 0.2f, emotionButtons[i].transform.GetChild(2).transform.localPosition.z);
				}
				emotionButtons[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = selectedCharacter.GetComponent<Emotion>().hairContainer.GetComponentInChildren<SpriteRenderer>().sprite;
			}
			
		}

		void HandleEmotionPickMouseDown0 ()
		{	
			ChangeFace(0);
		}

		void HandleEmotionPickMouseDown1 ()
		{
			ChangeFace(1);
		}

		void HandleEmotionPickMouseDown2 ()
		{
			ChangeFace(2);
		}

		void HandleEmotionPickMouseDown3 ()
		{
			ChangeFace(3);
		}
		
		void HandleEmotionPickMouseDown4 ()
		{
			ChangeFace(4);
		}
		
		void HandleEmotionPickMouseDown5 ()
		{
			ChangeFace(5);
		}
	
		
		/// <summary>
		/// Only the six listed character types get a voice clip, taken from the male or female list
		/// at pos; any other type changes its face silently.
		/// </summary>
		void ChangeFace(int pos) {
		
			if(selectedCharacter.CharType == CharController.CharacterType.MAN)
			{
				SelectAudio(maleSound[pos].Adult);
			} else if (selectedCharacter.CharType == CharController.CharacterType.TEENBOY)
			{
				SelectAudio(maleSound[pos].Teen);
			} else if (selectedCharacter.CharType == CharController.CharacterType.BOY)
			{
				SelectAudio(maleSound[pos].Kid);
			}
			
			if(selectedCharacter.CharType == CharController.CharacterType.MOM)
			{
				SelectAudio(femaleSound[pos].Adult);
			} else if (selectedCharacter.CharType == CharController.CharacterType.TEENGIRL)
			{
				SelectAudio(femaleSound[pos].Teen);
			} else if (selectedCharacter.CharType == CharController.CharacterType.GIRL)
			{
				SelectAudio(femaleSound[pos].Kid);
			} 
			
		 	selectedCharacter.GetComponent<Emotion>().characterFace.sprite = emotionPickController[pos].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
			// A face sprite whose name contains "04" hides the character's EyeBlinking object; any
			// other face shows it again.
			if(emotionPickController[pos].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name.Contains("04"))
			{
				selectedCharacter.GetComponentInChildren<EyeBlinking>(true).transform.gameObject.SetActive(false);
			}
			else
			{
				selectedCharacter.GetComponentInChildren<EyeBlinking>(true).transform.gameObject.SetActive(true);
			}			
			
			HideEmotionUI();
		}
		
		private void SelectAudio(AudioClip audio)
		{
			SoundManager.Instance.Play(SoundManager.SoundType.Effect,(audio != null) ? audio.name : "No audio");
		}

		/// <summary>
		/// Applies the same layer and order to every active child renderer, including all button
		/// parts.
		/// </summary>
		public void SetSortingLayerTo(string sortingLayerName, int sortingOrder) {
			foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>()) {
				spriteRenderer.sortingLayerName = sortingLayerName;
				spriteRenderer.sortingOrder = sortingOrder;
			}
		}
		
		public void ResetScale() {
			transform.localScale = new Vector3(1.65f, 1.65f,1);
		}
	}
}
