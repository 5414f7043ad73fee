// Stand-in for UnityEngine.Object: the base of everything the engine owns. A destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// Removes the object at the end of the frame, or after t seconds.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
				EngineLoop.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				EngineLoop.DestroyNow(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		// An asset (a material...) is copied field by field. An object gives a copy of its tree: its components' public
		// fields (all fields of the engine's own) are copied, references inside the tree point at the copies, and the
		// copy wakes as a new scene object.
		static Object Clone(Object original, Vector3? position = null, Quaternion? rotation = null)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				Object asset = (Object)original.MemberwiseClone();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			EngineLoop.AddToScene(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.activeSelf = source.activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			RectTransform rect = source.transform as RectTransform;
			if (rect != null)
			{
				RectTransform rectCopy = copy.UseRectTransform();
				rectCopy.sizeDelta = rect.sizeDelta;
				rectCopy.pivot = rect.pivot;
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = copy.AttachComponent(c.GetType());
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && t.Assembly != typeof(Object).Assembly)
						continue;
					object v = f.GetValue(from);
					if (v is Events.UnityEvent)
						v = Activator.CreateInstance(v.GetType());	// listeners added in code stay with the original
					else if (v is Array || v is IList && v.GetType().IsGenericType)
						v = CopyList((IList)v, map);	// serialized lists and arrays: each copy has its own
					else if (v is IDictionary || v is Delegate || v != null && !v.GetType().IsSerializable && !(v is Object) && !(v is ValueType && v.GetType().Assembly == typeof(Object).Assembly))
						continue;	// not serialized (engine objects and the engine's values, as LayerMask, are): the copy keeps its own
					f.SetValue(to, Remap(v, map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			return o != null && map.ContainsKey(o) ? map[o] : v;
		}

		static IList CopyList(IList list, Dictionary<Object, Object> map)
		{
			IList copy = list is Array ? Array.CreateInstance(list.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(list.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (list is Array)
					copy[i] = Remap(list[i], map);
				else
					copy.Add(Remap(list[i], map));
			}
			return copy;
		}
	}
}
