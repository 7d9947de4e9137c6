/*
 * Plays a clip once when the phone is placed in a character's hand and stops it when the phone is
 * taken away or put on its holder. Start prepares a single AudioController for the clip through
 * SoundManager. wasPlayed blocks a replay and is cleared only when the phone is removed from the
 * PhoneHolder. The clip therefore plays once per trip from the holder.
 */
using UnityEngine;

namespace Zalmera
{
	public class Phone : MonoBehaviour
    {
        public AudioClip audio;
		private PickController pc;
        public ObjectSpawner objspwn;
        private AudioController ac;
        private bool wasPlayed;

		// =====================
	    // Unity events
	    // =====================

				// =====================
			    // Custom methods
			    // =====================
	
		/// <summary>
		/// Use this for initialization	
		/// </summary>
		void Start () 
		{
			pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleOnWasAccepted;
            pc.OnWasRemoved += HandleOnWasRemoved;
            // A missing clip is passed as the name "No audio", so the null clip is never
            // dereferenced.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, audio ? audio.name : "No audio", 1f, false, transform, true);
        }

        private void HandleOnWasAccepted(Container cont)
        {
            if(cont.tagName == TagName.PhoneHolder)
            {
                ac.Stop();
            }
            else if(cont.tagName == TagName.CharHandL)
            {
                // Each hand has its own fixed rotation, 214 degrees for the left and 130 for the
                // right. HandleOnWasRemoved sets the rotation back to zero.
                transform.eulerAngles = new Vector3(0f, 0f, 214f);
                // Moving the phone from the left hand to the right without returning it to the
                // holder plays nothing, because wasPlayed is still true.
                if (!ac.IsPlaying && !wasPlayed)
                {
                    ac.Play();
                    wasPlayed = true;
                }
            }
            else if(cont.tagName == TagName.CharHandR)
            {
                transform.eulerAngles = new Vector3(0f, 0f, 130f);
                if (!ac.IsPlaying && !wasPlayed)
                {
                    ac.Play();
                    wasPlayed = true;
                }
            }
        }
        private void HandleOnWasRemoved(Container cont)
        {
            // Every removal stops the sound 0.1 s later through Invoke by method name, so renaming
            // HouseServiceSound silently disables this.
            Invoke("HouseServiceSound", 0.1f);
            if (cont.tagName == TagName.PhoneHolder)
            {
                wasPlayed = false;
            }
            transform.eulerAngles = new Vector3(0f,0f,0f);
        }
        private void HouseServiceSound()
        {
           ac.Stop();
        }		
    }
}
