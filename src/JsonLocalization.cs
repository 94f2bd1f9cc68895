/*
 * Serves localized strings from one JSON resource whose parallel arrays Key, Chinese and English
 * are flattened into a dictionary keyed as key + "__" + language. The dictionary is built on the
 * first GetLanText call. The active language is cached in _currentLan after it is read from
 * PlayerPrefs, and SetUseLan updates both the cache and the saved choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonLocalization  {

	public  static string DefaultLan = "English";//Chinese  English

	[System.Serializable]
	public class TempLoadColsInfo
	{
		/// <summary>
		/// The three arrays are read together by index, so Chinese and English need at least as
		/// many entries as Key.
		/// </summary>
		public string[] Key;

		public string[] Chinese;

		public string[] English;

	}

	protected static Dictionary<string, string> _dict;
	
	
	public static void LoadAndInit()
	{
        _dict = new Dictionary<string, string>();

        TextAsset ta = Resources.Load("Localization/LocalizationJson") as TextAsset;
		TempLoadColsInfo data = JsonUtility.FromJson<TempLoadColsInfo> (ta.text);
        for (int i = 0; i < data.Key.Length; i++)
        {
            string keyChinese = data.Key[i] + "__Chinese";
            // Dictionary.Add throws on a repeated key, so a duplicate entry in Key makes loading
            // fail.
            _dict.Add(keyChinese, data.Chinese[i]);

            string keyEnglish = data.Key[i] + "__English";
            _dict.Add(keyEnglish, data.English[i]);
        }
    }

    protected static string _currentLan = string.Empty;

    /// <summary>
    /// для зміни по ходу гри - зчитати збережений варіант
    /// </summary>
    public static void ResetCurrentLan()
    {
        _currentLan = PlayerPrefs.GetString("LocalizationLanguage", DefaultLan);
    }

    /// <summary>
    /// поточна мова 
    /// </summary>
    public static string GetUseLan()
    {
        if (string.IsNullOrEmpty(_currentLan))
        {
            _currentLan = PlayerPrefs.GetString("LocalizationLanguage", DefaultLan);
        }
        return _currentLan;
    }
    /// <summary>
    /// змінити поточну мову та зберегти
    /// </summary>
    public static void SetUseLan(string lan)
    {
        _currentLan = lan;
        PlayerPrefs.SetString("LocalizationLanguage", lan);
    }

    /// <summary>
    /// отримати слово для поточної мови
    /// </summary>
    /// <param name="replaceParams">параметри в рядку замінюються {{0}} та {{1}}</param>
    public static string GetLanText(string key, params string[] replaceParams)
    {
        if (_dict == null)
        {
            LoadAndInit();
        }
        key = key.Trim();
        // For key "word_level" in English, this looks up "word_level__English"; a language other
        // than Chinese or English never matches.
        string wordKey = key + "__" + GetUseLan();
        if (_dict.ContainsKey(wordKey))
        {
            string tempRet = _dict[wordKey];
            if (replaceParams != null)
            {
                for (int i = 0; i < replaceParams.Length; i++)
                {
                    if (replaceParams[i] == null)
                    {
                        continue;
                    }
                    // Placeholders use double braces, so parameter 0 replaces every "{{0}}"; a
                    // null parameter leaves its placeholder in the text.
                    tempRet = tempRet.Replace("{{" + i + "}}", replaceParams[i]);
                }
            }

            return tempRet;
        }

        // A missing key returns the literal "_null_" instead of throwing.
        return "_null_";
    }
}
