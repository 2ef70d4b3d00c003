// Stand-in for Unity's UnityEngine.Resources: no asset bundles here, so loads find nothing and unloading has nothing to free.
namespace UnityEngine
{
	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}
