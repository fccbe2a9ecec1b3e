/*
 * Recycles GameObjects through per-prefab pools held by an auto-created singleton. Each pool is
 * keyed by prefab name and keeps its inactive instances on a stack, while instances handed out are
 * tracked in a shared set. Instantiate pops a live instance or clones the prefab, and ReturnToPool
 * resets an instance and pushes it back. Listeners registered per GameObject run when that object
 * is returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;


[AddComponentMenu("ELBERO/Base/GameObjectPool")]
public class GameObjectPool : AutoCreatedMonoBehaviourSingleton<GameObjectPool> {

	public delegate void PoolEventDelegate(GameObject go);

	[SerializeField]
	List<GameObjectPoolObject> poolObjects = new List<GameObjectPoolObject>();
	/// <summary>
	/// Keyed by prefab name, so two prefabs with the same name share one pool.
	/// </summary>
	Dictionary<string, GameObjectPoolObject> objectPool = new Dictionary<string, GameObjectPoolObject>();
	/// <summary>
	/// Instances handed out by Instantiate. OnDestroy destroys them together with the free ones.
	/// </summary>
	HashSet<GameObject> usedInstances = new HashSet<GameObject>();

	protected override void OnDestroy() {
		// During application shutdown nothing is destroyed here.
		if (!IsApplicationShuttingDown) {
			foreach (KeyValuePair<string, GameObjectPoolObject> entry in objectPool) {
				foreach (GameObject go in entry.Value.freeInstances) {
					ELBEROTools.DestroyImmediate(go);
				}
			}
			foreach (GameObject obj in usedInstances) {
				ELBEROTools.DestroyImmediate(obj);
			}
		}
		base.OnDestroy();
	}

	public static GameObject Instantiate(GameObject prefab, Transform parent = null,
		Vector3? position = null, Quaternion? rotation = null, Vector3? localScale = null) {
		if (prefab && Instance) {
			GameObjectPoolObject tmp = null;
			// An unknown prefab gets an empty pool, so the first request clones it and later
			// requests can reuse returned copies.
			if (!Instance.objectPool.TryGetValue(prefab.name, out tmp)) {
				tmp = RegisterObject(prefab, 0);
			}
			return Instantiate(prefab.name, parent, position, rotation, localScale);
		}
		return null;

	}

	/// <summary>
	/// Pre-creates count inactive clones parented under the pool's transform. Assigning by name
	/// replaces any existing pool of that name along with its free stack.
	/// </summary>
	public static GameObjectPoolObject RegisterObject(GameObject prefab, int count = 1) {
		var pool = new GameObjectPoolObject();
		pool.prefab = prefab;
		var stack = new Stack<GameObject>();
		for (int i = 0; i < count; ++i) {
			GameObject freeObject = GameObject.Instantiate(pool.prefab) as GameObject;
			freeObject.hideFlags = prefab.hideFlags;
			if (freeObject.transform is RectTransform)
				freeObject.transform.SetParent(Instance.cachedTransform);
			else
				freeObject.transform.parent = Instance.cachedTransform;
			ELBEROTools.SetActive(freeObject, false);
			freeObject.name = pool.prefab.name;
			stack.Push(freeObject);
		}
		pool.freeInstances = stack;
		Instance.objectPool[prefab.name] = pool;
		return pool;
	}

	public static GameObject Instantiate(string prefabName, Transform parent = null,
		Vector3? position = null, Quaternion? rotation = null, Vector3? localScale = null) {
		GameObjectPoolObject pooledObject = null;
		if (Instance && Instance.objectPool.TryGetValue(prefabName, out pooledObject)) {
			GameObject freeObject = null;
			// Destroyed instances convert to false, so they are popped and discarded. With a stack
			// of [destroyed A, live B], A is dropped and B is reused. If only destroyed entries
			// remain, the stack empties and a new clone is made.
			while (!freeObject && pooledObject.freeInstances.Count > 0) {
				freeObject = pooledObject.freeInstances.Pop();
			}
			if (freeObject) {
				if (parent is RectTransform)
					freeObject.transform.SetParent(parent);
				else
					freeObject.transform.parent = parent;
				ELBEROTools.SetActive(freeObject, true);
				// Each transform value that is not given falls back to the prefab's own value.
				freeObject.transform.localScale = localScale ?? pooledObject.prefab.transform.localScale;
				freeObject.transform.rotation = rotation ?? pooledObject.prefab.transform.rotation;
				// The parent is set first, so the position and rotation given are world-space.
				freeObject.transform.position = position ?? pooledObject.prefab.transform.position;
				// A reused object does not get Unity's own Awake and Start again, so they are sent
				// by message. Every component on the object or its children that has these methods
				// runs them again.
				freeObject.BroadcastMessage("Awake", SendMessageOptions.DontRequireReceiver);
				freeObject.BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
				// Marks each UIRect as started through the reflected field, matching what
				// ReturnToPool cleared.
				freeObject.ForEachComponent<UIRect>(rect => mStartedField.SetValue(rect, true));
			} else {
				// No usable free instance exists, so a fresh clone is made at the requested or
				// prefab pose.
				freeObject = GameObject.Instantiate(pooledObject.prefab,
					position ?? pooledObject.prefab.transform.position, rotation ?? pooledObject.prefab.transform.rotation) as GameObject;
				freeObject.hideFlags = pooledObject.prefab.hideFlags;
				if (parent is RectTransform)
					freeObject.transform.SetParent(parent);
				else
					freeObject.transform.parent = parent;
				freeObject.transform.localScale = localScale ?? pooledObject.prefab.transform.localScale;
				freeObject.name = prefabName;
			}
			Instance.usedInstances.Add(freeObject);
			return freeObject;
		}
		return null;
	}

	/// <summary>
	/// Static listener lists per GameObject. An entry stays after a return until RemoveOnReturned
	/// empties it.
	/// </summary>
	private static Dictionary<GameObject, Delegate> delegates = new Dictionary<GameObject, Delegate>();
	private static FieldInfo mStartedField;
	/// <summary>
	/// Looks up the non-public instance field mStarted on UIRect once, for use in Instantiate and
	/// ReturnToPool.
	/// </summary>
	static GameObjectPool() {
		Type type = typeof(UIRect);
		mStartedField = type.GetField("mStarted", BindingFlags.NonPublic | BindingFlags.Instance);
	}

	/// <summary>
	/// Returns false and leaves the object alone during shutdown. Returns false and destroys it
	/// when it is null or no pool can be found.
	/// </summary>
	public static bool ReturnToPool(GameObject go) {
		if (IsApplicationShuttingDown) 
			return false;
		if (go) {
			GameObjectPoolObject pooledObject = null;
			// An object with an unknown name creates a pool that uses the object itself as its
			// prefab.
			if (Instance && !Instance.objectPool.TryGetValue(go.name, out pooledObject)) {
				pooledObject = RegisterObject(go, 0);
			}
			if (pooledObject != null) {
				go.BroadcastMessage("OnReturnedToPool", SendMessageOptions.DontRequireReceiver);
				if (delegates.ContainsKey(go)) {
					delegates[go].DynamicInvoke(new object[] { go });
				}
				ELBEROTools.SetActive(go, false);
				// A pool whose prefab has been destroyed cannot reset the object, so the object is
				// destroyed.
				if (!pooledObject.prefab) {
					Debug.LogError("Tried to return GameObject to pool without prefab: " + go.name, go);
					Destroy(go);
					return false;
				}
				if (go.transform is RectTransform)
					go.transform.SetParent(Instance.cachedTransform);
				else
					go.transform.parent = Instance.cachedTransform;
				go.transform.localScale = pooledObject.prefab.transform.localScale;
				go.transform.rotation = pooledObject.prefab.transform.rotation;
				go.transform.position = pooledObject.prefab.transform.position;
				go.name = pooledObject.prefab.name;
				// Non-kinematic bodies lose their velocity so a reused object starts still.
				go.ForEachComponent<Rigidbody>(body => {
					if (!body.isKinematic) {
						body.velocity = Vector3.zero;
						body.angularVelocity = Vector3.zero;
					}
				});
				go.ForEachComponent<UIRect>(rect => mStartedField.SetValue(rect, false));
				// Returning an object twice pushes it only once, yet both calls return true.
				if (!pooledObject.freeInstances.Contains(go)) {
					pooledObject.freeInstances.Push(go);
					Instance.usedInstances.Remove(go);
				}
				return true;
			} else {
				Debug.LogWarning(string.Format("There is no pool for {0}, destroying it!", go.name), go);
			}
		}
		Destroy(go);
		return false;
	}

	/// <summary>
	/// Stops tracking the object, so OnDestroy of the pool no longer destroys it.
	/// </summary>
	public static void RemoveFromPool(GameObject go) {
		Instance.usedInstances.Remove(go);
	}

	public static void PreSceneLoad() {
	}

	/// <summary>
	/// Delegate.Combine appends, so the same delegate added twice runs twice.
	/// </summary>
	public static void RegisterOnReturned(GameObject go, PoolEventDelegate del) {
		if (delegates.ContainsKey(go)) {
			Delegate listeners = delegates[go];
			delegates[go] = Delegate.Combine(listeners, del);
		} else {
			delegates[go] = del;
		}
	}

	/// <summary>
	/// The entry is dropped once no listener remains.
	/// </summary>
	public static void RemoveOnReturned(GameObject go, PoolEventDelegate del) {
		if (delegates.ContainsKey(go)) {
			Delegate remaining = Delegate.Remove(delegates[go], del);
			if (remaining == null) {
				delegates.Remove(go);
			} else {
				delegates[go] = remaining;
			}
		}
	}

	/// <summary>
	/// True only when the object sits in its pool's free stack. An unknown name registers a new
	/// pool as a side effect.
	/// </summary>
	public static bool Contains(GameObject go) {
		if (go) {
			GameObjectPoolObject pooledObject = null;
			if (Instance && !Instance.objectPool.TryGetValue(go.name, out pooledObject)) {
				pooledObject = RegisterObject(go, 0);
			}
			if (pooledObject != null) {
				return pooledObject.freeInstances.Contains(go);
			}
		}
		return false;
	}

	protected override void OnAwake() {
		base.OnAwake();
		// Entries without a prefab are discarded before their pools are built.
		poolObjects = poolObjects.Where(p => p.prefab != null).ToList();
		foreach (var poolObject in poolObjects) {
			objectPool[poolObject.prefab.name] = poolObject;
			Stack<GameObject> stack = new Stack<GameObject>();
			for (int i = 0; i < poolObject.preAllocationCount; ++i) {
				GameObject freeObject = GameObject.Instantiate(poolObject.prefab) as GameObject;
				// Unlike RegisterObject, this uses a plain parent assignment for every object.
				freeObject.transform.parent = cachedTransform;
				ELBEROTools.SetActive(freeObject, false);
				freeObject.name = poolObject.prefab.name;
				stack.Push(freeObject);
			}
			poolObject.freeInstances = stack;
		}
	}
}
