/*
 * Stretch component that requires a UITexture; its Apply override performs no work.
 */
using System;

using UI		= UnityEngine.UI;
using UnityEngine;
using UUID		= System.Guid;


/// <summary>
/// UItexture用のUIStretchの継承クラス
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UITexture))]
[AddComponentMenu("ELBERO/UI/UIStretchTexture")]
public class UIStretchTexture : AbstractStretchComponent
{
    protected override void Apply()
    {
    }
}
