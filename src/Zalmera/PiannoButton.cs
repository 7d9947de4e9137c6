/*
 * While the object's PickController reports the mouse held down, this turns on particle emission
 * and plays a looping piano effect. Releasing the mouse turns both off.
 */
using UnityEngine;
namespace Zalmera
{
    public class PiannoButton : MonoBehaviour
    {
        PickController pc;
        public ParticleSystem ps;
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleClick;
            pc.OnMouseUp += HandleUnClick;
            // A PickController must sit on the same GameObject, or the subscriptions above fail.
            // The looping controller is made once here and reused by every press.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "piano_squirt_loop", 1, true, null, false);
        }

        void HandleClick()
        {
            ps.enableEmission = true;
            ac.Play();
        }
        void HandleUnClick()
        {
            ps.enableEmission = false;
            ac.Stop();
        }

       
    }
}
