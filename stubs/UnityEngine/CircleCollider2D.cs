// Stand-in for UnityEngine.CircleCollider2D: a circle of the given radius around offset, scaled by the larger of its
// transform's x and y scales, as Unity does.
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * System.Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
	}
}
