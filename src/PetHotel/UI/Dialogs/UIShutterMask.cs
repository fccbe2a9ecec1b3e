/*
 * Full-screen shutter dialog. Show calls ShowInternal only while the mask is hiding; if the mask
 * is already up, onCompleted runs at once so callers chained on completion still continue, while
 * onHide is not called in that case.
 */
using elbeRo;
using PetHotel.UI.Menus;
using UnityEngine;
using System;

namespace PetHotel.UI.Dialogs {
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Shutter Mask")]
	public sealed class UIShutterMask : AbstractDialog<UIShutterMask> {

		public void Show(Action onHide = null, Action onCompleted = null, bool hideMenu = true) {
			HideCurrentMenu = hideMenu;
			if (IsHiding) {
				base.ShowInternal(onHide, onCompleted);
			} else {
				Debug.Log("Shutter Mask already shown, continuing..");
				if (onCompleted != null) {
					onCompleted();
				}
			}
		}

		/// <summary>
		/// Left empty, so the shutter has no default action and no data to refresh.
		/// </summary>
		protected override void PerformDefaultAction() {
		}

		protected override void UpdateDataInternal() {
		}
	}
}
