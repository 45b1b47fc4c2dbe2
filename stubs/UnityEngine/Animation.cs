// Stand-in for Unity's legacy Animation (named clips with lengths) and for the Animator (one state
// with a clip length and named events at normalized times, sent as messages to its object).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer, StopAll }

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		// "name:length; name:length", the first clip being the default one.
		public string clips = "";
		[NonSerialized] internal List<AnimationState> states;

		internal static List<KeyValuePair<string, float>> Timeline(string text)
		{
			List<KeyValuePair<string, float>> list = new List<KeyValuePair<string, float>>();
			foreach (string item in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int colon = item.LastIndexOf(':');
				list.Add(new KeyValuePair<string, float>(item.Substring(0, colon).Trim(), float.Parse(item.Substring(colon + 1), CultureInfo.InvariantCulture)));
			}
			return list;
		}

		List<AnimationState> States()
		{
			if (states == null)
			{
				states = new List<AnimationState>();
				foreach (KeyValuePair<string, float> clip in Timeline(clips)) states.Add(new AnimationState { name = clip.Key, length = clip.Value });
			}
			return states;
		}

		public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }
		public bool isPlaying { get { return States().Exists(s => s.playing); } }
		public bool Play() { return States().Count > 0 && Play(States()[0].name, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			// Every clip stops whatever the mode, while in Unity StopSameLayer leaves clips on
			// other layers playing.
			foreach (AnimationState s in States()) s.playing = false;
			state.time = 0;
			state.playing = true;
			return true;
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in States())
			{
				if (!s.playing) continue;
				s.time += deltaTime * s.speed;
				if (s.time >= s.length) { s.playing = false; s.time = 0; }
			}
		}
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public float length = 1;
		public string events = "";
		public float speed = 1;
		internal float normalizedTime;
		bool jumped;
		[NonSerialized] List<KeyValuePair<string, float>> timeline;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			// The state name and layer are ignored and only the time jumps, while Unity's Animator
			// switches to the named state.
			this.normalizedTime = normalizedTime;
			jumped = true;
		}

		internal void Advance(float deltaTime)
		{
			float from = normalizedTime;
			// Time stops at 1, whereas Unity's normalized time passes 1 on a looping state.
			normalizedTime = Math.Min(1, from + deltaTime * speed / length);
			float to = normalizedTime;
			jumped = false;
			foreach (KeyValuePair<string, float> e in timeline ?? (timeline = Animation.Timeline(events)))
			{
				if (e.Value <= from || e.Value > to || !this || !enabled) continue;
				gameObject.SendMessage(e.Key);
				if (jumped) break;
			}
		}
	}
}
