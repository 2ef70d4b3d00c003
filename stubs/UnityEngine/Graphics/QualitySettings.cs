// Stand-in for Unity's UnityEngine.QualitySettings: keeps the vertical sync count set.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
