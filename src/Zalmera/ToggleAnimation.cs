/*
 * Each click on this pickable object flips closed and plays one of two Animator states, stopping
 * the other sound and starting the matching one. Start prepares both AudioControllers once,
 * passing the looping and transform arguments only when loopTheSound is set.
 */
using UnityEngine;


namespace Zalmera
{
	/// <summary>
	/// Toggle animation controls on or off animation when the object is clicked on. 
	/// </summary>
	public class ToggleAnimation : MonoBehaviour {
		private PickController pc;
		public Animator Anim;
		public string AnimatinName1;
		public string AnimatinName2;
		public bool closed = true;
		
		private AudioController ac1;
		private AudioController ac2;
		public bool loopTheSound;
		public AudioClip sound1;
		public AudioClip sound2;
		
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			// Anim falls back to the Animator on this object when none is assigned.
			if(Anim == null) Anim = GetComponent<Animator>();
			pc.OnMouseDown += HandleMouseDown;
			
			if(loopTheSound)
			{
				ac1 = SoundManager.Instance.Init(Zalmera.SoundManager.SoundType.Effect, sound1 ? sound1.name : "no sound", 1f, true, transform, true);
				ac2 = SoundManager.Instance.Init(Zalmera.SoundManager.SoundType.Effect, sound2 ? sound2.name : "no sound", 1f, true, transform, true);
			}
			else
			{
				ac1 = SoundManager.Instance.Init(Zalmera.SoundManager.SoundType.Effect, sound1 ? sound1.name : "no sound");
				ac2 = SoundManager.Instance.Init(Zalmera.SoundManager.SoundType.Effect, sound2 ? sound2.name : "no sound");
			}
		}
		
		private void HandleMouseDown()
		{
			// While closed, the first animation and sound1 play and closed becomes false; the next
			// click plays the second animation and sound2.
			if(closed)
			{
				closed = false;
				Anim.Play(AnimatinName1);
				// Stopping the other controller first keeps a looping sound from the previous
				// click from overlapping the new one.
				if(ac2 != null)
					ac2.Stop();
				ac1.Play();
			}
			else
			{
				closed = true;
				Anim.Play(AnimatinName2);
				if(ac1 != null)
					ac1.Stop();
				ac2.Play();
			}
		}
	}
}
