// Stand-in for Unity's UnityEngine.Coroutine and its scheduler: runs IEnumerators, resuming them by what they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal long m_WaitFixed;
		internal float m_ResumeTime;
		internal bool m_Done;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		internal enum Phase
		{
			Fixed,
			Update,
			EndOfFrame
		}

		private static List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = mb;
			c.m_Routine = routine;
			c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			Step(c);
			return c;
		}

		private static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Wait = null;
		}

		private static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Owner.m_Destroyed)
				{
					Finish(c);
					return;
				}
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, c.m_Owner);
					Finish(c);
					return;
				}
				if (c.m_Done)
					return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				c.m_Wait = y;
				c.m_WaitFrame = Time.frameCount;
				c.m_WaitFixed = Time.s_FixedSteps;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null)
					c.m_ResumeTime = Time.time + ws.m_Seconds;
				return;
			}
		}

		private static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_Wait;
			if (w is WaitForFixedUpdate)
				return phase == Phase.Fixed && Time.s_FixedSteps > c.m_WaitFixed;
			if (w is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame;
			if (phase != Phase.Update)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= c.m_ResumeTime && Time.frameCount > c.m_WaitFrame;
			Coroutine other = w as Coroutine;
			if (other != null)
				return other.m_Done;
			AsyncOperation op = w as AsyncOperation;
			if (op != null)
				return op.isDone;
			return Time.frameCount > c.m_WaitFrame;
		}

		internal static void Resume(Phase phase)
		{
			if (s_Running.Count == 0)
				return;
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done || !Ready(c, phase))
					continue;
				c.m_Wait = null;
				Step(c);
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		internal static void Stop(MonoBehaviour mb, IEnumerator routine)
		{
			foreach (Coroutine c in s_Running)
				if ((object)c.m_Owner == (object)mb && c.m_Routine == routine)
					Finish(c);
		}

		internal static void Stop(MonoBehaviour mb, Coroutine routine)
		{
			if (routine != null && (object)routine.m_Owner == (object)mb)
				Finish(routine);
		}

		internal static void Stop(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine c in s_Running)
				if ((object)c.m_Owner == (object)mb && c.m_MethodName == methodName)
					Finish(c);
		}

		internal static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine c in s_Running)
				if ((object)c.m_Owner == (object)mb)
					Finish(c);
		}
	}
}
