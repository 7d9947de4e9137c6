/*
 * Cycles the screen renderer through the channels sprites and plays or stops an AudioController
 * obtained from SoundManager in Start.
 */
using UnityEngine;

namespace Zalmera
{
	public class Tv : MonoBehaviour
	{
		public SpriteRenderer screen;
		public Sprite[] channels;
		public AudioClip tvSound;

		private int channel = -1;
		private AudioController ac;

		void Start ()
		{
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, tvSound ? tvSound.name : "No audio", 1f, true, transform, true);
		}

		public void NextChannel ()
		{
			// Starting from -1, the first call shows channels[0]; with three channels later calls
			// give 1, 2, then 0 again.
			channel = (channel + 1) % channels.Length;
			screen.sprite = channels [channel];
			screen.enabled = true;
		}

		public void TurnOffTv (bool screenOn)
		{
			screen.enabled = screenOn;
		}

		public void TurnOnTvSound ()
		{
			ac.Play ();
		}

		public void TurnOffTvSound ()
		{
			ac.Stop ();
		}
	}
}
