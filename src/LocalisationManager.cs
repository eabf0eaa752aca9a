/*
 * Holds the localisation table and looks up text by key. LocCollection and LocalisationItem match
 * the JSON layout read by JsonUtility. LocalisationManager fills a static dictionary on first use,
 * and GetString picks the column for the device language.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocCollection
{
    /// <summary>
    /// JsonUtility fills this list only when the JSON array is named LocData.
    /// </summary>
    public List<LocalisationItem> LocData;
}

[System.Serializable]
public class LocalisationItem
{
    public string Key;
    public string English;
    public string French;
    public string Italian;
    public string German;
    public string Spanish;
    public string Japanese;
    public string Korean;
    public string TradChinese;
    public string SimpChinese;
    public string Brazilian;
    public string Portuguese;
    public string Russian;
    public string Turkish;


    public string Arabic;
    public string Dutch;
}

/// <summary>
/// Text by key from the shipped localisation data (Resources/Localisation), in the device's
/// language with English as the fallback; a missing key answers with the key itself.
/// </summary>
public class LocalisationManager : MonoBehaviour
{
    private static Dictionary<string, LocalisationItem> allItems;

    private static Dictionary<string, LocalisationItem> GetItems()
    {
        // Loaded once and shared by every manager.
        if (allItems == null)
        {
            allItems = new Dictionary<string, LocalisationItem>();
            TextAsset asset = Resources.Load<TextAsset>("Localisation");
            // allItems is assigned before the asset is read, so if reading or parsing throws,
            // later calls find an empty table and return keys unchanged.
            LocCollection collection = JsonUtility.FromJson<LocCollection>(asset.text);
            foreach (LocalisationItem item in collection.LocData)
            {
                // Indexer assignment means a duplicate Key does not throw; the later entry
                // replaces the earlier one.
                allItems[item.Key] = item;
            }
        }

        return allItems;
    }

    public string GetString(string key)
    {
        LocalisationItem item;
        // A null key returns null without a lookup.
        if (key == null || !GetItems().TryGetValue(key, out item))
        {
            return key;
        }

        string text = GetTextInLanguage(item, Application.systemLanguage);
        // Even when the key exists, an empty cell for the device language counts as missing.
        if (string.IsNullOrEmpty(text))
        {
            text = item.English;
        }

        return text;
    }

    public string GetFormattedString(string key, params object[] args)
    {
        // The looked-up text is the format string, so "{0} hours" with 5 gives "5 hours"; a
        // placeholder index beyond the supplied args makes string.Format throw.
        return string.Format(GetString(key), args);
    }

    private string GetTextInLanguage(LocalisationItem item, SystemLanguage language)
    {
        // Chinese and ChineseSimplified both read SimpChinese, and any language without a case
        // here reads the English column.
        switch (language)
        {
            case SystemLanguage.French:
                return item.French;
            case SystemLanguage.Italian:
                return item.Italian;
            case SystemLanguage.German:
                return item.German;
            case SystemLanguage.Spanish:
                return item.Spanish;
            case SystemLanguage.Japanese:
                return item.Japanese;
            case SystemLanguage.Korean:
                return item.Korean;
            case SystemLanguage.ChineseTraditional:
                return item.TradChinese;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                return item.SimpChinese;
            case SystemLanguage.Portuguese:
                return item.Portuguese;
            case SystemLanguage.Russian:
                return item.Russian;
            case SystemLanguage.Turkish:
                return item.Turkish;
            case SystemLanguage.Arabic:
                return item.Arabic;
            case SystemLanguage.Dutch:
                return item.Dutch;
            default:
                return item.English;
        }
    }
}
