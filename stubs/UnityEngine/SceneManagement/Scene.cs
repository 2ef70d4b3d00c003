// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene's handle, name and build index.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private int m_Handle;

		internal Scene(int handle)
		{
			m_Handle = handle;
		}

		public int handle { get { return m_Handle; } }
		public string name { get { return SceneManager.NameOf(m_Handle); } }
		public int buildIndex { get { return SceneManager.IndexOf(m_Handle); } }
		public bool isLoaded { get { return m_Handle == SceneManager.s_ActiveHandle || m_Handle == -1; } }

		public bool IsValid()
		{
			return m_Handle != 0;
		}

		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
		public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
		public override int GetHashCode() { return m_Handle; }
	}
}
