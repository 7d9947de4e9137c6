// Stands in for the Unity engine's Animator: no state machine is run; it holds the parameters the scripts set and
// the state last played, whose time runs one tick per frame (lengths by name from EngineHost.SetClipLength).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        // The host fills the clips the controller's states play.
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return name == this.name || name == "Base Layer." + this.name;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        float stateTime;
        int lastFrame;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;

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

        void Sync(bool running)
        {
            bool inBuild;
            if (FrameParts.First(this, ref lastFrame, out inBuild))
            {
                state = null;
                stateTime = 0;
            }
            int frames = FrameParts.Take(ref lastFrame);
            for (int i = 0; i < frames && running; i++)
            {
                stateTime += Time.deltaTime * speed;
            }
        }

        // Before any Play the state is the controller's first clip, as a default state.
        string Current
        {
            get
            {
                if (state == null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0)
                {
                    state = runtimeAnimatorController.animationClips[0].name;
                }
                return state ?? "";
            }
        }

        /// <summary>
        /// The layer argument is ignored and the state changes at once, so
        /// GetCurrentAnimatorStateInfo sees it in the same frame; Unity applies Play at the
        /// animator's next update.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Sync(isActiveAndEnabled);
            if (stateName != Current || !float.IsNegativeInfinity(normalizedTime))
            {
                stateTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * EngineHost.ClipLength(stateName);
            }
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync(isActiveAndEnabled);
            string name = Current;
            float length = EngineHost.ClipLength(name);
            return new AnimatorStateInfo { name = name, length = length, normalizedTime = length > 0 ? stateTime / length : 0 };
        }

        // No transitions are run, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { name = "" };
        }

        /// <summary>
        /// An unknown name or a value of another type gives default(T) silently; Unity logs a
        /// warning for a parameter its controller lacks.
        /// </summary>
        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        /// <summary>
        /// The trigger stays true until it is set otherwise, since no transition consumes it as in
        /// Unity.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }
}
