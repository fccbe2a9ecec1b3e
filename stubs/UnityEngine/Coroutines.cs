// Stands in for the Unity engine: coroutines and the yield instructions, stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// This stub has only isDone and progress; Unity's AsyncOperation also has
	/// allowSceneActivation, priority and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string MethodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal Coroutines.Phase phase;
		internal int readyFrame;
		internal float resumeTime;
		internal object awaited;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		internal enum Phase { Update, EndOfFrame }

		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var c in running.Where(c => c.Owner == (object)owner && match(c)).ToArray())
				Finish(c);
		}

		internal static void Clear() { running.Clear(); }

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		internal static void Run(Phase phase)
		{
			foreach (var c in running.ToArray())
			{
				if (c.done)
					continue;
				if (c.Owner.destroyed || !c.Owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				if (IsReady(c, phase))
					Advance(c);
			}
		}

		static bool IsReady(Coroutine c, Phase phase)
		{
			if (c.phase != phase || Time.frameCount < c.readyFrame || Time.time < c.resumeTime)
				return false;
			var other = c.awaited as Coroutine;
			if (other != null)
				return other.done;
			var operation = c.awaited as AsyncOperation;
			if (operation != null)
				return operation.isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.awaited = null;
			c.resumeTime = 0f;
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				var current = top.Current;
				c.phase = Phase.Update;
				c.readyFrame = FrameLoop.Stepping ? Time.frameCount + 1 : Time.frameCount;
				if (current is WaitForSeconds)
					c.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				else if (current is WaitForEndOfFrame)
				{
					c.phase = Phase.EndOfFrame;
					c.readyFrame = Time.frameCount;
				}
				else if (current is Coroutine || current is AsyncOperation)
					c.awaited = current;
				else if (current is IEnumerator)
				{
					c.stack.Push((IEnumerator)current);
					continue;
				}
				return;
			}
		}
	}
}
