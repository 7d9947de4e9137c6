/*
 * Brews coffee into an unfilled cup dropped into the cup container: the cup is locked at once,
 * emission and sound start 2 seconds later, stop after 2 more and fill the cup, and 3 seconds
 * after that it can be picked up again.
 */
using UnityEngine;

namespace Zalmera {
    public class CoffeMachine : MonoBehaviour
    {
        public Container cup;

        public ParticleSystem ps;

        public AudioClip makeCoffeAudio;
        AudioController ac;
        void Start()
        {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, makeCoffeAudio.name, 1f, false, transform, true);
            cup.OnReceivedObject += HandleReceivedObject;
        }

        void HandleReceivedObject(PickController pc)
        {
            if (!cup.transform.GetChild(0).GetComponent<CoffeCup>().isFilled)
            {
                cup.GetComponentInChildren<CoffeCup>().HandlePickup(true);
                Invoke("StartPS", 2f);
            }
        }

        void StartPS()
        {
            // Dropping a pending stop keeps an earlier schedule from cutting the 2-second pour
            // short.
            CancelInvoke("StopPS");
            ps.enableEmission = true;
            ac.Play();

            Invoke("StopPS", 2f);
        }

        void StopPS()
        {
            CancelInvoke("StartPS");
            ps.enableEmission = false;
            cup.transform.GetChild(0).GetComponent<CoffeCup>().AddCoffe();

            Invoke("EnablePickForCup", 3f);
        }

        void EnablePickForCup()
        {
            cup.GetComponentInChildren<CoffeCup>().HandlePickup(false);
            cup.GetComponentInChildren<SpriteRenderer>().sortingLayerName = "S_DRAG";
        }
    }
}
