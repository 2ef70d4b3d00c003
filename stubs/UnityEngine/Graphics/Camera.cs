// Stand-in for Unity's UnityEngine.Camera: an orthographic view with real point conversions; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		private Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				Rect pixels = pixelRect;
				return pixels.height > 0f ? pixels.width / pixels.height : 1f;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			// The camera's rotation is ignored and the view is always treated as orthographic, so
			// x, y and z are plain offsets from the camera's position; Unity applies the camera's
			// rotation, and uses a perspective projection unless the camera is orthographic.
			Vector3 offset = position - transform.position;
			float viewHeight = orthographicSize * 2f;
			float viewWidth = viewHeight * aspect;
			return new Vector3(offset.x / viewWidth + 0.5f, offset.y / viewHeight + 0.5f, offset.z);
		}

		private Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float viewHeight = orthographicSize * 2f;
			float viewWidth = viewHeight * aspect;
			Vector3 camPos = transform.position;
			return new Vector3(camPos.x + (position.x - 0.5f) * viewWidth, camPos.y + (position.y - 0.5f) * viewHeight, camPos.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			Rect pixels = pixelRect;
			return new Vector3(pixels.x + viewport.x * pixels.width, pixels.y + viewport.y * pixels.height, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			return ViewportToWorldPoint(new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z));
		}
	}
}
