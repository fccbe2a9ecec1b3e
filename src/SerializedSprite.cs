/*
 * Serializable atlas, sprite name and tint that count as true only when the object exists, the
 * atlas is set and the name is non-empty. The true and false operators let it work directly in if,
 * && and ||.
 */
using UnityEngine;

[System.Serializable]
public class SerializedSprite
{
    public UIAtlas atlas;
    public string spriteName;
    public Color color = Color.white;

    public static implicit operator bool(SerializedSprite obj)
    {
        return obj != null && obj.atlas && !string.IsNullOrEmpty(obj.spriteName);
    }

    public static bool operator true(SerializedSprite obj)
    {
        return obj != null && obj.atlas && !string.IsNullOrEmpty(obj.spriteName);
    }

    /// <summary>
    /// Exactly the negation of the true condition above.
    /// </summary>
    public static bool operator false(SerializedSprite obj)
    {
        return obj == null || !obj.atlas || string.IsNullOrEmpty(obj.spriteName);
    }
}
