/*
 * Selects a Transform vector: position, local position, local scale, or world or local Euler
 * angles.
 */
using UnityEngine;

namespace Prime31.ZestKit
{
    public enum TransformTargetType
    {
        Position,
        LocalPosition,
        LocalScale,
        EulerAngles,
        LocalEulerAngles
    }
}
