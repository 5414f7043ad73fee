// Stand-in for UnityEngine.RaycastHit2D: what a ray met.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
	}
}
