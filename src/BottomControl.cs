/*
 * Button handler that toggles all game audio on or off through AudioManager.
 */
using UnityEngine;

public class BottomControl : MonoBehaviour
{
    public  void OnClickSetVolum()
    {
        AudioManager.Instance.Stop();
    }
}
