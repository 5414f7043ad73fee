// Stand-in for UnityEngine.Component: a part attached to a GameObject.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
			internal set { go = value; }
		}

		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public bool CompareTag(string t)
		{
			return go.tag == t;
		}

		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	}
}
