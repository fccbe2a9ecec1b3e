/*
 * A share button that holds a message and an image, deactivates its own object on every enable,
 * and offers an empty OnPostCompleted override hook.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/UI/UIShareTwitterButton")]
public class UIShareTwitterButton : UIBase
{
    public string message;
    public bool localize = false;
    public Texture2D image = null;

    protected override void OnEnable()
    {
        base.OnEnable();

        NGUITools.SetActive(gameObject, false);
    }

    protected virtual void OnPostCompleted()
    {
    }
}
