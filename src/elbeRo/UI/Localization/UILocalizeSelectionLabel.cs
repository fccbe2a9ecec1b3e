/*
 * Localizes whichever text components this object has, a UILabel, a UI Text, or both, from the ID
 * held by a LocalizationSelector, substituting each parameter in order. It runs on Start, on later
 * enables, and when the language passed to OnLocalize differs from the one recorded after the last
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Localization;

namespace elbeRo.UI.Localization
{
	[AddComponentMenu("ELBERO/UI/Localization/UILocalizeSelectionLabel")]
	public class UILocalizeSelectionLabel : CachedMonoBehaviour
	{
		public LocalizationSelector localization;

		public UILocalizeLabel.UILocalizeLabelParameter[] parameters;

		private bool started;

		private string language;
		private UILabel label;
		private Text text;

		protected override void Awake()
		{
			base.Awake();
			label = GetComponent<UILabel>();
			text = GetComponent<Text>();
		}
		
		private void Start()
		{
			started = true;
			Localize();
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
			if (label == null)
			{
				label = GetComponent<UILabel>();
			}

			if (text == null)
			{
				text = GetComponent<Text>();
			}

			string txt = string.Empty;

			// An empty ID leaves the result empty, so the check below skips writing.
			if (!string.IsNullOrEmpty(this.localization.LocaID))
			{
				if (localizer == null)
				{
					txt = Localizer.Get(this.localization.LocaID);
				}
				else
				{
					txt = localizer.GetLocalizedString(this.localization.LocaID);
				}
			}

			// retrieve the text and add it's values
			int size = parameters.Length;
			for (int i = 0; i < size; i++)
			{
				txt = txt.Substitute(parameters[i].key, parameters[i].value);
			}
			
			// An empty result leaves existing text untouched, unlike UILocalizeLabel, which writes
			// it anyway.
			if (txt != string.Empty)
			{
				if (label)
				{
					// fix for bug in nGUI which is fixed in nGUI version 3.0.5
					var input = NGUITools.FindInParents<UIInput>(label.gameObject);
					if (input != null && input.label == label)
					{
						input.defaultText = txt;
					}
					else
					{
						label.text = txt;
					}
				}
				
				if (text)
				{
					// When the Text is the text component of an InputField on this object, the
					// value is set on the field itself rather than only on its display component.
					var input = GetComponent<InputField>();
					if (input != null && input.textComponent == text)
					{
						input.text = txt;
					}
					else
					{
						text.text = txt;
					}
				}
			}
			
			this.language = (localizer != null) ? localizer.CurrentLanguage : Localizer.Instance.CurrentLanguage;
		}

		private void OnLocalize(Localizer localizer)
		{
			if (!language.Equals(localizer.CurrentLanguage))
			{
				Localize(localizer);
			}
		}
	}
}
