/*
 * Serializable shapes that JsonUtility fills from the shop JSON, with the items under Values.
 */
using UnityEngine;

[System.Serializable]
public class ShopList
{
    public shopItemInfo[] Values;
}

[System.Serializable]
public class shopItemInfo
{
    public string icon;
    public string text;
    public int price;
    public int stock;
    public int desc_id;
    public int reject_id;
}
