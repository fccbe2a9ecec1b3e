using UnityEngine;

/// <summary>
/// A Swipe gesture
/// </summary>
public class Swipe : IPoolObject
{
    #region Properties

    /// <summary>
    /// Indicates if the Swipe is new
    /// </summary>
    public bool IsNew { get; set; }

    /// <summary>
    /// Stores the time this Swipe started
    /// </summary>
    public float StartTime { get; set; }

    /// <summary>
    /// Stores the current time for this Swipe
    /// </summary>
    public float CurrentTime { get; set; }

    /// <summary>
    /// Stores the duration of this Swipe
    /// </summary>
    public float Duration { get { return CurrentTime - StartTime; } }

    /// <summary>
    /// Stores the distance from the start position.
    /// </summary>
    /// <value>The distance.</value>
    public float distanceFromStart
    {
        // Straight-line distance in screen units between where the swipe started and where it is
        // now, not the length of the path travelled.
        get { return Vector2.Distance(StartPosition, Position); }
    }

    /// <summary>
    /// Stores the squared distance from the start position
    /// </summary>
    /// <value>The squared distance from start.</value>
    public float SquaredDistanceFromStart
    {
        // Avoids the square root, so compare it against a squared threshold; a 30 unit threshold
        // becomes 900.
        get { return (Position - StartPosition).sqrMagnitude; }
    }

    /// <summary>
    /// Returns the last position
    /// </summary>
    /// <value>The last position.</value>
    public Vector2 LastPosition { get; private set; }

    /// <summary>
    /// Returns the current position
    /// </summary>
    /// <value>The position.</value>
    public Vector2 Position { get; set; }

    /// <summary>
    /// Returns the start position
    /// </summary>
    /// <value>The position.</value>
    public Vector2 StartPosition { get; private set; }

    /// <summary>
    /// Returns the finger id for this Swipe
    /// </summary>
    /// <value>The finger identifier.</value>
    public int FingerId { get; set; }

    /// <summary>
    /// Returns the velocity
    /// </summary>
    /// <value>The velocity.</value>
    public Vector2 Velocity
    {
        // This is movement per call to Update, not per second: it depends on frame rate and is
        // zero right after FirstUpdate.
        get { return Position - LastPosition; }
    }

    /// <summary>
    /// Returns true if this Swipe is valid
    /// </summary>
    /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
    public bool IsValid
    {
        // A pooled swipe comes back with FingerId 0, not -1, so a recycled swipe counts as valid
        // unless IsNew is set.
        get { return !IsNew && FingerId != -1; }
    }

    #endregion

    #region Methods

    #region IPoolObject Methods

    /// <summary>
    /// Called when when this touch point returned to the pool.
    /// </summary>
    public void OnReturnedToPool()
    {
        // Resets every tracked value so a reused swipe carries nothing over from its previous
        // finger.
        FingerId = 0;
        IsNew = false;
        LastPosition = StartPosition = Position = Vector2.zero;
        StartTime = CurrentTime = 0;
    }

    #endregion

    /// <summary>
    /// Called when this Swipe is created
    /// </summary>
    /// <param name="position">Position.</param>
    public void FirstUpdate(Vector3 position)
    {
        // All three positions and both times start equal, so Duration, Velocity and distance all
        // begin at zero.
        StartTime = Time.time;
        CurrentTime = Time.time;
        Position = position;
        StartPosition = position;
        LastPosition = position;
    }

    /// <summary>
    /// Updates this sPosition
    /// </summary>
    public void Update()
    {
        // Position is assigned by the caller; call this before writing the new Position, or
        // Velocity reads as zero.
        LastPosition = Position;
        CurrentTime = Time.time;
    }

    #endregion
}
