// Stand-in for Unity's UnityEngine.AsyncOperation: a scene load that is done at the start of the next frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		private bool m_Done;

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }

		internal void Finish()
		{
			m_Done = true;
		}
	}
}
