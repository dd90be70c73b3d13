/*
 * JSON shape for the map list: a top-level object whose Values array holds one entry per map.
 */
using UnityEngine;

[System.Serializable]
public class MapList
{
    public mapInfo[] Values;
}

[System.Serializable]
public class mapInfo
{
    public string icon;
    public string text;
    public int goldcarrots;
    public int carrots;
    public int cabbages;
}
