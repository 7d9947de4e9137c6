/*
 * Aims and fires a cannon. Dragging the cannon rotates it with horizontal mouse movement and plays
 * a looping sound while it is held. Pressing the shoot button starts a coroutine that launches a
 * burst of colored balls and blocks further shots until the burst ends.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class Cannon : MonoBehaviour 
	{
		
		public PickController cannonPc;
		public PickController shootButtonPc;
		
		public float maxX;
		public float minX;
		
		public GameObject ball;
		public Transform point;
		
		public Color[] colors;
		
		/// <summary>
		/// Current angle in degrees, kept within minX..maxX and applied as a negative Z rotation.
		/// </summary>
		private float deltaX = 1; 
		
		private bool canShoot = true;
		private AudioController ac;
		
		void Start () 
		{
			cannonPc.OnMouseDrag += ChangeCannonAngle;
			cannonPc.OnMouseDown += CannonClick;
			cannonPc.OnMouseUp += CannonUnClick;
			shootButtonPc.OnMouseDown += Shoot;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "changing canon's angle - loop", 1.0f, true, transform, false);
		}
		
		private void CannonClick()
		{
			ac.Play();
		}
		
		private void CannonUnClick()
		{
			ac.Stop();
		}
		
		private void ChangeCannonAngle()
		{
			deltaX += 5*Input.GetAxis("Mouse X");
			
			if(deltaX > maxX)
				deltaX = maxX;
			
			if(deltaX < minX)
				deltaX = minX;
			
			// Rotation is only rewritten when the mouse actually moved this frame.
			if(Input.GetAxis("Mouse X") != 0)
				cannonPc.transform.rotation = Quaternion.Euler(0, 0, -deltaX);
		}
		
		private void Shoot()
		{
			if(canShoot)
			{
				canShoot = false;
				StartCoroutine(YShoot());
			}
		}
		
		private IEnumerator YShoot()
		{
			// The upper bound is redrawn on every check, and the int Random.Range never returns 7.
			// So a burst always has between 3 and 6 balls.
			for(int i=0; i<Random.Range(3, 7); i++)
			{
				GameObject _ball = Instantiate(ball, point.position, point.rotation) as GameObject;
				_ball.GetComponent<SpriteRenderer>().sortingLayerName = "S_DRAG";
				_ball.GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
				_ball.GetComponent<Rigidbody2D>().velocity = point.TransformDirection(Random.Range(10, 15), 0, 0);
				_ball.GetComponent<Rigidbody2D>().isKinematic = false;
				yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));
			}
			
			// Shooting is re-enabled 2 s plus one frame after the last ball.
			yield return new WaitForSeconds(2);
			yield return null;
			canShoot = true;
		}

	}
}
