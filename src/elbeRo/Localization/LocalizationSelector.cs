using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// A localization id chosen among the Localizer's ids.
	/// </summary>
	[System.Serializable]
	public class LocalizationSelector
	{
		[SerializeField, LocalizedString]
		private string locaID;

		public string LocaID
		{
			get { return locaID; }
		}
	}
}
