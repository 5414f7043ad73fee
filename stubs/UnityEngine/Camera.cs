// Stand-in for UnityEngine.Camera: an orthographic camera looking down the z axis. Nothing is drawn; it converts
// between world points and screen pixels (Screen.width × Screen.height) from its position and orthographicSize.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		// The camera the engine sees the mouse through: the first enabled one tagged "MainCamera".
		internal static Camera Main()
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				Camera c = go.GetComponent<Camera>();
				if (c != null && c.isActiveAndEnabled && go.CompareTag("MainCamera"))
					return c;
			}
			return null;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((position.x - c.x) / u + Screen.width * 0.5f, (position.y - c.y) / u + Screen.height * 0.5f, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3(c.x + (position.x - Screen.width * 0.5f) * u, c.y + (position.y - Screen.height * 0.5f) * u, c.z + position.z);
		}
	}
}
