/*
 * Toggles an alarm on each click from the PickController. Turning it on plays the configured
 * animator state and its looping sound; turning it off returns the animator to "Default" and stops
 * the sound.
 */
using UnityEngine;
namespace Zalmera{
	public class Alarm : MonoBehaviour {
		private 	PickController pc;
		private 	bool isOn;
		private 	AudioController ac;
		public 	string anim;
		public 	AudioClip audioClip;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleMouseDown;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,audioClip.name,1f,true,transform,true);
		}

		void HandleMouseDown ()
		{
			isOn = !isOn;
			if(isOn){
				GetComponent<Animator>().Play (anim);
				ac.Play();
			}
			else{
				GetComponent<Animator>().Play ("Default");
				ac.Stop();
			}
		}
	}
}
