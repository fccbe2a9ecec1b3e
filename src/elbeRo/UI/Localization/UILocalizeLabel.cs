/*
 * Sets a label's text from a localization key with parameter substitution, and redoes this on
 * Start, on each later enable, and when the language changes. Localize looks the key up through
 * the passed localizer or the static lookup, applies each parameter in order, writes the result
 * and records the language it used. OnLocalize compares against that record so it can skip
 * relocalizing in the same language.
 */
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Localization;

namespace elbeRo.UI.Localization
{
	[AddComponentMenu("ELBERO/UI/Localization/UILocalizeLabel")]
	public class UILocalizeLabel : CachedMonoBehaviour
	{
		[System.Serializable]
		public class UILocalizeLabelParameter
		{
			public string key;
			public string value;
		}

		[SerializeField]
		[LocalizedString]
		[VerifyLocalizationAvailable]
		private string key;
	
		[SerializeField]
		private UILocalizeLabelParameter[] parameters;

		private bool started;

		private string language;
		private UILabel label;
		private UIInput input;

		public string Key
		{
			get {
				return key;
			}
		}
		
		protected override void Awake()
		{
			base.Awake();
			
			// If this is not called by external, also initialize this components properties.
			if (!label)
			{
				label = GetComponent<UILabel>();
				input = GetComponentInParent<UIInput>();
			}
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

			// initial localization with current language if no language is saved
			if (string.IsNullOrEmpty(this.language) && string.IsNullOrEmpty(this.key))
			{
				if (label != null)
				{
					this.key = label.text;
				}
			}

			string txt = string.Empty;
			if (!string.IsNullOrEmpty(key))
			{
				if (localizer == null)
				{
					txt = Localizer.Get(this.key);
				}
				else
				{
					txt = localizer.GetLocalizedString(this.key);
				}
			}

			// retrieve the text and add it's values

			int size = parameters.Length;
			for (int i = 0; i < size; i++)
			{
				txt = txt.Substitute(parameters[i].key, parameters[i].value);
			}
			


			if (label != null)
			{
				// fix for bug in nGUI which is fixed in nGUI version 3.0.5
				if (input != null && input.label == label)
				{
					// When the label belongs to the parent input, the text goes into the input's
					// default text instead of overwriting the label directly.
					input.defaultText = txt;
				}
				else
				{
					label.text = txt;
				}
			}
			
			this.language = (localizer != null) ? localizer.CurrentLanguage : Localizer.Instance.CurrentLanguage;
		}

		private void OnLocalize(Localizer localizer)
		{
			if (!this.language.Equals(localizer.CurrentLanguage))
			{
				Localize(localizer);
			}
		}
	}
}
