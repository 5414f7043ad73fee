// Stand-in for UnityEngine.Renderer: what draws an object. Nothing is drawn; it holds its flags and material, and its
// bounds are those of the square it would draw (a unit square, as Unity's quad, unless localBounds is set).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public Bounds localBounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = localBounds.size;
				// Ignores rotation, unlike Unity's world-space bounds.
				return new Bounds(transform.TransformPoint(localBounds.center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
			}
		}
	}
}
