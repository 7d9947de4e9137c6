/*
 * Scene-wide singleton that holds registries of scene objects and the hearts and stars counters.
 * Setting the counters also updates the gift bar and the star UI. It spawns hearts on a repeating
 * timer and statically batches static sprites at start. It starts the music and stops it once a
 * scene other than the main menu loads. First-launch and reset flags are kept in PlayerPrefs, and
 * Reset reloads the level with the reset flag set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera {
	public class GameManager : MonoBehaviour {
		public static GameManager Instance;
	
		public AudioClip audioStartMusic;
		
		public List<GiftPlace> Places = new List<GiftPlace>();
		public List<ButtonGoToScene> buttons = new List<ButtonGoToScene>();
	
		public List< ItemSupport >supports = new List< ItemSupport>();
	
		public List<CharController> allCharacters = new List<CharController>();

		public List<Container> allContainers;
		public List<ObjectSpawner> allObjectSpawners;
		public List<Container> allTopCharacterContainers = new List<Container>();

		public List<HeartItem> heartsList;
		public List<MenuLockItem> lockedItems;
		
		public BubbleManager bubbleManager;
	
		private int heartsCollected;
		private int starsCollected;
		private int __IAPCollected;
		private int currentDay;
		private int lastDay;
		private int lastRecv;

		public Sprite solid_dynamic;
		public Sprite solid_boy;
		public Sprite solid_girl;
		
		public AudioController soundAC {
			get;
			set;
		}

		/// <summary>
		/// Every assignment shows and refreshes the gift bar; from 7 upward it also animates the
		/// bar, but only while the bubble manager still has objects.
		/// </summary>
		public int HeartsCollected {
			get {
				return heartsCollected;
			}
			set {
				heartsCollected = value;
				if(heartsCollected >= 7 && BubbleManager.Instance.objects.Count > 0)
				{
					Giftbar.Instance.Animate();
				}
				Giftbar.Instance.Show();
				Giftbar.Instance.UpdateHearts();
			}
		}

		public int StarsColected {
			get {
				return starsCollected;
			}
			set {
				int prevStars = starsCollected;
				starsCollected = value;
				// The gain animation plays on every assignment, but the sound plays only when the
				// value rises outside the main menu; 3 to 5 plays it, while 5 to 5 or 5 to 3 does
				// not.
				MenuCanvas.Instance.StarsImage.transform.parent.GetComponent<Animator>().Play("StarGain");
				if(ScreenManager.Instance.SelectedScene != Scene.Type.MainMenu && prevStars < starsCollected) {
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, "star_added_to_menu");
				}
			}
		}

		public int IAPCollected {
			get {
				return __IAPCollected;
			}
			set {
				__IAPCollected = value;
			}
			}
			
		public int CurrentDay {
			get {
				return currentDay;
			}
			set {
				currentDay = value;
			}
			}
			
		public int LastDay {
			get {
				return lastDay;
			}
			set {
				lastDay = value;
			}
		}
		
		public int LastRecivied {
			get {
				return lastRecv;
			}
			set {
				lastRecv = value;
			}
		}

		public bool HeartsBarIsFull {
			get {
				// True only at exactly 7; a count of 8 returns false.
				if(HeartsCollected == 7) {
					return true;
				}
				
				return false;
			}
		}

		public List<int> UnlockedItemsID { get; set; }
	
		public Material mat;

		private string KEY_FIRST_LAUNCH = "FIRST_LAUNCH";
		private string KEY_WAS_RESET = "WAS_RESET";

		public bool FirstLaunch {
			get {
				// True until SetFirstLaunch writes the key.
				return !PlayerPrefs.HasKey(KEY_FIRST_LAUNCH);
			}
		}

		public bool WasReseted {
			get {
				return PlayerPrefs.HasKey(KEY_WAS_RESET);
			}
		}
		
		void Awake () 
		{
			Instance = this;
			UnlockedItemsID = new List<int>();

			// Any lists assigned in the Inspector are replaced by empty ones here.
			allContainers = new List<Container>();
			allObjectSpawners = new List<ObjectSpawner>();

			Input.multiTouchEnabled = false;
		}

		/// <summary>
		/// Driven by InvokeRepeating from Start: first after 60 s, then every 180 s. An empty
		/// bubble manager stops the repetition for good.
		/// </summary>
		public void GenerateHearts()
		{
			if(bubbleManager.objects.Count == 0)
			{
				CancelInvoke("GenerateHearts");
				return;
			}
			int activeHearts = 0;
			var availableHearts = new List<HeartItem>();
			foreach(var heart in heartsList)
			{
				if(heart != null)
				{
					if(heart.Active)
					{
						activeHearts++;
					}
					else
					{
						availableHearts.Add(heart);
					}
				}
			}
			// With fewer than 7 hearts active, one inactive heart chosen at random is shown per
			// tick.
			if(activeHearts < 7)
			{
				if(availableHearts.Count > 1)
				{
					Shuffle(availableHearts);
				}
				availableHearts[0].ShowHeart();
			}
		}

		public void Shuffle(List<HeartItem> list)
	    {  
	        // Knuth shuffle algorithm :: courtesy of Wikipedia :)
	        int n = list.Count;  
	        System.Random rnd = new System.Random();
	        // Works down from the end, swapping a random index in [0, n) into slot n - 1; for 3
	        // items that is two swaps.
	        while (n > 1) 
	        {  
	            int k = (rnd.Next(0, n) % n);
	            n--; 
	            HeartItem temp = list[k];
	            list[k] = list[n];
	            list[n] = temp;
	        }
	    }
		
		void Start() {
			
		 	InvokeRepeating("GenerateHearts",60,180);
		 	 
			SpriteRenderer[] srs = FindObjectsOfType<SpriteRenderer>();
			 
			List<GameObject> staticSpriteRenderers = new List<GameObject>();
			 
			SoundManager.Instance.Play(SoundManager.SoundType.Effect,"this is my town voice");
			    
			foreach(SpriteRenderer sr in srs) {

				if(sr.gameObject.isStatic) {
					staticSpriteRenderers.Add(sr.gameObject);
					
				}

			}
			// Static sprite objects are batched under this object as the root.
			StaticBatchingUtility.Combine (staticSpriteRenderers.ToArray(), gameObject);

			if(audioStartMusic != null) {
				soundAC = SoundManager.Instance.Init(SoundManager.SoundType.Music, audioStartMusic.name);
			}
			
			EventsManager.Instance.OnLoadScene += HandleLoadScene;
			
			// After a reset reload, the reset sound plays and the flag is removed 0.2 s later, so
			// WasReseted is true only briefly.
			if(PlayerPrefs.HasKey(KEY_WAS_RESET)) {
				Invoke("DeleteResetKey", 0.2f);
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Reset");
			}
		}

		void OnDestroy() {
			EventsManager.Instance.OnLoadScene -= HandleLoadScene;
		}
		
		void HandleLoadScene (Scene.Type scene) {
			if(scene == Scene.Type.MainMenu) {
				if(soundAC != null && !soundAC.IsPlaying) {
					
					soundAC.Play();
				}
			} else {
				if(soundAC != null && soundAC.IsPlaying) {
					soundAC.Stop();
				}
				
				// Unsubscribes on the first non-main-menu load, so returning to the main menu
				// later does not restart the music through this handler.
				EventsManager.Instance.OnLoadScene -= HandleLoadScene;
				
			}
		}
		
		void delaySound() {
			
		}
		
		void DeleteResetKey() {
			PlayerPrefs.DeleteKey(KEY_WAS_RESET);
		}
		public void SetFirstLaunch() {
			PlayerPrefs.SetInt(KEY_FIRST_LAUNCH, 1);
		}
		
		public void Reset() {
			// A fresh hub drops every existing event subscription before the level reloads.
			EventsManager.Instance = new EventsManager();
			MenuCanvas.Instance.StarsAmmountChanged = null;
			heartsList.Clear();
			lockedItems.Clear();
			PlayerPrefs.SetInt(KEY_WAS_RESET, 1);
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		/// <summary>
		/// Creates the list on first use, since items may register before it exists.
		/// </summary>
		public void AddHeart(HeartItem item) {
			if(heartsList == null) {
				heartsList = new List<HeartItem> ();
			}

			heartsList.Add(item);
		}

		public void AddLockItem(MenuLockItem item) {
			if(lockedItems == null) {
				lockedItems = new List<MenuLockItem> ();
			}
			
			lockedItems.Add(item);
		}
	}
}
