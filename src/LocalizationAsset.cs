/*
 * Stores localization entries as a ScriptableObject asset, each entry an id with per-language
 * string values, alongside settings and a table object. GetAllLanguages walks every entry's values
 * and collects the distinct language names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LocalizationAsset : ScriptableObject
{
    #region Serialized Members

    /// <summary>
    /// GetAllLanguages treats a null array here as having no languages.
    /// </summary>
    [SerializeField][HideInInspector]
    private LocalizationData[] localizationData;

    [SerializeField]
    private LocalizationSettings settings;

    [SerializeField]
    private Object localizationTable;

    #endregion

    #region Properies

    /// <summary>
    /// Localization data
    /// </summary>
    public LocalizationData[] Data
    {
        get { return localizationData; }
    }

    public LocalizationSettings Settings
    {
        get { return settings; }
    }

    #endregion

    #region Public structs

    [System.Serializable]
    public class LocalizationData
    {
        #region Values

        /// <summary>
        /// Id of this data
        /// </summary>
        public string id;

        /// <summary>
        /// Value
        /// </summary>
        public LanguageValue[] values;
        #endregion

        #region Internal classes

        [System.Serializable]
        public class LanguageValue
        {
            /// <summary>
            /// Name of the language
            /// </summary>
            public string language;

            public string value;
        }

        #endregion
    }

    #endregion

    #region Functions

    /// <summary>
    /// Gets all languages supported by this asset
    /// </summary>
    /// <returns>The all languages.</returns>
    public string[] GetAllLanguages()
    {
        // The set drops repeats, so two entries with languages A, B and A, C give three names.
        HashSet<string> languages = new HashSet<string>();

        if (localizationData != null)
        {
            for (int j = 0, size2 = localizationData.Length; j < size2; j++)
            {
                var data = localizationData[j];
                string id = data.id;

                // Every entry must have a values array, and an empty one adds no languages.
                for (int i = 0, size = data.values.Length; i < size; i++)
                {
                    var lv = data.values[i];
                    string language = lv.language;
                    string value = lv.value;

                    languages.Add(lv.language);
                }
            }
        }

        // The array's order follows HashSet enumeration, which is not guaranteed to match the
        // order languages were first seen.
        return languages.ToArray();
    }

    #endregion
}
