/*
 * Runs a strength-tester light show. Play picks how many lights stay unlit and plays a strike
 * sound for that range. It then switches the lights on one by one, turns them off in reverse and
 * shows cont again.
 */
using UnityEngine;
using System.Collections;
namespace Zalmera{
	public class HammerGame : MonoBehaviour {
		public	GameObject[] go;
		public	GameObject cont;
		private float unlitLights;
		public	void Play(){
			StartCoroutine(YPlay());
		}

		IEnumerator YPlay(){
			
			

			cont.SetActive(false);
			// The integer overload returns 1 to 8. Example: with 10 lights and a result of 3, the
			// 3 < 5 branch plays its clip and lights 0 to 6 come on.
			unlitLights = UnityEngine.Random.Range(1,9);
			unlitLights = (int)unlitLights;
			if(unlitLights < 3){
				SoundManager.Instance.Play(
					SoundManager.SoundType.Effect,
					"lomg of the hammer game - strike 4",
					1f,false,false,true
				);	
			}
			else if(unlitLights < 5){
				SoundManager.Instance.Play(
					SoundManager.SoundType.Effect,
					"lomg of the hammer game - strike 3",
					1f,false,false,true
				);	
			}
			else if(unlitLights < 7){
				SoundManager.Instance.Play(
					SoundManager.SoundType.Effect,
					"lomg of the hammer game - strike 2",
					1f,false,false,true
				);	
			}
			else if(unlitLights < 9){
				SoundManager.Instance.Play(
					SoundManager.SoundType.Effect,
					"lomg of the hammer game - strike 1",
					1f,false,false,true
				);	
			}
			for (int i = 0; i < go.Length - unlitLights ; i++)
			{
				go[i].SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(2f);
			yield return null;
			StartCoroutine(YHide());
		}

		IEnumerator YHide(){
			unlitLights = (int)unlitLights;
			// Starts at the last lit index and walks back to 0, undoing YPlay's loop in reverse.
			for ( int i = (int)(go.Length - unlitLights -1); i > -1 ; i--)
			{
				go[i].SetActive(false);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(1f);
			yield return null;
			cont.SetActive(true);
		}
	}
}
