// Stands in for the Unity engine's legacy animation (Animation, AnimationState, AnimationClip): states by name with
// time, speed and length that run one tick per frame; nothing is posed. A state asked for by a name the object does
// not hold is made from a clip of that name (its length from EngineHost.SetClipLength, else 1 s).
// The frame-driven parts (Animation, Animator, AudioSource) catch up when used: every frame since their last use is one
// tick of Time.deltaTime while they were enabled on an active object. Their first use starts them as they were added
// (an Instantiate copy starts afresh, not with the original's run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    internal static class FrameParts
    {
        static readonly Dictionary<Component, KeyValuePair<int, bool>> added = new Dictionary<Component, KeyValuePair<int, bool>>();
        static readonly bool resetHooked = Hook();

        static bool Hook()
        {
            EngineHost.Resetting += () => added.Clear();
            return true;
        }

        // Kept outside the component, so that an Instantiate copy (which gets the original's fields) has its own.
        internal static void Added(Component part)
        {
            added[part] = new KeyValuePair<int, bool>(Time.frameCount, Engine.s_Suspend > 0);
        }

        // On the first use: true, with the frame the part came and whether it came in a scene build or Instantiate.
        internal static bool First(Component part, ref int last, out bool inBuild)
        {
            KeyValuePair<int, bool> a;
            inBuild = false;
            if (!added.TryGetValue(part, out a))
            {
                return false;
            }
            added.Remove(part);
            last = a.Key;
            inBuild = a.Value;
            return true;
        }

        // The frames since the last call.
        internal static int Take(ref int last)
        {
            int n = Math.Max(0, Time.frameCount - last);
            last = Time.frameCount;
            return n;
        }
    }

    public class AnimationClip : Object
    {
        public bool legacy = true;
        public WrapMode wrapMode;

        // The length the host gave this clip's name (EngineHost.SetClipLength), else one second.
        public float length { get { return EngineHost.ClipLength(name); } }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        internal float fadeLeft = -1;

        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0; }
            set { time = value * length; }
        }

        public static implicit operator bool(AnimationState state)
        {
            return state != null;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<string> queue = new List<string>();
        int lastFrame;
        public AnimationClip clip;
        public bool playAutomatically = true;
        WrapMode mode;

        public WrapMode wrapMode
        {
            get { return mode; }
            set
            {
                mode = value;
                foreach (AnimationState s in states)
                {
                    s.wrapMode = value;
                }
            }
        }

        public new bool enabled
        {
            get { return base.enabled; }
            set { Sync(isActiveAndEnabled); base.enabled = value; }
        }

        public bool isPlaying { get { Sync(isActiveAndEnabled); return states.Any(s => s.enabled); } }

        public AnimationState this[string name] { get { Sync(isActiveAndEnabled); return State(name); } }

        public IEnumerator GetEnumerator()
        {
            Sync(isActiveAndEnabled);
            return states.ToList().GetEnumerator();
        }

        internal override void OnEngineAdded()
        {
            FrameParts.Added(this);
        }

        internal override void OnEngineActiveChanged(bool activeInHierarchy)
        {
            Sync(!activeInHierarchy && base.enabled);
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : mode });
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == name);
            return s != null ? s.clip : null;
        }

        AnimationState State(string name)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == name);
            if (s == null)
            {
                AddClip(clip != null && clip.name == name ? clip : new AnimationClip { name = name }, name);
                s = states[states.Count - 1];
            }
            return s;
        }

        public bool IsPlaying(string name)
        {
            Sync(isActiveAndEnabled);
            return states.Any(s => s.name == name && s.enabled);
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // The other states stop (all states are on one layer); the named one goes on from its time if it is already playing.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            Sync(isActiveAndEnabled);
            AnimationState target = State(animation);
            foreach (AnimationState s in states)
            {
                if (s != target)
                {
                    StopState(s);
                }
            }
            target.enabled = true;
            target.weight = 1;
            target.fadeLeft = -1;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            Sync(isActiveAndEnabled);
            AnimationState target = State(animation);
            foreach (AnimationState s in states)
            {
                if (s != target && s.enabled)
                {
                    s.fadeLeft = fadeLength;
                }
            }
            target.enabled = true;
            target.weight = 1;
            target.fadeLeft = -1;
        }

        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            Sync(isActiveAndEnabled);
            AnimationState state = State(animation);
            if (queue == QueueMode.PlayNow || !isPlaying)
            {
                state.time = 0;
                Play(animation, mode);
            }
            else
            {
                this.queue.Add(animation);
            }
            return state;
        }

        public void Stop()
        {
            Sync(isActiveAndEnabled);
            queue.Clear();
            foreach (AnimationState s in states)
            {
                StopState(s);
            }
        }

        public void Stop(string name)
        {
            Sync(isActiveAndEnabled);
            StopState(State(name));
        }

        public void Rewind()
        {
            Sync(isActiveAndEnabled);
            foreach (AnimationState s in states)
            {
                s.time = 0;
            }
        }

        public void Rewind(string name)
        {
            Sync(isActiveAndEnabled);
            State(name).time = 0;
        }

        public void Sample()
        {
        }

        static void StopState(AnimationState s)
        {
            s.enabled = false;
            s.time = 0;
            s.weight = 0;
            s.fadeLeft = -1;
        }

        // Added in a scene build or Instantiate, the default clip plays automatically from the frame it came (added alone,
        // it has no clip yet when it wakes); then the frames since the last use run.
        void Sync(bool running)
        {
            bool inBuild, first = FrameParts.First(this, ref lastFrame, out inBuild);
            if (first)
            {
                queue.Clear();
                states.ForEach(StopState);
            }
            int frames = FrameParts.Take(ref lastFrame);
            if (first && inBuild && playAutomatically && clip != null && running)
            {
                Play();
            }
            for (int i = 0; i < frames && running; i++)
            {
                Tick(Time.deltaTime);
            }
        }

        // One frame: times run by their speed; a Once state stops at its end, ClampForever holds at the end, Loop and
        // PingPong run on; fading states stop when their fade is over; then a queued state starts when none plays.
        void Tick(float dt)
        {
            foreach (AnimationState s in states.Where(x => x.enabled).ToList())
            {
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : WrapMode.Once;
                bool atEnd = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
                if (w == WrapMode.ClampForever && atEnd)
                {
                    s.time = s.speed >= 0 ? s.length : 0;
                }
                else if (w == WrapMode.Once && atEnd)
                {
                    StopState(s);
                }
                if (s.fadeLeft >= 0)
                {
                    s.fadeLeft -= dt;
                    if (s.fadeLeft <= 0)
                    {
                        StopState(s);
                    }
                }
            }
            if (queue.Count > 0 && !states.Any(s => s.enabled))
            {
                string next = queue[0];
                queue.RemoveAt(0);
                State(next).time = 0;
                Play(next);
            }
        }
    }
}
