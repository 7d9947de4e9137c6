/*
 * Toggles the candle's flame, the sprite on child 1, between white and clear on each click,
 * playing the matching clip through SoundManager by its asset name.
 */
using UnityEngine;

namespace Zalmera
{
    public class Candle : MonoBehaviour
    {
        PickController pc;
        bool clicked;

        public AudioClip apr;
        public AudioClip stn;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
        }

        public void HandleMouseDown()
        {
            // clicked starts false, so the first click lights the candle; an unassigned clip just
            // skips its sound.
            clicked = !clicked;
            if (clicked)
            {
                transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.white;

                if (apr != null)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, apr.name);
                }
            }
            else
            {
                transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.clear;
                if (stn != null)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, stn.name);
                }
            }
        }


    }
}
