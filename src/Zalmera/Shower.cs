/*
 * Toggles the shower on each tap: the looping water sound, a Wet animation and the particle system
 * start or stop together. While the shower is on, bubbles on the watched character slot are washed
 * off. This happens both when the shower is turned on with a character present and when a
 * character is placed while it runs. The bubbles are found by a fixed path: the slot's first
 * child, its first child and its first child, whose first child is the bubbles object. The bubbles
 * object's first two children carry the particle systems. Their emission stops, and the object is
 * destroyed after a delay.
 */
using UnityEngine;

namespace Zalmera
{
	public class Shower : MonoBehaviour
    {
		private PickController pc;
		public bool isOn;
		public ParticleSystem ps;
        public Container charCont;
        private GameObject bb;
        private AudioController ac;

		// =====================
	    // Unity events
	    // =====================

	    /// <summary>
	    /// Use this for initialization	
	    /// </summary>
	    void Start () 
		{
			pc = GetComponent<PickController>();
            // The looping AudioController is created once here, and the toggle only plays and
            // stops it.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "shower water running - loop", 1f, true, transform, true);
            pc.OnMouseDown += HandleMouseDown;
            charCont.OnReceivedObject += HandleReceivedObject;
            charCont.OnRemovedObject += HandleRemovedObject;
		}

        private void HandleReceivedObject(PickController pc)
        {
            // This depth check makes sure the path down to the bubbles object exists before
            // indexing into it.
            if (isOn && charCont.transform.childCount > 0
            && charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.childCount > 0)
            {

                // Stopping emission ends new particles, and the existing bubbles stay visible
                // until RemoveBubbles destroys the object.
                if (charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>() != null)
                {
                    charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().enableEmission = false;
                    charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<ParticleSystem>().enableEmission = false;
                }

                // bb keeps only the latest bubbles object, and each pending RemoveBubbles acts on
                // whatever bb refers to when it fires.
                bb = charCont.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
                // Placing a character under the running shower waits 5 s. Turning the shower on
                // waits 3 s.
                Invoke("RemoveBubbles", 5f);
            }
        }

        private void HandleRemovedObject(PickController pc)
        {
        }

        public void HandleMouseDown()
        {
            // The toggle is public because StartShowerFromButton calls it too.
            isOn = !isOn;
            if (isOn)
            {
                ac.Play();
                GetComponent<Animator>().Play("Wet");
                ps.Play();

                if (charCont.transform.childCount > 0
                && charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.childCount > 0)
                {

                    if (charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>() != null)
                    {
                        charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().enableEmission = false;
                        charCont.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<ParticleSystem>().enableEmission = false;
                    }

                    bb = charCont.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
                    Invoke("RemoveBubbles", 3f);
                }
            }
            else
            {
                // Turning off does not cancel a pending RemoveBubbles, so the bubbles still
                // disappear.
                ac.Stop();
                ps.Stop();
            }             
        }

        private void RemoveBubbles()
        {
            // A destroyed bb compares equal to null, so a second pending call does nothing.
            if(bb != null && bb.GetComponentInChildren<ParticleSystem>() != null)
                Destroy(bb);
        }       
    }
}
