/*
 * A name and clip pair, marked Serializable so Unity can edit it in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
}
