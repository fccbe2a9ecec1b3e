/*
 * Records the color of every UIWidget under this object, inactive ones included, in Awake and
 * writes those colors back in OnReturnedToPool, so tints applied during use do not carry into the
 * next reuse.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ELBERO/Base/PoolWidget")]
public class PoolWidget : CachedMonoBehaviour
{
    private Dictionary<UIWidget, Color> colors = new Dictionary<UIWidget, Color>();

    protected override void Awake()
    {
        base.Awake();

        UIWidget[] widget = GetComponentsInChildren<UIWidget>(true);

        for(int i = 0, count = widget.Length; i<count; i++)
        {
            var w = widget[i];
            colors[w] = w.color;
        }
    }

    void OnReturnedToPool()
    {
        foreach(var pair in colors)
        {
            pair.Key.color = pair.Value;
        }
    }
}
