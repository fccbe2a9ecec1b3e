using System;

/// <summary>
/// Allows one component of the given type, or of the class it marks, on an object or a settings asset. It is global
/// so that it takes the place of Unity's attribute of the same name, which takes no type.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DisallowMultipleComponent : Attribute
{
    public readonly Type type;

    public DisallowMultipleComponent()
    {
    }

    public DisallowMultipleComponent(Type type)
    {
        this.type = type;
    }
}
