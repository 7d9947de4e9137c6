/*
 * Sends a tap to one Suitcase action chosen by butt_type in the inspector: EXIT closes, OPEN
 * opens, LEFT steps back through the clothes and RIGHT steps forward. Each action first plays its
 * clip through SoundManager by name, using "No audio" when the clip is unset. The switch sound
 * plays on every tap, even when Change ignores it during its 0.3 s lock or because the list is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Zalmera
{
    public class SuitcaseButton : MonoBehaviour
    {
        public AudioClip audioOpen;
        public AudioClip audioClose;
        public AudioClip audioSwitch;
        private PickController pc;
        public BUTT_TYPE butt_type;
        public Suitcase suitcase;

        /// <summary>
        /// Any value outside these four matches no branch in HandleClick, so nothing happens.
        /// </summary>
        public enum BUTT_TYPE
        {
            LEFT, RIGHT, EXIT, OPEN
        }

        #region Unity methods

        #endregion
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleClick;
        }

        private void HandleClick()
        {
            if (butt_type == BUTT_TYPE.EXIT)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, audioClose ? audioClose.name : "No audio");
                suitcase.CloseSuitcase();
            }
            else if (butt_type == BUTT_TYPE.OPEN)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, audioOpen ? audioOpen.name : "No audio");
                suitcase.OpenSuitcase();
            }
            else if (butt_type == BUTT_TYPE.LEFT)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, audioSwitch ? audioSwitch.name : "No audio");
                // true makes Change step back, from index 0 wrapping to the last garment. false,
                // below, steps forward.
                suitcase.Change(true);
            }
            else if (butt_type == BUTT_TYPE.RIGHT)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, audioSwitch ? audioSwitch.name : "No audio");
                suitcase.Change(false);
            }
        }

        #region Editor methods

        #endregion
    }
}
