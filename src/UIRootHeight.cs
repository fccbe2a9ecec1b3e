using UnityEngine;

/// <summary>
/// Attach to a root UI to manipulate manual height to ensure 16:9 render (or higher, up to 
/// 16:15) for tablet devices, where screen ratio default to 4:3 or larger
/// </summary>
[AddComponentMenu("ELBERO/UI/UIRootHeight")]
[RequireComponent(typeof(UIRoot))]
public class UIRootHeight : UIBase
{
    public int minHeight = 580;
    public int maxHeight = 768;

    void Start()
    {
        UIRoot aRoot = cachedGameObject.GetComponent<UIRoot>();

        // Screens 480 px high or less use minHeight. Otherwise the height grows by 16/15 using
        // integer math: activeHeight 720 gives 768, and 700 gives 746.
        if (Screen.height > 480)
        {
            // get possible height to render until ratio 16:15
            int aHeight = Mathf.RoundToInt(aRoot.activeHeight * 16 / 15);

            // set height
            aRoot.manualHeight = aHeight;
        }
        else
        {
            aRoot.manualHeight = minHeight;
        }
    }
}
