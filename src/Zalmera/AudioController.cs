/*
 * Wraps an AudioSource that it adds to its own object in Awake, so none of its properties may be
 * used before Awake runs. The clip, volume, loop and mute settings pass straight through to that
 * source. Play starts the clip after Delay seconds.
 */
using UnityEngine;

namespace Zalmera
{
    public class AudioController : MonoBehaviour
    {
        public bool Reuse;
        public float Delay;
        AudioSource source;

        public AudioClip SoundClip { get { return source.clip; } set { source.clip = value; } }
        public float Volume { get { return source.volume; } set { source.volume = value; } }
        public bool Loop { get { return source.loop; } set { source.loop = value; } }
        public bool Mute { get { return source.mute; } set { source.mute = value; } }
        /// <summary>
        /// Reads as 3D only when the spatial blend is exactly 1; any partial blend reads as false.
        /// </summary>
        public bool MakeIt3D { get { return source.spatialBlend == 1f; } set { source.spatialBlend = value ? 1f : 0f; } }
        public bool IsPlaying { get { return source.isPlaying; } }

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
        }

        public void Play()
        {
            source.PlayDelayed(Delay);
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
