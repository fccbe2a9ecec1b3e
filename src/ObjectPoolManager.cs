using System;
using System.Collections.Generic;

/// <summary>
/// Keeps returned plain objects (events, trail sections...) per type and hands them out again, so they are
/// not allocated anew. A returned IPoolObject is told so, to clear its state.
/// </summary>
public static class ObjectPoolManager
{
	private static readonly Dictionary<Type, Stack<object>> pools = new Dictionary<Type, Stack<object>>();

	public static T CreateObject<T>() where T : new()
	{
		return CreateObject<T>(null);
	}

	/// <summary>
	/// A pooled instance of T, or a new one when the pool is empty, passed to initializer first.
	/// </summary>
	public static T CreateObject<T>(Action<T> initializer) where T : new()
	{
		Stack<object> pool;
		T obj = pools.TryGetValue(typeof(T), out pool) && pool.Count > 0 ? (T)pool.Pop() : new T();
		if (initializer != null)
			initializer(obj);
		return obj;
	}

	public static void ReturnObject(object obj)
	{
		if (obj == null)
			return;
		var poolObject = obj as IPoolObject;
		if (poolObject != null)
			poolObject.OnReturnedToPool();
		Stack<object> pool;
		if (!pools.TryGetValue(obj.GetType(), out pool))
		{
			pool = new Stack<object>();
			pools[obj.GetType()] = pool;
		}
		pool.Push(obj);
	}
}
