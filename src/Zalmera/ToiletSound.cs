/*
 * Plays one of two clips at random intervals while something occupies the sitting area, stopping
 * when it is removed.
 */
using UnityEngine;

namespace Zalmera {
    public class ToiletSound : MonoBehaviour
    {
        public AudioClip audio1;
        public AudioClip audio2;
        public Container sittingArea;
        AudioController ac;
     
        void Start() {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, audio1 ? audio1.name : "No audio", 1f, false, transform, true);
            sittingArea.OnReceivedObject += HandleReceivedObject;
            sittingArea.OnRemovedObject += HandleRemovedObject;
        }

        void HandleReceivedObject(PickController pc)
        {
            // The interval is picked once per arrival with the integer overload, so 5 to 9
            // seconds.
            InvokeRepeating("PlayAudio", 1, Random.Range(5, 10));
        }

        void HandleRemovedObject(PickController pc)
        {
            CancelInvoke("PlayAudio");
            ac.Stop();
        }

        void PlayAudio()
        {
            // The integer Range returns -1 or 0, so each clip is chosen about half the time.
            if(Random.Range(-1, 1) == 0)
            {
                ac.SoundClip = audio1;
            } else {
                ac.SoundClip = audio2;
            }
            if(!ac.IsPlaying)
                ac.Play();
        }
    }
}
