/*
 * Animates one mole head popping up and down. YShow raises the sprite in two steps over 0.3
 * seconds and enables the hit box. After half a second it plays a sound and hides again, unless
 * the hammer marked the head as hit. YHide runs the same steps in reverse and disables the box.
 */
using UnityEngine;
using System.Collections;
namespace Zalmera{
	public class Head : MonoBehaviour {
		public	Sprite[] headSpr;
		private	SpriteRenderer sr;
		private	GameObject box;
		public	bool wasHit;
		// Use this for initialization
		void Start () {
			sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
			box = transform.GetChild(1).gameObject;
			box.SetActive(false);
		}
		public	void Show(){
			// Started by name so Hide can stop it with StopCoroutine("YShow").
			StartCoroutine("YShow");
		}
		public	void Hide(){
			StopCoroutine("YShow");
			StartCoroutine(YHide());
		}
		public IEnumerator YShow(){
			float timer = 0f;
			while (timer < 0.3f) {
				// Each frame first resets to the middle pose. After 0.25 seconds the raised pose
				// overrides it, so frames from then until 0.3 seconds end raised.
				sr.transform.localPosition = new Vector3(sr.transform.localPosition.x,0.16f,sr.transform.localPosition.z);
				sr.sprite = headSpr[1];
				timer = timer + Time.deltaTime;
				if(timer > 0.25f){
					sr.transform.localPosition = new Vector3(sr.transform.localPosition.x,0.26f,sr.transform.localPosition.z);
					sr.sprite = headSpr[2];
					
				}
				box.SetActive(true);
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
			SoundManager.Instance.Play(
			SoundManager.SoundType.Effect,
			"hammer frog game - frog pops out",
						1f,false,false,true,0f,transform,true);
			if(!wasHit)
				StartCoroutine(YHide());
			// Cleared so the next pop-up hides normally.
			wasHit = false;
			
		}
		public	IEnumerator YHide(){
			float timer = 0f;
			while (timer < 0.3f) {
				sr.transform.localPosition = new Vector3(sr.transform.localPosition.x,0.16f,sr.transform.localPosition.z);
				sr.sprite = headSpr[1];
				timer = timer + Time.deltaTime;
				if(timer > 0.25f){
					sr.transform.localPosition = new Vector3(sr.transform.localPosition.x,0f,sr.transform.localPosition.z);
					sr.sprite = headSpr[0];
					
				}
				box.SetActive(false);
				yield return null;
			}
		}

	}
}
