/*
 * Runs the whack-a-mole spawns while the hammer is held. Pressing starts a loop that shows a
 * random head every 0.5 to 2 seconds. Releasing clears canPlay, which ends that loop at its next
 * check, and hides all heads.
 */
using UnityEngine;
using System.Collections;
namespace Zalmera{
public class WacTheMole : MonoBehaviour {
		public	Head[] head;
		public	PickController hammer;
		public	bool canPlay;
		// Use this for initialization
		void Start () {
			hammer.OnMouseDown += Play;
			hammer.OnMouseUp += Stop;
		}
		void Play(){
			StopAllCoroutines();
			canPlay = true;
			StartCoroutine(YPlay());
		}
		void Stop(){
			canPlay = false;
			StopCoroutine(YPlay());
			foreach (var item in head) {
				item.Hide();
			}
			
		}
		public IEnumerator YPlay(){
			float timer = 0f;
			while (canPlay) {
				head[Random.Range(0,head.Length)].Show();
				yield return new WaitForSeconds(Random.Range(0.5f,2f));
			}
		}
	}
}
