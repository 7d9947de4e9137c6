/*
 * Moves a draggable toy car only along a horizontal track between two limit objects, pinned at
 * height 1.56. It flips to face its direction and plays a loop while the mouse moves. A rider
 * dropped into its child container has both hand containers blocked from accepting items until it
 * is removed.
 */
using UnityEngine;
namespace Zalmera{
	public class PinkCar : MonoBehaviour {
		public 	GameObject limitLeft;
		public 	GameObject limitRight;
		public	AudioClip audio;
		private	PickController pc;
		private	Container con;
		private 	AudioController ac;
		
		private	PickController currentItem;
		private	Vector3 curPos;
		private	Vector3 lastMousePos;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			con = GetComponentInChildren<Container>();
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,audio ? audio.name : "No audio",1f,true,null,false);
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnMouseUp += HandleMouseUp;
			con.OnReceivedObject += HandleReceivedObject;
			con.OnRemovedObject += HandleRemovedObject;
			curPos = transform.position;
			lastMousePos = Vector3.zero;
		}
		void HandleMouseDrag(){

			// While dragging, moves every child sprite to the S_PICK layer at order 942.
			SetSortOrderTo(942,"S_PICK");

			// The sound keeps playing while the mouse has moved since the last drag event. When
			// the mouse is still, StopAudio is queued 0.1 seconds later and cancelled if movement
			// resumes.
			if(lastMousePos != InputManager.Instance.GetMousePosition){
				CancelInvoke("StopAudio");
				if(!ac.IsPlaying)
					ac.Play();
			}
			else{
				Invoke("StopAudio",0.1f);
			}
			if(
				transform.position.x > limitLeft.transform.position.x &&
				transform.position.x < limitRight.transform.position.x
			){
				transform.position = new Vector3(
				Mathf.Clamp(transform.position.x,limitLeft.transform.position.x,limitRight.transform.position.x),
				1.56f,
				transform.position.z);
				// Moving right sets x scale to -1 and moving left sets it to 1; no movement keeps
				// the current facing.
				if(curPos.x < transform.position.x){
					pc.transform.localScale = new Vector3(-1f,1f,1f);

				}
				else if(curPos.x > transform.position.x){
					pc.transform.localScale = new Vector3(1f,1f,1f);

				} 
			}
			else{
				// A car past a limit is snapped onto that limit's x. At exactly a limit, neither
				// branch moves it.
				if(transform.position.x < limitLeft.transform.position.x){
					transform.position = new Vector3(limitLeft.transform.position.x,1.56f,transform.position.z);
				}else if(transform.position.x > limitRight.transform.position.x){
					transform.position = new Vector3(limitRight.transform.position.x,1.56f,transform.position.z);
				}
			}
			curPos = transform.position;
			lastMousePos = InputManager.Instance.GetMousePosition;
		}

		void HandleReceivedObject (PickController pickContr)
		{
			currentItem = pickContr;
			// The received object must carry a CharController with both hands.
			pickContr.GetComponent<CharController>().LeftHand.container.DoNotAcceptAnything = true;
			pickContr.GetComponent<CharController>().RightHand.container.DoNotAcceptAnything = true;
		}
		void HandleRemovedObject(PickController pickContr){
			if(currentItem != null){
				pickContr.GetComponent<CharController>().LeftHand.container.DoNotAcceptAnything = false;
				pickContr.GetComponent<CharController>().RightHand.container.DoNotAcceptAnything = false;
			}
		}

		void HandleMouseUp ()
		{
			StopAudio();
		}
		void StopAudio(){
			ac.Stop();
		}
	
		void SetSortOrderTo(int sortNr,string sortOrder){
			foreach (SpriteRenderer _sr in GetComponentsInChildren<SpriteRenderer>())
			{
				_sr.sortingLayerName = sortOrder;
				_sr.sortingOrder = sortNr;
			}
		}

	}
}
