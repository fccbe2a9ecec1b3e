/*
 * Fills a Text, or the InputField that shows it, with the localized string for key after
 * substituting each parameter. Start runs the first Localize, and OnEnable repeats it only after
 * Start has run. The language used is stored, so OnLocalize relocalizes only when the language
 * changes.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace elbeRo.UI.Localization
{
	[AddComponentMenu("ELBERO/UI/UIGUI/UGUI: LocalizeLabel")]
	public class UGUILocalizeLabel : CachedMonoBehaviour
	{
		[SerializeField, LocalizedString, VerifyLocalizationAvailable]
		private string key;

		public string Key
		{
			get { return key; }
		}

		[SerializeField]
		private UILocalizeLabelParameter[] parameters;

		private bool started;
		private string language;
		private Text text;

		protected override void Awake()
		{
			base.Awake();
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
			if(started)
			{
				Localize();
			}
		}

		public void Localize(Localizer localizer = null)
		{
			if(!text)
			{
				text = GetComponent<Text>();
			}

			// On the first pass, when no key is set, the label's current text becomes the key.
			if(string.IsNullOrEmpty(language) && string.IsNullOrEmpty(key))
			{
				if(text)
				{
					key = text.text;
				}
			}

			string _text = !string.IsNullOrEmpty(key)
				? localizer == null ? Localizer.Get(key) : localizer.GetLocalizedString(key)
				: string.Empty;

			// Substitute with params.
			int paramsCount = parameters.Length;
			for(int i = 0; i < paramsCount; ++i)
			{
				_text = _text.Substitute(parameters[i].key, parameters[i].value);
			}

			if(text)
			{
				var field = GetComponent<InputField>();
				// An InputField drives its own text component, so its value is set instead of
				// writing the Text directly.
				if(field != null && field.textComponent == text)
				{
					field.text = _text;
				}
				else
				{
					text.text = _text;
				}
			}

			// Takes the passed localizer's language if there is one, otherwise the Localizer
			// instance's.
			language = localizer ? localizer.CurrentLanguage : Localizer.Instance.CurrentLanguage;
		}

		private void OnLocalize(Localizer localizer)
		{
			if(!language.Equals(localizer.CurrentLanguage))
			{
				Localize(localizer);
			}
		}

		[System.Serializable]
		public class UILocalizeLabelParameter
		{
			public string key;
			public string value;
		};
	}
}
