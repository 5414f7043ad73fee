// Stand-in for UnityEngine.GameObject: a named object in the scene with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps an object's components in one list with its Transform first, swapping a RectTransform
	/// into that same slot when one is needed. Lookups skip destroyed components, and AddComponent
	/// first adds any RequireComponent types the object lacks. activeInHierarchy holds only for an
	/// object placed in the scene that is active itself and under active ancestors, and SetActive
	/// reports a change of it to the frame loop.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		Transform tr;

		public bool activeSelf { get; internal set; }
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			activeSelf = true;
			tr = (Transform)AttachComponent(typeof(Transform));
			if (inScene)
				EngineLoop.AddToScene(this);
		}

		public Transform transform { get { return tr; } }

		// The object's Transform becomes a RectTransform in the same place of the hierarchy (the old one is gone).
		internal RectTransform UseRectTransform()
		{
			RectTransform rt = tr as RectTransform;
			if (rt != null)
				return rt;
			rt = new RectTransform();
			rt.gameObject = this;
			tr.MoveTo(rt);
			components[components.IndexOf(tr)] = rt;
			tr.destroyed = true;
			tr = rt;
			return rt;
		}
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return inScene && activeSelf && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				EngineLoop.ActiveChanged(this);
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		internal Component AttachComponent(Type type)
		{
			if (type == typeof(RectTransform))
				return UseRectTransform();
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Physics2D.Attached(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			}
			if (type == typeof(RectTransform) && tr is RectTransform)
				return tr;
			Component c = AttachComponent(type);
			if (inScene)
				EngineLoop.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			}
			return null;
		}

		// A component by the name of its type.
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			}
			return null;
		}

		// The component on this object or the nearest ancestor that has one (active objects only, as in Unity).
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy && inScene)
					continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelf)
				return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform)
				Collect(child.gameObject, found, includeInactive);
		}

		// The first active scene object with this name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				// A name containing slashes is compared whole here, whereas Unity reads it as a
				// path down the hierarchy.
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}
}
