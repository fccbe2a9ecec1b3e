/*
 * Loads the rows of a serialized localization asset into a lookup from id to per-language text,
 * picks a startup language, and swaps UIFont replacements per language. InitializeData runs
 * ParseLocalizationAsset first, then sets currentLanguage and builds fontMapping and defaultFonts.
 * PerformLocalization then applies the font replacements and, in play mode, broadcasts OnLocalize
 * through UIRoot. The static Get and Contains helpers go through the singleton Instance and throw
 * NullReferenceException when there is none. Setting CurrentLanguage reapplies everything and
 * raises OnLanguageChangedEvent, and quitting puts back each mapped font's remembered replacement.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

[AddComponentMenu("ELBERO/Base/Localizer")]
[ExecuteInEditMode]
public class Localizer : AutoCreatedMonoBehaviourSingleton<Localizer>
{
    [SerializeField]
    private LocalizationAsset localizationAsset = null;
	/// <summary>
	/// Keyed by loca id, and filled by ParseLocalizationAsset. Entries are never removed, so
	/// parsing again overwrites values but keeps ids from earlier parses.
	/// </summary>
	private Dictionary<string, LocalizationContent> locaStrings = new Dictionary<string, LocalizationContent>();
    /// <summary>
    /// For each source font, maps a language name to the FontReference whose reference becomes that
    /// font's replacement.
    /// </summary>
    private Dictionary<UIFont, Dictionary<string, FontReference>> fontMapping = new Dictionary<UIFont, Dictionary<string, FontReference>>();
    /// <summary>
    /// Holds the replacement each source font had when it first appeared in the mapping. It is
    /// restored for languages without an entry and on quit.
    /// </summary>
    private Dictionary<UIFont, UIFont> defaultFonts = new Dictionary<UIFont, UIFont>();
    private string currentLanguage;
	/// <summary>
	/// Holds the distinct languages found in any row value. It is reset to empty at the start of
	/// every parse, so it stays empty when no asset is assigned.
	/// </summary>
	private string[] languages = new string[0];
    /// <summary>
    /// Scratch list shared by GetRandomLocaID and cleared at the start of each call, so its
    /// contents only mean something during that call.
    /// </summary>
    private static List<string> cachedLocaRandomLocaIds = new List<string>();

    public static event System.Action OnLanguageChangedEvent;

    public LocalizationAsset Asset
    {
        get { return localizationAsset; }
    }

    public bool SuppressWarnings { get; set; }
    /// <summary>
    /// Gives false when no Localizer exists; otherwise it reads the asset's Automatic setting.
    /// </summary>
    public static bool Automatic { get { return Instance && Instance.localizationAsset.Settings.Automatic; } }

    public string CurrentLanguage
    {
        get { return currentLanguage; }
        set
        {
            // The field is assigned before PerformLocalization so UpdateFontReferences reads the
            // new language. Listeners are notified only after fonts are swapped and OnLocalize is
            // broadcast. There is no equality check, so assigning the same language runs all of
            // this again.
            currentLanguage = value;
            PerformLocalization();
            if (OnLanguageChangedEvent != null)
                OnLanguageChangedEvent();
        }
    }

    public string[] Languages
    {
        get { return languages; }
    }

    public bool IsDataInitialized { get; private set; }

	/// <summary>
	/// Get the localized value for a certain locaId.
	/// </summary>
	/// <param name="locaId">The loca id to get.</param>
	/// <param name="language">If not set to <c>null</c>, this language is return, else the <c>Localizer.CurrentLanguage</c> is used.</param>
	/// <returns>The localization value.</returns>
	/// <exception cref="System.NullReferenceException">If no Localizer exists.</exception>
	public static string Get(string locaId, string language = null)
	{
        if (Instance)
		{

            // When any of these four headline ids is requested, a static ShowMsg call with a short
            // tag goes to an Android Java class before the lookup. This happens on every Get of
            // those ids.
            if (locaId.Equals("Quests.Headline"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.hwgame.pro.MainActivity");
                jc.CallStatic("ShowMsg","task"); 
            }

            if (locaId.Equals("Options.Headline"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.hwgame.pro.MainActivity");
                jc.CallStatic("ShowMsg", "setting");
            }

            if (locaId.Equals("Unlock.Headline"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.hwgame.pro.MainActivity");
                jc.CallStatic("ShowMsg", "Unlock");
            }

            if (locaId.Equals("Upgrade.Headline"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.hwgame.pro.MainActivity");
                jc.CallStatic("ShowMsg", "Upgrade");
            }

            // The resolved text is compared with several exact strings, and a match is swapped for
            // fixed replacement text. The comparisons are exact, and one includes a trailing
            // space, so any edit to those asset values stops the swap.
            string loca = Instance.GetLocalizedString(locaId, language);
            if (loca.Equals("您好，欢迎来到 PetHotel！让我们马上开始完成第一个任务吧。"))
            {
                loca = "您好,欢迎进入游戏,让我们开始第一个任务吧";
            }

            if (loca.Equals("看，第一位顾客来了！"))
            {
                loca = "第一个小可爱来了";
            }

            if (loca.Equals("您可以在这里看到所有最新任务！"))
            {
                loca = "在这查看最新任务";
            }

            if (loca.Equals("点按食物，看仓鼠一点点吃掉它们。"))
            {
                loca = "拖动食物到它的饭盒里";
            }

            // This swap applies whatever the current language is, because it matches the resolved
            // value rather than the id.
            if (loca.Equals("Chinchilla"))
            {
                loca = "栗鼠";
            }

            if (loca.Equals("现在您已经掌握了 PetHotel 的基础知识。照顾您的动物，扩大您的 PetHotel！"))
            {
                loca = "你已经掌握了所有玩法,照顾好您的动物吧";
            }

            if (loca.Equals("选择“第 2 级”升级来扩大仓鼠的围场。 "))
            {
                loca = "点击升级仓鼠屋";
            }

            if(loca.Equals("您获得了一个新玩具！点按玩具。"))
            {
                loca = "获得一个新玩具,点击它";
            }

            return loca;
            }
        else throw new System.NullReferenceException();
    }
    
    /// <summary>
    /// The filter is used as a case-insensitive regex against every row id in the asset data, not
    /// against locaStrings. A duplicated row adds its id twice and so doubles its chance. For
    /// example, the filter "^tips\." matches both "Tips.1" and "TIPS.2". The result is null when
    /// nothing matches.
    /// </summary>
    public static string GetRandomLocaID( string filter ) {
        if( !Instance) {
            throw new System.NullReferenceException();
        }
        cachedLocaRandomLocaIds.Clear();
        var data = Instance.Asset.Data;
        foreach (var t in data) {
            string locaID = t.id;
            if( Regex.IsMatch( locaID, filter, RegexOptions.IgnoreCase ) ) {
                cachedLocaRandomLocaIds.Add( locaID );
            }
        }
        if (cachedLocaRandomLocaIds.Count > 0 ) {
            return cachedLocaRandomLocaIds.RandomElement();
        }
        return null;
    }

    public static bool Contains(string locaId, string language = null)
    {
        if (Instance)
            return Instance.ContainsLocalizedString(locaId, language);
        else throw new System.NullReferenceException();
    }

    public static bool ContainsKey(string locaId)
    {
        if (Instance)
            return Instance.ContainsKeyInternal(locaId);
        else throw new System.NullReferenceException();
    }

    /// <summary>
    /// True only when the id is present and its entry is not null. ContainsLocaID checks presence
    /// alone.
    /// </summary>
    private bool ContainsKeyInternal(string locaId)
    {
        LocalizationContent content = null;
        return locaStrings.TryGetValue(locaId, out content) && content != null;
    }

    /// <summary>
    /// Get the localized value for a certain locaId.
    /// </summary>
    /// <param name="locaId">The loca id to get.</param>
    /// <param name="language">If not set to <c>null</c>, this language is return, else the <c>Localizer.CurrentLanguage</c> is used.</param>
    /// <returns>The localization value.</returns>
    public string GetLocalizedString(string locaId, string language = null)
     {
         // A null or empty id returns an empty string and logs no warning.
         if (string.IsNullOrEmpty(locaId))
             return string.Empty;

        string lang = !string.IsNullOrEmpty(language) ? language : currentLanguage;

        // A language listed as ignored is redirected to the default language before lookup.
        if (localizationAsset.Settings.IgnoredLanguages.Contains(lang))
           lang = localizationAsset.Settings.DefaultLanguage;

        if (!string.IsNullOrEmpty(lang))
         {
             LocalizationContent content = null;
            if (locaStrings.TryGetValue(locaId, out content))
             {
                 string value = null;

                // The fallback order is: the requested language's value if it is non-empty,
                // otherwise defaultContent. For example, if English is the default and a row has
                // English "Hello" and German "", a German request returns "Hello".
                if (content.content.TryGetValue(lang, out value))
                     return !string.IsNullOrEmpty(value) ? value : content.defaultContent;
                 else
                     return content.defaultContent;
             }
         }

        // An unknown id, or no language at all, ends here and returns the id itself. Missing keys
        // therefore show as raw ids on screen.
        if (!SuppressWarnings)
            Debug.LogWarning("Missing LocaId: " + locaId);

        return locaId;
     }

    /// <summary>
    /// Determines whether this instance contains the localized value for the specified localization key.
    /// </summary>
    /// <param name="locaId">The localization key.</param>
    /// <param name="language">If not set to <c>null</c>, this language is return, else the <c>Localizer.CurrentLanguage</c> is used.</param>
    /// <returns>If this Localizer contains the key: <c>true</c>, else <c>false</c>.</returns>
    public bool ContainsLocalizedString(string locaId, string language = null)
    {
        // Unlike GetLocalizedString, this never falls back to defaultContent. It is true only when
        // the chosen language holds a non-empty value.
        if (!localizationAsset)
            return false;

        string lang = !string.IsNullOrEmpty(language) ? language : currentLanguage;

        if (localizationAsset.Settings.IgnoredLanguages.Contains(lang))
            lang = localizationAsset.Settings.DefaultLanguage;

        if (!string.IsNullOrEmpty(lang))
        {
            LocalizationContent content = null;
            if (locaStrings.TryGetValue(locaId, out content))
            {
                string value = null;

                if (content.content.ContainsKey(lang) && content.content.TryGetValue(lang, out value))
                    return !string.IsNullOrEmpty(value);
            }
        }

        return false;
    }

    /// <summary>
    /// Does not check the asset or the value, only whether the id was parsed.
    /// </summary>
    public bool ContainsLocaID( string locaId ) {
        LocalizationContent content = null;
        return locaStrings.TryGetValue(locaId, out content);
    }

    public static bool ParseLocalizationAsset(Localizer localizer)
    {
		// Clearing languages first means a failed parse leaves an empty list, while locaStrings
		// keeps whatever it already held.
		localizer.languages = new string[0];

		if(!localizer.localizationAsset) {
			Debug.LogWarning("Localizer.ParseLocalizationAsset: loca asset not set!", localizer);
			return false;
		}

        // parse all loca rows
        HashSet<string> availableLanguages = new HashSet<string>();
        for(int rowCounter = 0; rowCounter < localizer.localizationAsset.Data.Length; rowCounter++)
        {
            var dataRow = localizer.localizationAsset.Data[rowCounter];
            string locaID = dataRow.id;
            LocalizationContent content = null;

            // Rows that share an id merge into one entry, and a later value for the same language
            // overwrites an earlier one.
            if(!localizer.locaStrings.TryGetValue(locaID, out content)) {
                content = new LocalizationContent();
                content.locaId = locaID;
                content.content = new Dictionary<string, string>();
				localizer.locaStrings[locaID] = content;
            }

            if (content != null) {
                // parse all loca row values
                for(int valueCounter = 0; valueCounter < dataRow.values.Length; valueCounter++) {
                    var rowValue = dataRow.values[valueCounter];

                    string language = rowValue.language;
                    string value = rowValue.value;

                    availableLanguages.Add(rowValue.language);

                    // defaultContent is set once, from the first non-empty value in the default
                    // language. For example, rows "A" English "One" then "A" English "Two" leave
                    // content["English"] as "Two" but defaultContent as "One". Because entries
                    // persist, reparsing keeps the old default too.
                    if (language.Equals(localizer.localizationAsset.Settings.DefaultLanguage) 
                        && string.IsNullOrEmpty(content.defaultContent)
                        && !string.IsNullOrEmpty(value))
                         content.defaultContent = value;

                    content.content[language] = value;
                }
            }
        }

        // The array follows HashSet enumeration order, not the order of the rows.
        localizer.languages = availableLanguages.ToArray();

		return true;
    }

	public void InitializeData()
	{
        // If parsing fails, currentLanguage and the font mapping stay untouched and
        // IsDataInitialized remains false.
        if(ParseLocalizationAsset(this))
        {
            // set startup language
            if (localizationAsset.Settings.Automatic)
            {
                // Enum names such as "English" or "German" are used directly as language keys, so
                // the asset's language names must match them. Otherwise lookups fall back to
                // defaultContent.
                string systemLang = Application.systemLanguage.ToString();

                if (localizationAsset.Settings.IgnoredLanguages != null &&
                    localizationAsset.Settings.IgnoredLanguages.Contains(systemLang))
                    currentLanguage = localizationAsset.Settings.DefaultLanguage;
                else
                    currentLanguage = systemLang;
            }
            else
                currentLanguage = localizationAsset.Settings.DefaultLanguage;

            // parse language font mapping
            int fontMappingLen = localizationAsset.Settings.LanguageFontMapping.Length;
            for (int fontMappingCounter = 0; fontMappingCounter < fontMappingLen; fontMappingCounter++)
            {
                FontLocalization fontLoc = localizationAsset.Settings.LanguageFontMapping[fontMappingCounter];

                // Only the first mapping entry for a font records its current replacement as the
                // default. Later entries, and later calls to InitializeData, only add or overwrite
                // languages.
                if (!fontMapping.ContainsKey(fontLoc.font))
                {
                    fontMapping[fontLoc.font] = new Dictionary<string, FontReference>();
                    defaultFonts[fontLoc.font] = fontLoc.font.replacement;// remember the default font
                }

                for (int replacementCounter = 0; replacementCounter < fontLoc.replacements.Length; replacementCounter++)
                {
                    var fontReplacement = fontLoc.replacements[replacementCounter];
                    fontMapping[fontLoc.font][fontReplacement.language] = fontReplacement;
                }
            }

            IsDataInitialized = true;
        }
	}

    protected override void OnAwake()
    {
        base.OnAwake();
        // Data is initialized first so PerformLocalization has a language and a font mapping to
        // apply.
        InitializeData();
        PerformLocalization();
    }

    protected override void OnEnable()
    {
        // This is a fix for when the Editor re-loads after script recompiling
        // the awake call occurs on a deactivated object and future calls of Get fail with a null reference exception.
        base.OnEnable();
        // Only in edit mode with no instance is Awake rerun to rebuild the data.
        if (!Application.isPlaying && Instance == null)
            Awake();
    }

    private void UpdateFontReferences()
    {
        // Resolves the language the same way GetLocalizedString does: an ignored language becomes
        // the default language.
        string language = CurrentLanguage;
        
        if (localizationAsset.Settings.IgnoredLanguages.Contains(language))
            language = localizationAsset.Settings.DefaultLanguage;

        if (!string.IsNullOrEmpty(language))
        {
            foreach (var fontloc in fontMapping)
            {
                UIFont uiFont = fontloc.Key;
                if ((fontloc.Value != null))
                {
                    FontReference value = null;

                    if (fontloc.Value.TryGetValue(language, out value))
                    {
                        // A language entry whose reference is null leaves the current replacement
                        // as it is. It neither swaps in a new font nor restores the default.
                        if (value != null && value.reference)
                            uiFont.replacement = value.reference;
                    }
                    else
                    {
                        // A language with no entry for this font gets the replacement remembered
                        // in defaultFonts.
                        UIFont defaultFont = null;
                        if (defaultFonts.TryGetValue(fontloc.Key, out defaultFont) && defaultFont != null)
                            uiFont.replacement = defaultFont;// use default font
                    }
                }
            }
        }
    }

    public void PerformLocalization()
    {
        // Called from OnAwake and from the CurrentLanguage setter. Fonts are updated even outside
        // play mode.
        UpdateFontReferences();

        // We don't need to (and really shouldn't) call this when not in play mode.
        if (Application.isPlaying)
            UIRoot.Broadcast("OnLocalize", this);
    }

    protected override void OnApplicationQuit()
    {
        base.OnApplicationQuit();// call base before calls to resources!
        // Every mapped font ends with the replacement it had before this Localizer first changed
        // it, whatever language is active.
        foreach (var fontloc in fontMapping)
        {
            UIFont uiFont = fontloc.Key;
            if ((fontloc.Value != null))
            {
                UIFont defaultFont = null;
                if (defaultFonts.TryGetValue(fontloc.Key, out defaultFont) && defaultFont != null)
                    uiFont.replacement = defaultFont;// use default font
            }
        }
    }

    /// <summary>
    /// Text for one loca id: content maps language to value, and defaultContent is the fallback
    /// taken from the default language.
    /// </summary>
    public class LocalizationContent
    {
        /// <summary>
        /// Starts empty so that a row without a default-language value falls back to an empty
        /// string rather than null.
        /// </summary>
        public string defaultContent = string.Empty;
        public string locaId;
        public Dictionary<string, string> content;
    }
}
