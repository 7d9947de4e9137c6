/*
 * Lets a dragged hammer hit a mole head in the whack-a-mole game. Touching a head's hit container
 * pauses the game, hides the hammer's sprite and shows the head's hit object. Timed Invoke steps
 * then play the hit animation and particles, restore the visuals and, if the mouse is still held,
 * restart spawning.
 */
using UnityEngine;
namespace Zalmera{
	public class Hammer : MonoBehaviour {
		private	PickController pc;
		private	Animator anim;
		private	ParticleSystem ps;
		public	WacTheMole wtm;
		/// <summary>
		/// hovered blocks repeat hits until the hammer leaves all colliders or the sequence ends.
		/// clicked mirrors whether the mouse button is held.
		/// </summary>
		private	bool hovered,clicked;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnMouseDragCollHit += OnHover;
			pc.OnMouseDragNoCollHit += OnNoHover;

			pc.OnMouseDown += HandleClick;
			pc.OnMouseUp += HandleUnClick;
		}

		void HandleClick ()
		{
			clicked = true;
		}
		void HandleUnClick ()
		{
			clicked = false;
		}

		void OnHover(Container cont){
			if(cont.tagName == TagName.HammerWCM){
				if(!hovered){
					hovered = true;
					wtm.canPlay = false;
					wtm.StopCoroutine(wtm.YPlay());
					transform.GetChild(0).gameObject.SetActive(false);
					cont.transform.parent.GetChild(2).gameObject.SetActive(true);
					// Tells the head's YShow not to hide itself, since this sequence restores the
					// head.
					cont.transform.parent.GetComponent<Head>().wasHit = true;
					
					 SoundManager.Instance.Play(
						SoundManager.SoundType.Effect,
						"er frog game - hit with hammer",
						1f,false,false,true
					);

					anim = cont.transform.parent.GetComponent<Animator>();
					ps = cont.transform.parent.GetComponentInChildren<ParticleSystem>();
					Invoke("StartAnim",0.5f);
				}
			}
		}
		void OnNoHover(){
			hovered = false;
		}

		void StartAnim(){
			CancelInvoke("StartAnim");
			anim.Play("Hit");
			ps.Play();
			Invoke("MakeVisible",1f);
		}
		void MakeVisible(){
			CancelInvoke("MakeVisible");
			anim.transform.GetComponent<Head>().wasHit = false;
			transform.GetChild(0).gameObject.SetActive(true);
			anim.transform.GetChild(2).gameObject.SetActive(false);
			Invoke("PlayAgain",1f);
		}

		void PlayAgain(){
			CancelInvoke("PlayAgain");
			// Restarts spawning only while the button is still held; after release,
			// WacTheMole.Stop has already ended play.
			if(clicked){
				hovered = false;
				wtm.canPlay = true;
				wtm.StartCoroutine(wtm.YPlay());
			}
		}
	}
}
