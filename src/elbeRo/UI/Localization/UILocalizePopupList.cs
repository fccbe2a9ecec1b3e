/*
 * Localizes a popup list. The visible label shows the translation of the selected item's key,
 * refreshed on Start, on later enables, on selection changes and on localization events. When the
 * list is clicked, it reads the list's private label list through reflection and translates each
 * open entry using the item at the same index, but only when the counts of labels and items match.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Localization;

namespace elbeRo.UI.Localization
{
	[AddComponentMenu("ELBERO/UI/Localization/UILocalizePopUpList")]
	public class UILocalizePopUpList : CachedMonoBehaviour
	{
		private bool started;

		private string language;
		private UIPopupList popUpList;

		protected override void Awake()
		{
			base.Awake();
			
			this.popUpList = GetComponent<UIPopupList>();
		}

		private void Start()
		{
			started = true;
			Localize();
			
			if (this.popUpList)
			{
				// Subscribed in Start so that each value change re-runs Localize for the newly
				// selected item.
				EventDelegate.Add(this.popUpList.onChange, OnSelectionChange);
			}
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
			
			if (started)
			{
				Localize();
			}
		}
		
		public void Localize(Localizer localizer = null)
		{
			if (this.popUpList == null)
			{
				this.popUpList = GetComponent<UIPopupList>();
			}
			
			if (this.popUpList)
			{
				string txt = string.Empty;
				if (!string.IsNullOrEmpty(this.popUpList.value))
				{
					if (localizer == null)
					{
						txt = Localizer.Get(this.popUpList.value);
					}
					else
					{
						txt = localizer.GetLocalizedString(this.popUpList.value);
					}
				}

				// The first UILabel found on or under the popup gets the translation; an empty
				// selected value writes empty text.
				var label = this.popUpList.GetComponentInChildren<UILabel>();
				label.text = txt;
			}
			
			this.language = (localizer != null) ? localizer.CurrentLanguage : Localizer.Instance.CurrentLanguage;
		}

		private void OnClick()
		{
			FieldInfo f = this.popUpList.GetType().GetField("mLabelList", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var mLabelList = f.GetValue(this.popUpList) as System.Collections.Generic.List<UILabel>;

			if (mLabelList != null && mLabelList.Count == this.popUpList.items.Count)
			{
				for (int i = 0; i < popUpList.items.Count; i++)
				{
					var name = this.popUpList.items[i];
					var label = mLabelList[i];
					label.text = Localizer.Get(name);
				}
			}
		}

		private void OnSelectionChange()
		{
			Localize();
		}

		private void OnLocalize(Localizer localizer)
		{
			if (!language.Equals(localizer))
			{
				Localize(localizer);
			}
		}
	}
}
