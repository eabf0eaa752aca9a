using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocCollection
{
    /// <summary>
    /// Serializable so JSON entries can fill it. Field names must match the data's keys exactly.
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
