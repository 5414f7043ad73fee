// Stand-in for UnityEngine.MonoBehaviour: a script. The frame loop calls its lifecycle methods by name, as the engine does.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<EngineLoop.Timer> invokes = new List<EngineLoop.Timer>();

		// Runs the routine up to its first yield now, then on with the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.methodName == methodName)
					c.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new EngineLoop.Timer(methodName, Time.time + time));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.Timer t = new EngineLoop.Timer(methodName, Time.time + time);
			t.repeatRate = repeatRate;
			invokes.Add(t);
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(t => t.methodName == methodName);
		}

		public void CancelInvoke()
		{
			invokes.Clear();
		}

	}
}
