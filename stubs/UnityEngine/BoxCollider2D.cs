// Stand-in for UnityEngine.BoxCollider2D: a box of the given size around offset, turned and scaled with its transform.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal Vector2 WorldHalfSize
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(Mathf.Abs(size.x * s.x) * 0.5f, Mathf.Abs(size.y * s.y) * 0.5f);
			}
		}
	}
}
