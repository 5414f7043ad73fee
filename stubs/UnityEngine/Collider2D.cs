// Stand-in for UnityEngine.Collider2D: a 2D shape on an object, for Physics2D's queries and the frame loop's trigger
// contacts. Its world shape follows its transform (position, rotation about z, scale).
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		// Live in the physics: enabled, on an active object, not destroyed.
		internal bool InWorld
		{
			get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; }
		}

		internal Vector2 WorldCenter
		{
			get { return transform.TransformPoint(offset); }
		}
	}
}
