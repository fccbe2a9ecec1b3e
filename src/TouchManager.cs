using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Polls touches every frame, raycasts each one, and reports begin, enter, move, exit and end both
/// through events and by SendMessage to the object hit.
/// </summary>
public class TouchManager : IPausable, IReset
{
    /// <summary>
    /// Coroutine to keep calling the Touch Update function
    /// </summary>
    protected Coroutine updateCoroutine;

    /// <summary>
    /// Stores all of the touches
    /// </summary>
    protected Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();

    /// <summary>
    /// Instantiates a new instance of the <see cref="TouchManager"/> class.
    /// </summary>
    /// <param name="layerMask">Layer mask.</param>
    public TouchManager(int layerMask = Physics.DefaultRaycastLayers)
    {
        LayerMask = layerMask;
        // The loop starts running as soon as the manager is built; Pause and Continue stop and
        // resume it.
        updateCoroutine = Coroutine.Create(Update(), true);
        NotifyCollider = true;
        AllowMultiTouch = false;
    }

    #region Events

    /// <summary>
    /// Called when a touch begins
    /// </summary>
    public event Action<Touch> OnTouchBegin;

    /// <summary>
    /// Called when a touch moves
    /// </summary>
    public event Action<Touch> OnTouchMoved;

    /// <summary>
    /// Called when a touch ends
    /// </summary>
    public event Action<Touch> OnTouchEnded;

    /// <summary>
    /// Called when collider stop touching
    /// </summary>
    public event Action<Touch, GameObject> OnTouchColliderExit;

    /// <summary>
    /// Called when a Collider starts touching
    /// </summary>
    public event Action<Touch, GameObject> OnTouchColliderEnter;

    /// <summary>
    /// Called when collider ends
    /// </summary>
    public event Action<Touch, GameObject> OnTouchColliderEnded;

    /// <summary>
    /// Called when a collider starts
    /// </summary>
    public event Action<Touch, GameObject> OnTouchColliderBegin;

    /// <summary>
    /// TOuch collider moves
    /// </summary>
    public event Action<Touch, GameObject> OnTouchColliderMove;

    #endregion

    #region Properties

    public bool IsPaused { get; private set; }

    /// <summary>
    /// Stores the layer mask
    /// </summary>
    public LayerMask LayerMask { get; set; }

    /// <summary>
    /// Returns true if we will notify the collider that it has been touched
    /// </summary>
    public bool NotifyCollider { get; set; }

    /// <summary>
    /// Returns true if we allows multi touch
    /// </summary>
    /// <value><c>true</c> if this instance is allow multi touch; otherwise, <c>false</c>.</value>
    public bool AllowMultiTouch { get; set; }

    #endregion

    #region Methods


    /// <summary>
    /// Runs on the finalizer thread whenever the GC collects the manager, so the coroutine keeps
    /// running until then unless it is paused.
    /// </summary>
    ~TouchManager()
    {
        if (updateCoroutine != null)
        {
            updateCoroutine.KillCoroutine();
            updateCoroutine = null;
        }

        touches.Clear();
    }

    /// <summary>
    /// Returns the closest GameObject
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="screenPosition">Screen position.</param>
    protected virtual GameObject GetGameObject(Vector2 screenPosition)
    {
        if (!Camera.main)
        {
            Debug.LogError("Camera has been destroyed or is not set, touch input will not be recognized");
        }
        else
        {
            // Construct a ray from the current mouse coordinates
            var ray = Camera.main.ScreenPointToRay(screenPosition);
            // An infinite distance means a hit is found however far the object is from the camera.
            float distance = Mathf.Infinity;

            // With the default empty mask the value is 0, so no layer matches and every touch
            // resolves to null.
            RaycastHit[] hits = Physics.RaycastAll(ray, distance, LayerMask.value);

            // Do we have any hits
            if (hits.Length > 0) // Yes
            {
                // Get the closest hit
                var hit = hits.ClosestHit();
                // Reports the object holding the rigidbody, so touches on child colliders go to
                // the physics root.
                if (hit.rigidbody)
                    return hit.rigidbody.gameObject;
                return hit.collider.gameObject;
            }
        }

        // No
        return null;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected IEnumerator Update()
    {
        while (true)
        {
            UpdateTouch();

            yield return null;
        }
    }

    /// <summary>
    /// TOuches the update.
    /// </summary>
    public void UpdateTouch()
    {
        foreach (Touch touch in InputHelper.Touches)
        {
            if (!AllowMultiTouch)
            {
                // In single-touch mode only the first finger that claims the dictionary is
                // processed until it ends; other fingers are ignored. A touch that began over
                // nothing still stores a null entry and so still claims it.
                if (touches.Count == 0 || touches.ContainsKey(touch.fingerId))
                {
                    ProcessTouch(touch);
                }
            }
            else
            {
                ProcessTouch(touch);
            }
        }
    }

    public void ProcessTouch(Touch touch)
    {
        // Was this touch just started?
        if (touch.phase == TouchPhase.Began) // Yes
        {
            var go = GetGameObject(touch.position);
            // Stored even when null, so the finger stays tracked and blocks other fingers in
            // single-touch mode.
            touches[touch.fingerId] = go;

            if (OnTouchBegin != null)
                OnTouchBegin(touch);

            if (go && OnTouchColliderBegin != null)
                OnTouchColliderBegin(touch, go);
        }
        // NO, Is the touch moving?
        else if (touch.phase == TouchPhase.Moved)
        {
            // A finger that was never recorded leaves go null, so moving onto an object then
            // raises enter but no exit.
            GameObject go;

            // Try to get the object this touch was last over
            if (touches.TryGetValue(touch.fingerId, out go))
            {

            }

            // Perform this frames raycast to see what is being hit
            var newGo = GetGameObject(touch.position);

            // Have we stopped hitting what we hit last frame?
            if (!newGo && go)
            {
                // Yes
                if (NotifyCollider)
                    go.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);

                if (OnTouchColliderExit != null)
                    OnTouchColliderExit(touch, go);
            }
            else if (newGo && newGo != go)
            {
                // Moving straight from one object to another sends exit to the old one before
                // enter to the new one.
                if (go)
                {
                    // Yes
                    if (NotifyCollider)
                        go.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);

                    if (OnTouchColliderExit != null)
                        OnTouchColliderExit(touch, go);
                }

                // Yes
                if (NotifyCollider)
                    newGo.gameObject.SendMessage("OnTouchEnter", touch, SendMessageOptions.DontRequireReceiver);

                if (OnTouchColliderEnter != null)
                    OnTouchColliderEnter(touch, newGo);
            }
            // Updated before the move messages so the next frame compares against this frame's
            // hit.
            touches[touch.fingerId] = newGo;

            // Move is sent every moved frame while over an object, including the frame in which
            // enter fired.
            if (newGo)
            {
                // Yes
                if (NotifyCollider)
                    newGo.gameObject.SendMessage("OnTouchMove", touch, SendMessageOptions.DontRequireReceiver);

                if (OnTouchColliderMove != null)
                    OnTouchColliderMove(touch, newGo);
            }


            if (OnTouchMoved != null)
                OnTouchMoved(touch);
        }
        // NO, Is the touch ending?
        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            GameObject go;

            // Only a tracked finger frees its slot; the end event is raised either way.
            if (touches.TryGetValue(touch.fingerId, out go))
            {
                if (go)
                {
                    // Yes
                    if (NotifyCollider)
                        go.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);

                    // On release the object receives the same OnTouchExit message, but listeners
                    // get the Ended event rather than Exit.
                    if (OnTouchColliderEnded != null)
                        OnTouchColliderEnded(touch, go);
                }
                touches.Remove(touch.fingerId);
            }

            if (OnTouchEnded != null)
                OnTouchEnded(touch);
        }
        // NO, Then this is a stationary touch
    }

    #region IPausable

    public bool Pause()
    {
        if (!IsPaused)
        {
            // Dropping tracked touches means a finger held across the pause gets no exit or end
            // for the object it was over.
            touches.Clear();

            IsPaused = true;
            updateCoroutine.Pause();
            return true;
        }
        return false;
    }

    public bool Continue()
    {
        if (IsPaused)
        {
            updateCoroutine.Continue();
            IsPaused = false;
            return true;
        }

        return false;
    }

    #endregion

    #region  IReset

    public void DoReset()
    {
        // Resumes the coroutine if it was paused, then clears the flag so polling runs again.
        if (IsPaused)
            updateCoroutine.Continue();
        IsPaused = false;

        touches.Clear();
    }

    #endregion

    #endregion
}
