// Stand-in for Unity's UnityEngine.Display: one monitor, of the screen's size.
namespace UnityEngine
{
	public class Display
	{
		public static Display[] displays = new Display[] { new Display() };

		public int systemWidth
		{
			get { return Screen.width; }
		}

		public int systemHeight
		{
			get { return Screen.height; }
		}
	}
}
