using System.Collections.Generic;

/// <summary>
/// A first-in first-out queue kept in a list, so its items can also be read and removed by index.
/// </summary>
public class ListQueue<T> : List<T>
{
	public void Enqueue(T item)
	{
		Add(item);
	}

	public T Dequeue()
	{
		T item = this[0];
		RemoveAt(0);
		return item;
	}
}
