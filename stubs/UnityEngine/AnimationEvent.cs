// Stand-in for UnityEngine.AnimationEvent: a call an animation clip makes at a time of its own (seconds from its start):
// the method of that name on the scripts of the animated object.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}
}
