/*
 * Rotates a ship wheel while it is dragged, turning accumulated horizontal or vertical mouse
 * movement into a z rotation. Its sound plays only while the movement is large enough.
 */
using UnityEngine;
namespace Zalmera{
	public class ShipWheel : MonoBehaviour {
		public	AudioClip audio;
		private 	PickController pc;
		// Use this for initialization
		private	float deltaX;
		private	AudioController ac;
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnMouseUp += HandleMouseUp;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,audio ? audio.name : "No audio",1f,true,null,false);
		}

		void HandleMouseDrag ()
		{
			// Example: Mouse X 0.3 adds 1.5, and the wheel turns to -deltaX degrees. Movement
			// under 0.2 still accumulates but does not rotate the wheel.
			deltaX += 5 * Input.GetAxis("Mouse X");
			if(Mathf.Abs(Input.GetAxis("Mouse X")) > 0.2f){
				transform.rotation = Quaternion.Euler(0f,0f,-deltaX);
				if(!ac.IsPlaying){
					ac.Play();
				}
				return;
			}
		
			deltaX += 5 * Input.GetAxis("Mouse Y");
			if(Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.2f){
				transform.rotation = Quaternion.Euler(0f,0f,-deltaX);
				if(!ac.IsPlaying){
					ac.Play();
				}
				return;
			}
			StopAudio();

		}
		void HandleMouseUp(){
			Invoke("StopAudio",0.1f);
		}
		void StopAudio(){
			ac.Stop();
		}
	}
}
