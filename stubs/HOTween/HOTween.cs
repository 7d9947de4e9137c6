// Stands in for the HOTween tweening library (Holoville.HOTween): HOTween.To with TweenParms/EaseType and
// Sequence/SequenceParms. Tweens run on the engine stand-in's frames through a hidden runner object.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponent
	{
		// Moves on by dt; gives the time left over once complete, or -1 while still running.
		internal abstract float Advance(float dt);
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// Only five ease types exist in this stub; HOTween has many more.
	/// </summary>
	public enum EaseType { Linear, EaseInCubic, EaseInOutSine, EaseOutBack, EaseOutQuint }

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType easeType;

		public TweenParms Prop(string p_propName, object p_endVal) { props.Add(new KeyValuePair<string, object>(p_propName, p_endVal)); return this; }
		public TweenParms Ease(EaseType p_easeType) { easeType = p_easeType; return this; }
	}

	/// <summary>
	/// Holds no settings in this stub and Sequence ignores it; in HOTween it carries options such
	/// as loops and callbacks.
	/// </summary>
	public class SequenceParms { }

	public class Tweener : ABSTweenComponent
	{
		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		object[] starts;
		float elapsed;

		internal Tweener(object p_target, float p_duration, TweenParms p_parms) { target = p_target; duration = p_duration; parms = p_parms; }

		internal override float Advance(float dt)
		{
			if (target is Object o && o == null) return 0f;
			if (starts == null)
			{
				starts = new object[parms.props.Count];
				for (int i = 0; i < starts.Length; i++) starts[i] = Get(parms.props[i].Key);
			}
			elapsed += dt;
			bool done = elapsed >= duration;
			float t = done ? 1f : Ease(parms.easeType, elapsed / duration);
			for (int i = 0; i < starts.Length; i++)
				Set(parms.props[i].Key, done ? parms.props[i].Value : Lerp(starts[i], parms.props[i].Value, t));
			return done ? elapsed - duration : -1f;
		}

		object Get(string name)
		{
			var p = target.GetType().GetProperty(name);
			return p != null ? p.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}

		void Set(string name, object value)
		{
			var p = target.GetType().GetProperty(name);
			if (p != null) p.SetValue(target, value); else target.GetType().GetField(name).SetValue(target, value);
		}

		static object Lerp(object a, object b, float t)
		{
			if (a is Quaternion qa)
			{
				Vector3 ea = qa.eulerAngles, eb = ((Quaternion)b).eulerAngles;
				return Quaternion.Euler(ea + (eb - ea) * t);
			}
			// Only Quaternion and Vector3 values interpolate here; any other value type fails this
			// cast, whereas HOTween also tweens floats, colours and more.
			Vector3 va = (Vector3)a;
			return va + ((Vector3)b - va) * t;
		}

		static float Ease(EaseType e, float t)
		{
			switch (e)
			{
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				case EaseType.EaseOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
				case EaseType.EaseOutQuint: t -= 1f; return t * t * t * t * t + 1f;
				default: return t;
			}
		}
	}

	public class Sequence : ABSTweenComponent
	{
		readonly List<ABSTweenComponent> items = new List<ABSTweenComponent>();
		int current;

		public Sequence(SequenceParms p_parms) { }

		public void Append(ABSTweenComponent p_twMember)
		{
			HOTween.running.Remove(p_twMember);
			items.Add(p_twMember);
		}

		public void Play() { HOTween.Run(this); }

		internal override float Advance(float dt)
		{
			for (; current < items.Count; current++)
				if ((dt = items[current].Advance(dt)) < 0f) return -1f;
			return dt;
		}
	}

	public static class HOTween
	{
		internal static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();
		static GameObject runner;

		static HOTween() { EngineHost.Resetting += () => running.Clear(); }

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			var tweener = new Tweener(p_target, p_duration, p_parms);
			Run(tweener);
			return tweener;
		}

		internal static void Run(ABSTweenComponent tween)
		{
			if (runner == null)
			{
				runner = new GameObject("HOTween");
				runner.AddComponent<Runner>();
				Object.DontDestroyOnLoad(runner);
			}
			if (!running.Contains(tween)) running.Add(tween);
		}

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (var tween in running.ToArray())
					if (tween.Advance(Time.deltaTime) >= 0f) running.Remove(tween);
			}
		}
	}
}
