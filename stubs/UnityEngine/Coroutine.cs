// Stand-in for UnityEngine.Coroutine and the engine's yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// In Unity WaitForSecondsRealtime derives from CustomYieldInstruction; here it is a plain
	/// YieldInstruction that Ready checks against realtimeSinceStartup.
	/// </summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	// A running routine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		object waitingFor;
		float resumeTime;
		int stepFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
			methodName = RoutineName(routine);
		}

		// Compiler-made iterators are named "<Method>d__N".
		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int end = n.IndexOf('>');
			return n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n;
		}

		internal void Stop()
		{
			done = true;
			stack.Clear();
			owner.coroutines.Remove(this);
		}

		internal bool WaitsForEndOfFrame { get { return waitingFor is WaitForEndOfFrame; } }

		// Whether what the routine yielded lets it go on now.
		internal bool Ready()
		{
			if (done || stepFrame == Time.frameCount && !WaitsForEndOfFrame)
				return false;
			if (waitingFor is WaitForSeconds)
				return Time.time >= resumeTime;
			if (waitingFor is WaitForSecondsRealtime)
				return Time.realtimeSinceStartup >= resumeTime;
			if (waitingFor is Coroutine)
				return ((Coroutine)waitingFor).done;
			if (waitingFor is CustomYieldInstruction)
				return !((CustomYieldInstruction)waitingFor).keepWaiting;
			return true;
		}

		internal void Step()
		{
			stepFrame = Time.frameCount;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Stop();
					EngineLoop.Report(e);
					return;
				}
				if (done)
					return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				waitingFor = top.Current;
				if (waitingFor is IEnumerator && !(waitingFor is CustomYieldInstruction))
				{
					stack.Push((IEnumerator)waitingFor);
					waitingFor = null;
					continue;
				}
				if (waitingFor is WaitForSeconds)
					resumeTime = Time.time + ((WaitForSeconds)waitingFor).seconds;
				else if (waitingFor is WaitForSecondsRealtime)
					resumeTime = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)waitingFor).seconds;
				return;
			}
		}
	}
}
