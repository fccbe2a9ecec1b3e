/*
 * Each LateUpdate turns the object toward a target transform with LookAt, using one of six axes as
 * the up hint. The up hint can be rotated by the target's rotation. The look point can be mirrored
 * through the object so it faces away from the target. One world coordinate of the look point can
 * be pinned to the object's own value.
 */
using UnityEngine;

/// <summary>
/// A simple version of a billboard that allows to use
/// a different look and up directions.
/// </summary>
[AddComponentMenu("ELBERO/Camera/Billboard")]
[ExecuteInEditMode]
public class Billboard : CachedMonoBehaviour
{
	public enum Axis
	{
		Up,
		Down,
		Left,
		Right,
		Forward,
		Back
	}

	public enum Constrain
	{
		None,
		X,
		Y,
		Z
	}

	/// <summary>
	/// Indexed by (int)Axis, so this order must match the Axis enum.
	/// </summary>
	private static Vector3[] axisVectors = new Vector3[]
		{
			Vector3.up,
			Vector3.down,
			Vector3.left,
			Vector3.right,
			Vector3.forward,
			Vector3.back
		};

	public Transform target;
	public bool flipForward = false;
	public Axis axis = Axis.Up;
	public Constrain constrain = Constrain.None;
	/// <summary>
	/// When true, the target is replaced by the main camera every frame, even if one was assigned.
	/// </summary>
	public bool alwaysUseMain = true;
	public bool applyTargetUp = true;

	protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected virtual void OnDisable()
    {
    }

    void LateUpdate()
	{
        if(alwaysUseMain || !target)
        {
            target = Camera.main.transform;
        }

		if (target)
		{
			// With flipForward, an object at (0,0,0) and a target at (0,0,-5) gives the point
			// (0,0,5), so the object looks away from the target.
			Vector3 targetPos = flipForward ? cachedTransform.position + (cachedTransform.position - target.position) : target.position;
			// Copying the object's own coordinate removes that component from the look direction.
			// For example, Y keeps the direction horizontal, so the object only turns around the
			// vertical.
			switch (constrain)
			{
				case Constrain.X:
					targetPos.x = cachedTransform.position.x;
					break;
				case Constrain.Y:
					targetPos.y = cachedTransform.position.y;
					break;
				case Constrain.Z:
					targetPos.z = cachedTransform.position.z;
					break;
			}
			cachedTransform.LookAt(targetPos, (applyTargetUp ? target.rotation : Quaternion.identity) * axisVectors[(int)axis]);
		}
	}
}
