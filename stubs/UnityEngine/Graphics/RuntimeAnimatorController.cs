// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: the asset an Animator plays, here the clips that its states are named after.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
}
