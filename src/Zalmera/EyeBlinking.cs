/*
 * While enabled, it shows the closed-eyes sprite for blinkDuration seconds every blinkEvery
 * seconds. Re-enabling hides the sprite again and restarts the timer.
 */
using UnityEngine;

namespace Zalmera
{
	public class EyeBlinking : MonoBehaviour
	{
		public float blinkEvery = 3f;
		public float blinkDuration = 0.15f;

		private SpriteRenderer closedEyes;

		void OnEnable ()
		{
			closedEyes = GetComponent<SpriteRenderer> ();
			closedEyes.enabled = false;
			InvokeRepeating ("Blink", blinkEvery, blinkEvery);
		}

		void OnDisable ()
		{
			CancelInvoke ();
		}

		void Blink ()
		{
			closedEyes.enabled = true;
			Invoke ("OpenEyes", blinkDuration);
		}

		void OpenEyes ()
		{
			closedEyes.enabled = false;
		}
	}
}
