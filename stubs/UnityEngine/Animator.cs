// Stand-in for UnityEngine.Animator: nothing is drawn. A state played whose clip the controller holds (the clip of the
// state's name) runs on in the frame loop at speed, on scaled time, and fires the clip's events as it passes their times
// (the named method of the object's scripts, as Unity's AnimationEvent does); it stops at the clip's end. It remembers
// the state last played (and when), for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		static List<Animator> running = new List<Animator>();
		AnimationClip clip;
		float clipTime;
		int plays;

		// The state last played (not Unity API: for the host to read).
		public string playedState { get; private set; }

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playedState = stateName;
			plays++;
			AnimationClip played = null;
			if (runtimeAnimatorController != null)
			{
				foreach (AnimationClip c in runtimeAnimatorController.animationClips)
				{
					if (c != null && c.name == stateName)
						played = c;
				}
			}
			// No time given: a state already running goes on where it is.
			if (played != clip || !float.IsNegativeInfinity(normalizedTime))
				clipTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * (played != null ? played.length : 0f);
			clip = played;
			if (clip != null && !running.Contains(this))
				running.Add(this);
		}

		// The animation part of a frame (after Update and its coroutines, before LateUpdate): each running clip moves on
		// and fires the events from where it was up to where it is now (all the rest at its end), until one plays
		// another state.
		internal static void Step()
		{
			running.RemoveAll(a => a.destroyed || a.clip == null || a.gameObject == null || a.gameObject.destroyed);
			foreach (Animator a in running.ToArray())
			{
				if (a.enabled && a.gameObject.activeInHierarchy)
					a.Advance();
			}
		}

		void Advance()
		{
			AnimationClip c = clip;
			int play = plays;
			float from = clipTime;
			float to = from + Time.deltaTime * speed;
			clipTime = to;
			List<AnimationEvent> due = new List<AnimationEvent>();
			foreach (AnimationEvent e in c.events)
			{
				if (e.time >= from && (e.time < to || to >= c.length))
					due.Add(e);
			}
			foreach (AnimationEvent e in System.Linq.Enumerable.OrderBy(due, x => x.time))
			{
				Fire(e.functionName);
				if (plays != play || destroyed)
					return;
			}
			if (to >= c.length)
			{
				clip = null;
				running.Remove(this);
			}
		}

		void Fire(string functionName)
		{
			bool received = false;
			foreach (Component comp in gameObject.components.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.awoken && EngineLoop.FindMethod(mb.GetType(), functionName) != null)
				{
					received = true;
					EngineLoop.Call(mb, functionName);
				}
			}
			if (!received)
				Debug.LogError("AnimationEvent '" + functionName + "' on animation '" + playedState + "' has no receiver!");
		}
	}
}
