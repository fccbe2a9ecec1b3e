using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of GameObjectPool: the prefab, how many copies to make up front, and the free copies.
/// </summary>
[Serializable]
public class GameObjectPoolObject
{
	public GameObject prefab;

	public int preAllocationCount;

	[NonSerialized]
	public Stack<GameObject> freeInstances = new Stack<GameObject>();
}
