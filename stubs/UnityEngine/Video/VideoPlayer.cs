// Stand-in for Unity's UnityEngine.Video.VideoPlayer: a video component that plays nothing.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
	}
}
