/*
 * Sends a pooled particle effect back to GameObjectPool when it has finished, timed out, been
 * disabled or had its parent destroyed. Awake records the initial emission rate, emission flag and
 * loop setting. OnReturnedToPool writes these back, then stops and clears the system for the next
 * use. A return caused by disabling is deferred to the end of the frame through a coroutine. That
 * coroutine is cancelled when the object reaches the pool first or is destroyed.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Base/PoolParticleSystem")]
public class PoolParticleSystem : CachedMonoBehaviour
{
    private static YieldInstruction waitForEndOfFrame = new WaitForEndOfFrame();

    [SerializeField]
    private ParticleSystem root = null;

    [SerializeField]
    private GameObject poolRoot = null;

    /// <summary>
    /// A value of 0 or less turns the timeout off.
    /// </summary>
    [SerializeField]
    private float timeOut = -1;

    [SerializeField]
    private bool includeChildren = true;

    [SerializeField]
    private bool autoDestroy = true;

    private float expiredTime = 0;
    private ParticleSystem cachedParticleSystem;
    private bool initialLoop;
    private bool initialEnableEmission;
    private bool isInPool;
    private ParticleSystem.MinMaxCurve initialEmissionRate;
    private Coroutine waitAndReturnToPoolCoroutine;

    protected override void Awake()
    {
        base.Awake();
        isInPool = false;
        // poolRoot is the object handed back to the pool. It defaults to this object.
        if (!poolRoot)
        {
            poolRoot = gameObject;
        }
        if(! root)
        {
            cachedParticleSystem = GetComponent<ParticleSystem>();
        }
        else
        {
            cachedParticleSystem = root;
        }

        if(!cachedParticleSystem)
        {
            Debug.LogError("No particle system component attached", this);
        }

        initialEmissionRate = cachedParticleSystem.emission.rate;
        initialEnableEmission = cachedParticleSystem.emission.enabled;
        initialLoop = cachedParticleSystem.loop;
        // Restarts the system and advances it by 0.005 s before deciding whether it still needs
        // Play.
        cachedParticleSystem.Simulate(0.005f, true);
        if(cachedParticleSystem.playOnAwake && !cachedParticleSystem.isPlaying)
        {
            cachedParticleSystem.Play(true);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Resetting here makes the timeout count from each reuse and not from the first spawn.
        expiredTime = 0;
    }

    private void OnDisable()
    {
        // Nothing is scheduled during shutdown or when the object is already pooled.
        if(!IsApplicationShuttingDown && !isInPool && cachedParticleSystem)
        {
            if (autoDestroy || timeOut > 0)
            {
                waitAndReturnToPoolCoroutine = Coroutine.Create(WaitAndReturnToPool(), true, null);
            }
        }
    }

    void OnDestroy()
    {
        if (!IsApplicationShuttingDown)
        {
            GameObjectPool.RemoveFromPool(cachedGameObject);
            if (waitAndReturnToPoolCoroutine != null)
            {
                waitAndReturnToPoolCoroutine.KillCoroutine();
                waitAndReturnToPoolCoroutine = null;
            }
        }
    }

    private System.Collections.IEnumerator WaitAndReturnToPool()
    {
        // isInPool is checked again after the wait because the object may have been returned
        // during that frame.
        yield return waitForEndOfFrame;
        if (!isInPool)
        {
            GameObjectPool.ReturnToPool(poolRoot);
        }
    }

    void Update()
    {
        // The timeout branch runs only while the system is still alive or autoDestroy is off. For
        // example, with timeOut 3 the return happens on the first frame where the summed deltaTime
        // reaches 3 s.
        if (autoDestroy && !cachedParticleSystem.IsAlive(includeChildren))
        {
            GameObjectPool.ReturnToPool(poolRoot);
        }
        else if(timeOut > 0)
        {
            expiredTime += Time.deltaTime;
            if (expiredTime >= timeOut)
            {
                GameObjectPool.ReturnToPool(poolRoot);
            }
        }
    }

    void OnParentBeingDestroyed(GameObject parent)
    {
        GameObjectPool.ReturnToPool(poolRoot);
    }

    /// <summary>
    /// Cancels any pending deferred return so it cannot fire after reuse, marks the object as
    /// pooled, and restores the state recorded in Awake.
    /// </summary>
    private void OnReturnedToPool()
    {
        if (waitAndReturnToPoolCoroutine != null)
        {
            waitAndReturnToPoolCoroutine.KillCoroutine();
            waitAndReturnToPoolCoroutine = null;
        }

        isInPool = true;
        var emission = cachedParticleSystem.emission;
        emission.rate = (initialEmissionRate);
        emission.enabled = initialEnableEmission;
        cachedParticleSystem.loop = initialLoop;
        cachedParticleSystem.Stop(true);
        cachedParticleSystem.time = 0;
        cachedParticleSystem.Clear(true);
    }
}
