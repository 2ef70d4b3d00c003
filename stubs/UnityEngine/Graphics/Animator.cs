// Stand-in for Unity's UnityEngine.Animator: keeps the state played and the parameters set; moves nothing, but a state played that its controller has a clip of runs
// the clip's time (by speed, in scaled or, as its update mode says, unscaled time, while enabled) and fires the clip's events, after Update, until its end.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorCullingMode
	{
		AlwaysAnimate,
		CullUpdateTransforms,
		CullCompletely
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		AnimatePhysics,
		UnscaledTime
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

		public AnimatorUpdateMode updateMode;

		private string currentState;

		private Dictionary<string, int> integers = new Dictionary<string, int>();

		public RuntimeAnimatorController runtimeAnimatorController;

		private AnimationClip playingClip;

		private float clipTime;

		private bool clipStarted;

		private static List<Animator> s_Playing = new List<Animator>();

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentState = stateName;
			playingClip = null;
			if (runtimeAnimatorController == null)
				return;
			foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
			{
				if (clip.name == stateName)
				{
					playingClip = clip;
					clipTime = normalizedTime * clip.length;
					clipStarted = false;
					if (!s_Playing.Contains(this))
						s_Playing.Add(this);
					return;
				}
			}
		}

		// Runs the clips playing by deltaTime: each event whose time is passed is sent to the animator's object.
		internal static void Advance(float deltaTime)
		{
			foreach (Animator animator in s_Playing.ToArray())
			{
				AnimationClip clip = animator.playingClip;
				if (animator.m_Destroyed || clip == null)
				{
					s_Playing.Remove(animator);
					continue;
				}
				if (!animator.isActiveAndEnabled)
					continue;
				float from = animator.clipTime;
				bool first = !animator.clipStarted;
				animator.clipStarted = true;
				animator.clipTime += (animator.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : deltaTime) * animator.speed;
				foreach (AnimationEvent e in clip.events)
				{
					if ((e.time > from || (first && e.time == from)) && e.time <= animator.clipTime)
					{
						animator.gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
						if (animator.playingClip != clip || animator.m_Destroyed)
							break;
					}
				}
				if (animator.playingClip == clip && animator.clipTime >= clip.length)
				{
					animator.playingClip = null;
					s_Playing.Remove(animator);
				}
			}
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
