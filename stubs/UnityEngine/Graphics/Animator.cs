// Stand-in for Unity's UnityEngine.Animator: keeps the state played and the parameters set; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorCullingMode
	{
		AlwaysAnimate,
		CullUpdateTransforms,
		CullCompletely
	}

	public struct AnimatorStateInfo
	{
		public string stateName;

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;

		public bool applyRootMotion;

		public AnimatorCullingMode cullingMode;

		private string currentState;

		private Dictionary<string, int> integers = new Dictionary<string, int>();

		public void Play(string stateName)
		{
			currentState = stateName;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentState = stateName;
		}

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = default(AnimatorStateInfo);
			info.stateName = currentState;
			return info;
		}
	}
}
