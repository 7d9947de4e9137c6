/*
 * Drives a toy car forward once it lands on a freeze layer outside any container, playing its loop
 * sound while moving. YMoveCar runs for up to two seconds at 10 units per second. It stops early
 * when a forward ray hits the layer mask or the car passes the camera's right edge. A click or
 * being accepted into a container also stops it.
 */
using UnityEngine;
using System.Collections;
namespace Zalmera{
	public class ToyCar : MonoBehaviour {
		private		float dir = 1f;
		private		PickController pc;
		public	Transform wheel1,wheel2;
		public	bool isGoingLeft;
		public	bool isCollided;
		public	bool isMoving;
		public	LayerMask layer;
		public	LayerMask layer2;
		private 	AudioController ac;
		// Use this for initialization
		void Start () {
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleOnClick;
			pc.OnGround += HandleOnGround;
			pc.OnWasAccepted	+= HandleWasAccepted;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,"police toy car loop",
			1f,false,transform,true);
			if(isGoingLeft)
				dir = -1f;
		}

		void HandleWasAccepted (Container con)
		{
			isMoving = false;
			StopCoroutine("YMoveCar");
			ac.Stop();
		}

		void HandleOnGround (Collider2D coll)
		{
			if(pc.onFreezeLayer){
				//Check if monster has toy car
				if(GetComponentInParent<Container>() == null){ 
					isMoving = true;
					// Started by name so the string StopCoroutine calls in HandleWasAccepted and
					// HandleOnClick can stop it.
					StartCoroutine("YMoveCar");
				}
			}
		}

		void HandleOnClick ()
		{
			isMoving = false;
			StopCoroutine("YMoveCar");
			ac.Stop();

		}

		IEnumerator YMoveCar(){
			ac.Play();
			float duration = 2f;
			float speed =10f;
			Vector3 originOffset = new Vector3(1.8f,0f,0f);
			float rayLength = 0.2f;
			while (duration != 0 && isMoving) {
				// Clamping at zero lets the duration != 0 test end the loop once two seconds of
				// frame time have passed.
				duration = Mathf.Clamp(duration - Time.deltaTime,0f,2f);
				transform.Translate(Vector3.right*speed*Time.deltaTime,Space.Self);
				// The ray starts 1.8 units right of the collider's lower-left bound corner and
				// reaches 0.2 units further.
				Vector3 originPos = pc.PolyColliderObj.bounds.min + originOffset;
				Vector3 targetPos = originPos + new Vector3(rayLength,0f,0f);

				RaycastHit2D hit = Physics2D.Raycast(originPos,Vector3.right,rayLength,layer);
				Debug.DrawLine(pc.PolyColliderObj.bounds.min + originOffset,targetPos,Color.red);
				if(hit.transform != null || Camera2D.Instance.BottomRight.x < targetPos.x){
					print("stop car: " + hit.transform);
					isMoving = false;
					HandleOnClick();
				}
				yield return null;
			}
		}
	}
}
