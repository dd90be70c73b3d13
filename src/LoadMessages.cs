using UnityEngine;
using TMPro;

[System.Serializable] 
public class MessageList
{
    /// <summary>
    /// Field names match JSON keys, so they must not be renamed; MesgBox.mesgInfo.Values is read as
    /// this array.
    /// </summary>
    public messageInfo[] Values;
}


[System.Serializable] 
public class messageInfo
{
    public string icon;
    public string text;
}
