using System.Collections.Generic;
using System.Threading;
using System;
using UnityEngine;

/// <summary>
/// A helper class that allows to regisster actions to be executed on a Unity thread (typically the main thread).
/// The component should be initialized from the main thread because main-thread id is stored there.
/// </summary>
[AddComponentMenu("")]
public class Threading : CachedMonoBehaviour
{
    public class DelayedQueueItem
    {
        public float time;
        public Action action;
        public string name;
    }

    /// <summary>
    /// Set by the Instance getter or by Awake; until then QueueOnMainThread drops all actions
    /// without any error.
    /// </summary>
    private static bool isInitialized = false;

    private static Threading instance;

    /// <summary>
    /// Engine time as last read on the main thread, so other threads can compute due times.
    /// </summary>
    private static volatile float mainThreadTime;

    /// <summary>
    /// Instance of the component that can be used for regisering actions (like asset loading) that have to be executed on the Unity thread.
    /// </summary>
    /// <value>The instance.</value>
    public static Threading Instance
    {
        get
        {
            if (!instance)
            {
                var go = new GameObject("_Threading");
                go.hideFlags = HideFlags.HideInHierarchy | HideFlags.NotEditable; 
                instance = go.AddComponent<Threading>();
                isInitialized = true;
            }
            return instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (instance == null)
        {
            instance = this;
            mainThreadTime = Time.time;
            isInitialized = true;
        }
        else if (instance != this)
        {
            // A second copy destroys itself so that there is only ever one queue owner.
            Destroy(cachedGameObject);
            return;
        }

        DontDestroyOnLoad(cachedGameObject);
    }
    /// <summary>
    /// Destroys this instance. Clears out any remaining actions in the lists.
    /// </summary>
    void OnDestroy()
    {
        actions.Clear();
        delayed.Clear();

        if (instance == this)
        {
            instance = null;
        }
    }

    private List<Action> actions = new List<Action>();
    private List<DelayedQueueItem> delayed = new List<DelayedQueueItem>();


    /// <summary>
    /// A reusable buffer that holds at most MAX_ACTIONS actions from each pass, so Update does not
    /// allocate.
    /// </summary>
    readonly Action[] currentActions = new Action[MAX_ACTIONS];

    /// <summary>
    /// Update this instance. Checks for new actions in each of the lists and executes them.
    /// </summary>
    void Update()
    {
        mainThreadTime = Time.time;
        if (!Application.isPlaying)
        {
            actions.Clear();
            delayed.Clear();
            return;
        }
        // Check if any actions are to be executed on the main thread
        // Copy actions into currentActions list, execute them, then clear
        var count = Mathf.Min(actions.Count, MAX_ACTIONS);

        lock (actions)
        {
            actions.CopyTo(0, currentActions, 0, count);
            if (count == actions.Count)
                actions.Clear();
            else
                actions.RemoveRange(0, count);
        }

        // Actions run outside the lock, so they can queue more work without deadlocking, and one
        // failure does not stop the rest.
        for (var n = 0; n < count; n++)
        {
            try
            {
                currentActions[n]();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        // Check if any actions are to be executed after a delay
        lock (delayed)
        {
            count = 0;
            int index = delayed.Count;
            // The list is walked backwards so that RemoveAt does not shift items that have not
            // been visited yet. Due items run in reverse order of insertion.
            while (--index >= 0)
            {
                var item = delayed[index];
                if (item.time <= Time.time)
                {
                    currentActions[count++] = item.action;
                    delayed.RemoveAt(index);
                }
            }
        }

        for (var n = 0; n < count; n++)
        {
            try
            {
                currentActions[n]();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Registers an action to be executed on a Unity thread (usually the main thread).
    /// Must be used when accessing Unity's API from a different thread.
    /// </summary>
    /// <param name="action">Action.</param>
    /// <param name="time">Time in seconds - if > 0, the action will be delayed by the given number of seconds.
    /// Used for actions that don't need to be executed immediatelly.</param>
    public static void QueueOnMainThread(Action action, float time = 0f, string name=null)
    {
        if (!isInitialized)
        {
            return;
        }

        // A nonzero delay or any name sends the action to the delayed list; a name with zero delay
        // still waits for the next Update.
        if (Mathf.Abs(time) > float.Epsilon || !string.IsNullOrEmpty(name))
        {
            lock (instance.delayed)
            {
                DelayedQueueItem found = null;

                if (!string.IsNullOrEmpty(name))
                {
                    // Queuing the same name again only moves the due time to now plus the new
                    // delay and keeps the first action. For example, a name queued at 10 s with a
                    // delay of 2 and queued again at 11 s runs at 13 s.
                    for (int i = Instance.delayed.Count, n = 0; n < i; n++)
                    {
                        if (string.Equals(Instance.delayed[n].name, name))
                        {
                            found = Instance.delayed[n];
                            break;
                        }
                    }
                }

                if (found != null)
                {
                    found.time = mainThreadTime + time;
                }
                else
                {
                    Instance.delayed.Add(new DelayedQueueItem { name = name, time = mainThreadTime + time, action = action });
                }

            }
        }
        else
        {
            lock (instance.actions)
            {
                instance.actions.Add(action);
            }
        }
    }

    /// <summary>
    /// Helper function for running actions on new thread.
    /// </summary>
    /// <param name="action">The action to run.</param>
    private static void RunAction(object action)
    {
        ((Action)action)();
    }
    private static ParameterizedThreadStart bib;
    /// <summary>
    /// Registers an action to be executed on a separate thread.
    /// </summary>
    /// <param name="action">Action.</param>
    public static void RunAsync(Action action)
    {
        // On first use this creates the main-thread instance, so that results posted back from the
        // worker thread are not dropped.
        if (!isInitialized && Application.isPlaying)
        {
            Threading instance = Instance;
        }

        // Initializes the new thread and passes execution to the RunAction function defined above
        if (bib == null)
        {
            bib = RunAction;
        }

        // Each call starts a new thread rather than using a pool thread.
        new Thread(bib) { Priority = System.Threading.ThreadPriority.Normal }.Start(action);
    }

    /// <summary>
    /// The size of the currentActions buffer, and the upper limit on actions run from each list per
    /// frame.
    /// </summary>
    private const int MAX_ACTIONS = 4000;
}
