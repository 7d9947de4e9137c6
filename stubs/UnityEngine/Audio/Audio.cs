// Stands in for the Unity engine's audio (AudioClip, AudioSource): nothing is heard; a source is playing while its
// clip's length runs, one tick per frame (caught up when used, see Animation.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        readonly List<float> oneShots = new List<float>();
        bool playing;
        bool paused;
        float delay;
        int lastFrame;
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        float t;

        public float time
        {
            get { Sync(isActiveAndEnabled); return t; }
            set { Sync(isActiveAndEnabled); t = value; }
        }

        public bool isPlaying { get { Sync(isActiveAndEnabled); return (playing && !paused) || oneShots.Count > 0; } }

        public new bool enabled
        {
            get { return base.enabled; }
            set { Sync(isActiveAndEnabled); base.enabled = value; }
        }

        internal override void OnEngineAdded()
        {
            FrameParts.Added(this);
        }

        internal override void OnEngineActiveChanged(bool activeInHierarchy)
        {
            Sync(!activeInHierarchy && base.enabled);
        }

        // Added in a scene build or Instantiate, it plays on awake with its clip from the frame it came (added alone, it has
        // no clip yet when it wakes); then the frames since the last use run.
        void Sync(bool running)
        {
            bool inBuild, first = FrameParts.First(this, ref lastFrame, out inBuild);
            if (first)
            {
                oneShots.Clear();
                playing = paused = false;
                t = delay = 0;
            }
            int frames = FrameParts.Take(ref lastFrame);
            if (first && inBuild && playOnAwake && clip != null && running)
            {
                PlayDelayed(0);
            }
            for (int i = 0; i < frames && running; i++)
            {
                Tick(Time.deltaTime);
            }
        }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            Sync(isActiveAndEnabled);
            this.delay = delay;
            t = 0;
            playing = clip != null;
            paused = false;
        }

        public void Stop()
        {
            Sync(isActiveAndEnabled);
            playing = false;
            paused = false;
            t = 0;
        }

        public void Pause()
        {
            Sync(isActiveAndEnabled);
            paused = true;
        }

        /// <summary>
        /// volumeScale is ignored, as is volume; the one-shot only counts down its clip's length at
        /// the source's pitch.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Sync(isActiveAndEnabled);
            if (clip != null)
            {
                oneShots.Add(clip.length);
            }
        }

        void Tick(float dt)
        {
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= dt * pitch;
                if (oneShots[i] <= 0)
                {
                    oneShots.RemoveAt(i);
                }
            }
            if (!playing || paused)
            {
                return;
            }
            if (delay > 0)
            {
                delay -= dt;
                return;
            }
            t += dt * pitch;
            if (clip == null || t >= clip.length)
            {
                if (clip != null && loop && clip.length > 0)
                {
                    t %= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
