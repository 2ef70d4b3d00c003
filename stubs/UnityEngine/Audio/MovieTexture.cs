// Stand-in for Unity's UnityEngine.MovieTexture: a movie texture that shows nothing.
namespace UnityEngine
{
	public class MovieTexture : Texture
	{
		/// <summary>
		/// Does nothing; Unity's starts the movie.
		/// </summary>
		public void Play()
		{
		}

		public void Pause()
		{
		}
	}
}
