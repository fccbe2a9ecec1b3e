// Stands in for NGUI (not in the tree): BetterList, NGUI's growable array with its buffer and size in the open.
using System;

public class BetterList<T>
{
	public T[] buffer = new T[0];

	/// <summary>The number of items in use; the buffer may be longer.</summary>
	public int size = 0;

	public void Add(T item)
	{
		if (size == buffer.Length)
			Array.Resize(ref buffer, Math.Max(8, buffer.Length * 2));
		buffer[size++] = item;
	}

	/// <summary>Empties the list and keeps the buffer.</summary>
	public void Clear()
	{
		size = 0;
	}
}
