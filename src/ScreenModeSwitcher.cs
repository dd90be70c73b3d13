/*
 * Button handlers that switch between fullscreen and windowed mode through Screen.fullScreen.
 */
using UnityEngine;

public class ScreenModeSwitcher : MonoBehaviour {

    public void OnClickFullScreene (){
        Screen.fullScreen = true;
    }
    
    public void OnClickWindowing(){
        Screen.fullScreen = false;
    }
}
