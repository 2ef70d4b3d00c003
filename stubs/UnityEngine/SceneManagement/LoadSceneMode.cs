// Stand-in for Unity's UnityEngine.SceneManagement.LoadSceneMode: only Single loads are made here.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}
}
