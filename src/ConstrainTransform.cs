/*
 * Pins chosen axes of a transform to the values it had when the component woke. Awake records the
 * start world position, world rotation and local scale. LateUpdate then reads the current values
 * each frame, overwrites only the flagged parts, and writes back only the groups that changed.
 * Because it runs in LateUpdate, movement made earlier in the same frame is undone before the
 * frame is drawn.
 */
using System;
using UnityEngine;
using elbeRo;

[AddComponentMenu("ELBERO/General/ConstrainTransform")]
public class ConstrainTransform : CachedMonoBehaviour 
{
    /// <summary>
    /// Bits combine, so several axes can be frozen at once; each flag is tested by masking it out
    /// of constraints and comparing with itself.
    /// </summary>
    [Flags]
    public enum TransformConstraints
    {
        None                = 0,
        FreezePositionX     = 1 << 1,
        FreezePositionY     = 1 << 2,
        FreezePositionZ     = 1 << 3,
        FreezeRotationX     = 1 << 4,
        FreezeRotationY     = 1 << 5,
        FreezeRotationZ     = 1 << 6,
        FreezeScaleX        = 1 << 7,
        FreezeScaleY        = 1 << 8,
        FreezeScaleZ        = 1 << 9
    }
    
    [SerializeField, EnumFlagMask]
    TransformConstraints constraints = TransformConstraints.None;
    
    Vector3 initialPosition = Vector3.zero;
    Quaternion initialRotation = Quaternion.identity;
    Vector3 initialScale = Vector3.one;

    protected override void Awake() 
    {
        base.Awake();
        // Captured only once, so the frozen values are whatever the transform held at Awake, even
        // if it is moved later.
        initialPosition = cachedTransform.position;
        initialRotation = cachedTransform.rotation;
        initialScale = cachedTransform.localScale;
    }

    void LateUpdate ()
    {
        Vector3 position = cachedTransform.position;
        Quaternion rotation = cachedTransform.rotation;
        Vector3 scale = cachedTransform.localScale;

        bool isChangedPos = false;
        bool isChangedRot = false;
        bool isChangedScale = false;

        if ((constraints & TransformConstraints.FreezePositionX) == TransformConstraints.FreezePositionX)
        {
            position.x = initialPosition.x;
            isChangedPos = true;
        }

        if ((constraints & TransformConstraints.FreezePositionY) == TransformConstraints.FreezePositionY)
        {
            position.y = initialPosition.y;
            isChangedPos = true;
        }

        if ((constraints & TransformConstraints.FreezePositionZ) == TransformConstraints.FreezePositionZ)
        {
            position.z = initialPosition.z;
            isChangedPos = true;
        }

        if ((constraints & TransformConstraints.FreezeScaleX) == TransformConstraints.FreezeScaleX)
        {
            scale.x = initialScale.x;
            isChangedScale = true;
        }

        if ((constraints & TransformConstraints.FreezeScaleY) == TransformConstraints.FreezeScaleY)
        {
            scale.y = initialScale.y;
            isChangedScale = true;
        }

        if ((constraints & TransformConstraints.FreezeScaleZ) == TransformConstraints.FreezeScaleZ)
        {
            scale.z = initialScale.z;
            isChangedScale = true;
        }

        // Any single rotation flag restores the whole initial rotation, so FreezeRotationY alone
        // still resets the X and Z angles too.
        if ((constraints & TransformConstraints.FreezeRotationX) == TransformConstraints.FreezeRotationX
        || (constraints & TransformConstraints.FreezeRotationY) == TransformConstraints.FreezeRotationY
        || (constraints & TransformConstraints.FreezeRotationZ) == TransformConstraints.FreezeRotationZ)
        {
            rotation = initialRotation;
            isChangedRot = true;
        }
        
        // A group is written only when one of its flags is set, so with None the transform is
        // never assigned.
        if(isChangedPos)
        {
            cachedTransform.position = position;
        }
        
        if(isChangedRot)
        {
            cachedTransform.rotation = rotation;
        }
        
        if(isChangedScale)
        {
            cachedTransform.localScale = scale;
        }
    }
}
