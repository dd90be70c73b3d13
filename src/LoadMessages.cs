using UnityEngine;
using TMPro;

[System.Serializable] 
public class ListItem
{
    /// <summary>
    /// Field names match JSON keys, so they must not be renamed; GameManager.mapInfo.Values is read
    /// as this array.
    /// </summary>
    public messageInfo[] Values;
}


[System.Serializable] 
public class messageInfo
{
    public string icon;
    public string text;
}
