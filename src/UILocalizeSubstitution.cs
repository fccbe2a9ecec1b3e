/*
 * Replaces {key} placeholders in a label's text with values from a map that is filled from the
 * inspector and by SetValue. The label's unsubstituted text is kept as a template. Update compares
 * the label with the last text this component wrote, so only outside changes reload the template,
 * and every substitution pass starts from the template.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalizationSubstitution
{
	public string key;
	public string replacement;
}

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("ELBERO/UI/UILocalizeSubstitution")]
[System.Obsolete("Don't use it. Use UILocalizeLabel in combination with the parameter!")]
public class UILocalizeSubstitution : MonoBehaviour
{
	private Dictionary<string, string> dictionary = new Dictionary<string, string>();
	private UILabel label;
	private string lastText;
	private string templateText;
	
	public LocalizationSubstitution[] substitutions;

	void Start ()
	{
		if (substitutions != null)
		{
			foreach(var substitution in substitutions)
			{
				// Add throws if the inspector list contains a duplicate key.
				this.dictionary.Add(substitution.key, substitution.replacement);
			}
		}
		
		label = GetComponent<UILabel>();
		
		UpdateSubstitution();
	}

	private void Update()
	{
		if (this.lastText != label.text)
		{
			UpdateSubstitution();
		}
	}
	
	private void UpdateSubstitution()
	{
		if (this.lastText != label.text)
		{
			this.templateText = label.text;
		}
		var txt = this.templateText;
		
		foreach(var keyValuePair in dictionary)
		{
			// With key name and value Bob, {name} in the template becomes Bob; placeholders with
			// no entry stay as they are.
			txt = txt.Replace("{" + keyValuePair.Key + "}", keyValuePair.Value);
		}

		// store resulting string for comparison
		this.lastText = txt;

		this.label.text = txt;
	}

	public void SetValue(string key, float f)
	{
		this.dictionary[key] = f.ToString();
		UpdateSubstitution();
	}
	
	public void SetValue(string key, int i)
	{
		this.dictionary[key] = i.ToString();
		UpdateSubstitution();
	}
	
	public void SetValue(string key, string s)
	{
		this.dictionary[key] = s;
		UpdateSubstitution();
	}
}
