// Stands in for the Unity engine: coroutines, the yield instructions and Invoke, stepped by the frame loop.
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

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float waitUntil;
		public WaitForSecondsRealtime(float time) { waitUntil = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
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
		internal enum Phase { FixedUpdate, Update, EndOfFrame }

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
			var custom = c.awaited as CustomYieldInstruction;
			if (custom != null)
				return !custom.keepWaiting;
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
				else if (current is WaitForFixedUpdate)
					c.phase = Phase.FixedUpdate;
				else if (current is Coroutine || current is AsyncOperation || current is CustomYieldInstruction)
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

	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}

		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float delay, float repeat)
		{
			entries.Add(new Entry { Owner = owner, Method = method, Time = UnityEngine.Time.time + delay, Repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			entries.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return entries.Any(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		internal static void Clear() { entries.Clear(); }

		internal static void Run()
		{
			foreach (var e in entries.ToArray())
			{
				if (e.Owner.destroyed)
				{
					entries.Remove(e);
					continue;
				}
				if (e.Time > UnityEngine.Time.time || !entries.Contains(e))
					continue;
				if (e.Repeat > 0f)
					e.Time += e.Repeat;
				else
					entries.Remove(e);
				if (e.Owner.isActiveAndEnabled)
					Messages.Invoke(e.Owner, e.Method);
			}
		}
	}
}
