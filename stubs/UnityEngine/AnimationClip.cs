// Stand-in for UnityEngine.AnimationClip: no curves, only its length (set by whoever builds the clip, where Unity takes
// it from the curves) and its events, which the Animator fires at their times while the clip plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;

		List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return eventList.ToArray(); }
			set { eventList = new List<AnimationEvent>(value); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			eventList.Add(evt);
		}
	}
}
