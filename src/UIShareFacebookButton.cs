/*
 * A share button whose fields hold post details, but which deactivates its own object every time
 * it is enabled, right after the base reset.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/UI/UIShareFacebookButton")]
public class UIShareFacebookButton : UIBase
{
    public string message;
    public bool localize = false;
    public string link;
    public string linkName;
    public string imageLink;
    public string imageCaption;

    protected override void OnEnable()
    {
        base.OnEnable();

        NGUITools.SetActive(gameObject, false);
    }
}
