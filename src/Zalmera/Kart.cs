/*
 * Eases a kart toward a target point, which LateUpdate approaches each frame until the kart is
 * within 0.05 units. Dragging the child PickController sets the target from the mouse. A
 * Player-tagged collider that is InputManager's topmost object pushes the kart sideways by speed.
 * Targets are clamped to the box between leftLimit and rightLimit. While the kart sits between the
 * stop markers' X positions, a band between stopLeft.y and stopRight.y limits vertical moves.
 */
using UnityEngine;

namespace Zalmera
{
	public class Kart : MonoBehaviour {

		public float speed;
		public Transform rightLimit;
		public Transform leftLimit;
		public Transform stopRight;
		public Transform stopLeft;
		
		private Vector3 target;
		
		private Container con;
		private PickController pc;
		
		private float lastPlay;
		
		/// <summary>
		/// Starts true, so the kart stays still until the first drag or push.
		/// </summary>
		private bool done = true;
		
		private void OnDrag()
		{
			pc.onFreezeLayer = true;
			pc.SetSpritesSortingOrders(false);
			
			SpriteRenderer sr = pc.GetComponentInChildren<SpriteRenderer>();
			pc.transform.parent = transform;
			
			float x = Utilities.MousePosition.x;
			float y = transform.position.y;
			
			target = new Vector3(x, Utilities.MousePosition.y, transform.position.z);
			
			float r = rightLimit.position.y;
			float l = leftLimit.position.y;
			
			// Inside the stop markers' X range, some targets keep the kart's current Y. This
			// happens when the kart is above stopLeft.y and the cursor is below stopRight.y, or
			// when the kart is below stopRight.y and the cursor is at or above it.
			if(transform.position.x < stopRight.position.x)
			{
				if(transform.position.x > stopLeft.position.x)
				{
					if(y > stopLeft.position.y)
					{
						if(target.y < stopRight.position.y)
						{
							target.y = y;
						}
					}
					if(y < stopRight.position.y)
					{
						if(target.y >= stopRight.position.y)
						{
							target.y = y;
						}
					}
				}
			}
			
			if(target.y > stopLeft.position.y)
			{
				if(target.y < stopRight.position.y)
				{
					if(transform.position.x < stopRight.position.x)
					{
						if(transform.position.x > stopLeft.position.x)
						{
							if(y > stopLeft.position.y)
							{
								if(y < stopRight.position.y)
								{
									// A kart already inside the band snaps to the nearer band
									// edge. For example, with stopLeft.y 1, stopRight.y 3 and
									// target.y 1.8, the distances 0.8 and 1.2 pick 1.
									if(Mathf.Abs(target.y - stopLeft.position.y) < Mathf.Abs(target.y - stopRight.position.y))
										target.y = stopLeft.position.y;
									else
										target.y = stopRight.position.y;
								}
								else
								{
									target.y = y;
								}
							}
							else
							{
								target.y = y;
							}
						}
					}
				}
			}
			
			// Clamps Y to the range leftLimit.y..rightLimit.y; the subtraction simply sets
			// target.y to the limit.
			if(target.y > r)
				target.y -= target.y - r;
			
			if(target.y < l)
				target.y += l - target.y;
			
			// Flips the first child's X scale to face the cursor, using -1 when the cursor is to
			// the right.
			if(x > transform.position.x)
			{
				transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
			}
			else
			{
				transform.GetChild(0).localScale = new Vector3(1, 1, 1);
			}
			
			if(target.x > rightLimit.position.x)
				target.x -= target.x - rightLimit.position.x;
			
			if(target.x < leftLimit.position.x)
				target.x += leftLimit.position.x - target.x;
			
			done = false;
		}
		
		private void OnDown()
		{
		}
		
		private void OnUp()
		{
		}

		void Start () 
		{
			target = transform.position;
			pc = gameObject.GetComponentInChildren<PickController>();
			pc.OnMouseDrag += OnDrag;
			pc.OnMouseDown += OnDown;
			pc.OnMouseUp += OnUp;
		}
		
		private void OnTriggerEnter2D(Collider2D col)
		{
		}
		
		private void OnTriggerStay2D(Collider2D col)
		{ 
			if(col.gameObject.tag == "Player")
			{				
				if(InputManager.Instance.TopMost == null) return;
				
				// Only the object InputManager reports as topmost can push the kart.
				if(col.gameObject != InputManager.Instance.TopMost.gameObject) return;
				
				if(col.transform.position.x > transform.position.x)
				{
					target = transform.position + Vector3.left*speed;
					transform.GetChild(0).localScale = new Vector3(1, 1, 1);
				}
				else
				{
					target = transform.position + Vector3.right*speed;
					transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
				}
				
				target.y = transform.position.y;
				
				if(target.x > rightLimit.position.x)
					target.x -= target.x - rightLimit.position.x;
					
				if(target.x < leftLimit.position.x)
					target.x += leftLimit.position.x - target.x;
				
				done = false;
			}
		}
		
		void LateUpdate () 
		{
			if(done) return;
			
			pc.SetSpritesSortingOrders(false);
			
			if(Vector3.Distance(transform.position, target) < 0.05f)
			{
				done = true;
				Debug.Log("stop");
				return;
			}
			
			if(target.y > stopLeft.position.y)
			{
				if(target.y < stopRight.position.y)
				{
					if(target.x < stopRight.position.x)
					{
						if(target.x > stopLeft.position.x)
						{
							// Inside the band, the target drifts down 0.06 per frame but never
							// below Y 1.6.
							target.y -= 0.06f;
							
							if(target.y < 1.6f)
								target.y = 1.6f;
						}
					}
				}
			}
			
			// Covers 8*deltaTime of the remaining gap each frame, about 13% at 60 fps, so the kart
			// slows as it nears the target.
			transform.position = Vector3.Lerp(transform.position, target, 8*Time.deltaTime);
		}
		
	}
}
