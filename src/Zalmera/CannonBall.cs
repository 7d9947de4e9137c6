/*
 * Each spawned ball plays a shot sound on start and destroys itself after 3 s. Hitting a collider
 * named "tinta" plays a hit sound and spawns an active copy of ps at that spot.
 */
using UnityEngine;

namespace Zalmera
{
	public class CannonBall : MonoBehaviour {

		public ParticleSystem ps;
		
		void Start () 
		{
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "canon shoot ball", 1.0f, false, false, true, 0);
			
			Invoke("DestroyThis", 3);
		}
		
		void OnCollisionEnter2D(Collision2D coll)
		{
			if(coll.collider.name == "tinta")
			{
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, "hit target with canon ball", 1.0f, false, false, true, 0);
				
				ParticleSystem _ps = Instantiate(ps, coll.transform.position, Quaternion.identity) as ParticleSystem;
				_ps.gameObject.SetActive(true);
			}
		}
		
		private void DestroyThis()
		{
			Destroy(gameObject);
		}
		
	}
}
