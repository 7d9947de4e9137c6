/*
 * Runs a side panel that shows up to seven collected hearts, slides in and out by Distance and
 * plays a gift animation. Show slides it in and schedules Hide five seconds later. A press toggles
 * it and, at seven or more hearts, regenerates the gift bubbles. The gift animation waits until
 * BubbleManager reports its gifts loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Zalmera
{
	public class Giftbar : MonoBehaviour{
		public static Giftbar Instance;

        RectTransform rect;

		public Image img;
		public Sprite[] Animations;

		public BubbleManager bubbles;

		public float SwapTime = 0.1f;
		bool IsAnimating = false;
		bool Visible = false;

		public float Distance;
		bool IsMoving = false;

		public Transform heartsTransform;

		IEnumerator Animation(){

			// Waits until giftsLoaded is true; the animation is then skipped after a game reset or
			// when there are no gift objects.
			yield return new WaitUntil(() =>  {
                return BubbleManager.Instance.giftsLoaded == true; 
            });

			print("objects.count = "+ BubbleManager.Instance.objects.Count);
			if(!GameManager.Instance.WasReseted)
				if(BubbleManager.Instance.objects.Count > 0)
			{
					SoundManager.Instance.Play
					(
						SoundManager.SoundType.Effect,
						"Win Gift Effect",
						1.0f,
						false,
						false,
						true
					);

					IsAnimating = true;
					GetComponent<Animator>().Play("GiftBarBoxAnimation");
		}

				yield return null;
		}

		public void Animate()
		{
			if(IsAnimating || BubbleManager.Instance.objects.Count == 0)
				return;

			StartCoroutine(Animation());
		}

		IEnumerator Move(){
			try {
			SoundManager.Instance.Play
			(
				SoundManager.SoundType.Effect,
				"Button Press",
				1.0f,
				false,
				false,
				true
			);
			} catch
			{
				print("Sound bug");
			}

			IsMoving = true;
			// When hidden the target is Distance to the left, when visible Distance to the right,
			// so each call toggles the side.
			Vector2 target = rect.anchoredPosition + new Vector2(Visible ? Distance : -Distance, 0);

			Visible = !Visible;

			Vector2 pos = rect.anchoredPosition;
			float i = 0;
			// i grows by 2 × deltaTime, so the slide lasts about half a second.
			while(i <1){
				i += 2f*Time.deltaTime;
				rect.anchoredPosition = Vector2.Lerp(pos, target, i);
				yield return null;
			}
			IsMoving = false;
			if(Visible)
				Invoke("Hide", 5);
		}
	
		public void Hide()
		{
			if(Visible)
				StartCoroutine(Move());
		}

		public void Show(){
			// Ignored mid-slide; when the bar is already visible, only the five-second hide timer
			// restarts.
			if(IsMoving)
				return;
			if(!Visible)
				StartCoroutine(Move());
			else
			{
				CancelInvoke ("Hide");
				Invoke("Hide", 5);
			}
				
		}
	
	    public void Pressed()
        {
            if (!IsMoving)
            {
                CancelInvoke("Hide");
                StartCoroutine(Move());
            }

			IsAnimating = false;

			GetComponent<Animator>().Play("GiftBarBoxDefaultAnimation");

			// At seven or more hearts the active layout is swapped to itself and new gift bubbles
			// are generated.
			if(GameManager.Instance.HeartsCollected >= 7){
				if(MenuCanvas.Instance.getActiveLayout() != null)
		MenuCanvas.Instance.SwapToLayout(MenuCanvas.Instance.getActiveLayout().layoutType);

				bubbles.Generate();
				return;
			} else
				Debug.Log(GameManager.Instance.HeartsCollected);

        }

		public void UpdateHearts()
		{
			int index = GameManager.Instance.HeartsCollected;
			// index is hearts minus one, capped at 7, e.g. 3 hearts give index 2 and light
			// children 0 to 2, and 0 hearts light none; heartsTransform needs at least seven
			// children.
			index--;
			if(index > 7)
				index = 7;

			for(int i = 0; i < 7; i++)
			{
				if(i <= index)
				heartsTransform.GetChild(i).GetComponent<Image>().enabled = true;
					else
				heartsTransform.GetChild(i).GetComponent<Image>().enabled = false;
			}
		}

		void SceneWasChanged(Scene.Type ty)
		{
			// A zero scale hides the bar in the menu scene; other scenes show it.
			if (ty == Scene.Type.MainMenu)
				gameObject.transform.localScale = Vector3.zero;
			else 
				gameObject.transform.localScale = new Vector3(1,1,1);
		}

		// Use this for initialization
		void Awake () {
			Instance = this;
            Help.FillComponent(gameObject, ref rect);

			EventsManager.Instance.OnLoadScene += SceneWasChanged;
		}
		
		IEnumerator Start () {
			UpdateHearts ();
            yield return new WaitForSeconds(0.1f);
            bubbles.Begin();
        }
		
	}
}
