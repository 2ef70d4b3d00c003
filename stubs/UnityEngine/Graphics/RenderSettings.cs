// Stand-in for Unity's UnityEngine.RenderSettings: keeps the ambient light values set.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;

		public static Color ambientSkyColor = Color.white;

		public static float ambientIntensity = 1f;
	}
}
