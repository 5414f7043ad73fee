// Stand-in for UnityEngine.Resources: the game's assets are not here, so each load gives a blank placeholder named
// after its path. A GameObject (a prefab) carries the game's script of the same name where one exists.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset))
				return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject prefab = new GameObject(name, false);
				Type script = ScriptType(name) ?? ScriptType(name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'));	// a variant ("Chair2") carries its base's script
				if (script != null)
					prefab.AttachComponent(script);
				asset = prefab;
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type);
				asset.name = path;
			}
			loaded[key] = asset;
			return asset;
		}

		internal static void Reset()
		{
			loaded.Clear();
		}

		static Type ScriptType(string name)
		{
			if (name.Length == 0)
				return null;
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t))
					return t;
			}
			return null;
		}
	}
}
