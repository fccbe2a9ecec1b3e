/*
 * Checks GameObjectPool on a reset frame loop. A registered inactive prefab is copied on demand.
 * Returned copies are deactivated and handed out again, and an unregistered object starts a pool
 * under its own name.
 */
using UnityEngine;
using Xunit;

public class GameObjectPoolTests
{
	public GameObjectPoolTests()
	{
		FrameLoop.Reset();
	}

	[Fact]
	public void ReusesReturnedCopiesAndResetsThem()
	{
		var prefab = new GameObject("Coin");
		prefab.AddComponent<MessageRecorder>();
		prefab.SetActive(false);
		GameObjectPool.RegisterObject(prefab, 1);

		var parent = new GameObject("World").transform;
		// The copy keeps the prefab's name and is active under the given parent at the given world
		// position. It has already received Start.
		var coin = GameObjectPool.Instantiate("Coin", parent, new Vector3(1f, 2f, 3f));
		Assert.Equal("Coin", coin.name);
		Assert.True(coin.activeInHierarchy);
		Assert.Same(parent, coin.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 3f), coin.transform.position);
		var recorder = coin.GetComponent<MessageRecorder>();
		Assert.Contains("Start", recorder.Received);
		Assert.False(GameObjectPool.Contains(coin));

		GameObject returned = null;
		GameObjectPool.RegisterOnReturned(coin, go => returned = go);
		// Returning the coin calls the callback registered for it, deactivates it and sends it
		// OnReturnedToPool.
		Assert.True(GameObjectPool.ReturnToPool(coin));
		Assert.Same(coin, returned);
		Assert.False(coin.activeSelf);
		Assert.Contains("OnReturnedToPool", recorder.Received);
		Assert.True(GameObjectPool.Contains(coin));

		// The returned coin is handed out first, and once none is left the pool makes a new copy.
		Assert.Same(coin, GameObjectPool.Instantiate(prefab));
		Assert.NotSame(coin, GameObjectPool.Instantiate(prefab));
	}

	[Fact]
	public void UnknownObjectsStartTheirOwnPool()
	{
		var stray = new GameObject("Stray");
		Assert.True(GameObjectPool.ReturnToPool(stray));
		Assert.Same(stray, GameObjectPool.Instantiate("Stray"));
		// A name that no pool has gives null.
		Assert.Null(GameObjectPool.Instantiate("Nothing"));
	}
}
