// Stand-in for UnityEngine.RuntimeAnimatorController: the states an Animator can play. Here each state is the clip of
// the same name (set by whoever builds the animated object, where Unity reads the controller asset).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
}
