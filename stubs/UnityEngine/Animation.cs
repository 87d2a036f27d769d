// Stand-in for the Unity engine's animation: clips with position and renderer curves and events, Animation, AnimationState, Animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationClip : Object
	{
		public float length;
		internal List<Tuple<string, Vector3, Vector3>> moves = new List<Tuple<string, Vector3, Vector3>>();
		internal List<string> shows = new List<string>();
		internal List<Tuple<float, string>> events = new List<Tuple<float, string>>();

		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		// The localPosition of the object at path ("" = the animated object itself) goes from one value to the other.
		public AnimationClip Move(string path, Vector3 from, Vector3 to) { moves.Add(Tuple.Create(path, from, to)); return this; }
		// The renderer at path is off at the clip's start and on past it.
		public AnimationClip Show(string path) { shows.Add(path); return this; }
		// SendMessage(function) to the animated object when the playing time crosses time.
		public AnimationClip Event(float time, string function) { events.Add(Tuple.Create(time, function)); return this; }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time, speed = 1;
		internal bool playing, fresh;
		internal QueueMode? queued;
		public string name { get { return clip.name; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }

		internal void Begin() { playing = true; fresh = true; }

		// Advances the state by dt on obj: moves its curves, fires the events crossed, stops at either end.
		internal void Tick(GameObject obj, float dt)
		{
			float from = time, to = time + dt * speed;
			bool end = to >= clip.length || to <= 0;
			float t = Mathf.Clamp(to, 0, clip.length);
			time = t;
			foreach (var m in clip.moves)
			{
				Transform tr = Find(obj, m.Item1);
				if (tr != null) tr.localPosition = Vector3.Lerp(m.Item2, m.Item3, t / clip.length);
			}
			foreach (string s in clip.shows)
			{
				Transform tr = Find(obj, s);
				if (tr != null) tr.renderer.enabled = t > 0;
			}
			foreach (var e in clip.events)
				if (speed > 0 ? (fresh ? from <= e.Item1 : from < e.Item1) && e.Item1 <= t : (fresh ? e.Item1 <= from : e.Item1 < from) && t <= e.Item1)
					obj.SendMessage(e.Item2, this);
			fresh = false;
			if (end) { playing = false; time = 0; }
		}

		static Transform Find(GameObject obj, string path)
		{
			Transform t = obj.transform;
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				t = t == null ? null : t.FindChild(part);
			return t;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip c) { states.Add(new AnimationState { clip = c }); if (clip == null) clip = c; }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.queued == null && s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.playing || s.queued != null); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states.Where(o => o != s)) o.playing = false;
			states.RemoveAll(o => o.queued != null);
			if (!s.playing) s.Begin();
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.ToList()) Stop(s); }
		public void Stop(string name) { foreach (AnimationState s in states.Where(o => o.name == name).ToList()) Stop(s); }
		void Stop(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
			if (s.queued != null) states.Remove(s);
		}
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			AnimationState s = new AnimationState { clip = this[name].clip, queued = mode };
			states.Add(s);
			if (mode == QueueMode.PlayNow) s.Begin();
			return s;
		}

		internal void Tick(float dt)
		{
			foreach (AnimationState s in states.ToList())
			{
				if (!s.playing && s.queued == QueueMode.CompleteOthers && !states.Any(o => o.playing && o != s)) s.Begin();
				if (!s.playing) continue;
				s.Tick(gameObject, dt);
				if (!s.playing && s.queued != null) states.Remove(s);
			}
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = states.Where(s => s.queued == null).Select(s => new AnimationState { clip = s.clip, time = s.time, speed = s.speed, playing = s.playing }).ToList();
			return a;
		}
	}

	// A plain controller: a parameter taking a value plays the clip set up for it on this object.
	public class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		Dictionary<string, AnimationClip> transitions = new Dictionary<string, AnimationClip>();
		AnimationState current;

		public void AddTransition(string parameter, object value, AnimationClip clip) { transitions[parameter + "=" + value] = clip; }
		public void SetInteger(string name, int value) { Set(name, value); }
		public int GetInteger(string name) { object v; return values.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && (bool)v; }

		void Set(string name, object value)
		{
			object old;
			bool changed = !values.TryGetValue(name, out old) || !old.Equals(value);
			values[name] = value;
			AnimationClip c;
			if (changed && transitions.TryGetValue(name + "=" + value, out c))
			{
				current = new AnimationState { clip = c };
				current.Begin();
			}
		}

		internal void Tick(float dt)
		{
			if (current != null && current.playing) current.Tick(gameObject, dt);
		}
	}
}
