// Stand-in for UnityEngine.Rigidbody2D: no dynamics; each frame the frame loop moves its body by velocity × deltaTime.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}
