/*
 * Handles a collectible heart that registers with GameManager, starts hidden if hideHeart is set,
 * pops in when shown and flies to the gift bar button when picked. The heart count is raised only
 * after the flight ends, and then the game is saved and the star count refreshed. The heart is
 * then returned to its start position and hidden.
 */
using System.Collections;
using UnityEngine;

namespace Zalmera
{ 
	public class HeartItem : MonoBehaviour {

		public int ID;

		public bool hideHeart = true;

		Vector3 StartPos;

		public bool Active{
			get { return gameObject.activeSelf;}
			set{ gameObject.SetActive (value);}
		}

		// Use this for initialization
		void Start () {
			GameManager.Instance.AddHeart (this);
			StartPos = transform.position;
			if(hideHeart)
			gameObject.SetActive (false);
		}

		void OnDestroy()
		{
		
		}

		void HandleShowHeartItem (int heartID)
		{

			if (heartID == ID)
				ShowHeart ();
		}


		private IEnumerator GoBar(){

			SoundManager.Instance.Play
			(
				SoundManager.SoundType.Effect,
				"pick up heart",
				1.0f,
				false,
				false,
				true
			);

			Giftbar.Instance.Show ();

			float i = 0;

			transform.localScale = Vector3.one;

			Vector3 pos = gameObject.transform.position;
			// A sorting order of 9999 keeps the heart drawn over lower orders while it flies.
			GetComponent<PickController>().SetSortingOrderTo (9999, "S_PICK");

            UnityEngine.UI.Button btn = Giftbar.Instance.GetComponentInChildren<UnityEngine.UI.Button>();
            gameObject.SetActive (true);
			// i grows by deltaTime, so the flight and shrink take about one second.
			while(i < 1){
				i+= Time.deltaTime;
				transform.position = Vector3.Lerp(pos, btn.transform.position,i);
				transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
				yield return null;
			}
			GameManager.Instance.HeartsCollected ++;

			SaveManager.Instance.SaveGame ();

			MenuCanvas.Instance.UpdateStarsAmmount ();
			transform.position = StartPos;

			transform.localScale = Vector3.one;
			gameObject.SetActive (false);
		}

		IEnumerator Show()
		{
			transform.localScale = Vector3.zero;
			float i = 0;
			while (i < 1) {
				
				// Scale rises by 4 × deltaTime, so the pop-in takes about a quarter second.
				i += Time.deltaTime * 4;
				transform.localScale = Vector3.Lerp (Vector3.zero, Vector3.one, i);

				yield return null;
			}
		}
		
	    public void StarGo()
        {
            // No more hearts are taken once seven are collected, matching the seven heart slots.
            if(GameManager.Instance.HeartsCollected >= 7)
            {
                return;
            }
            StartCoroutine(GoBar());
        }

        public void ShowHeart()
        {
            gameObject.SetActive (true);
			gameObject.GetComponent<PickController>().onFreezeLayer = true;
            StartCoroutine(Show());
        }

		public void HideHeart()
		{
			gameObject.SetActive(false);
		}
	}
}
