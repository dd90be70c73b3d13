using UnityEngine;

/// <summary>
/// Keeps the camera facing its focus each frame.
/// </summary>
public class CameraTilt : MonoBehaviour
{
    public Transform cameraFocus;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(cameraFocus, Vector3.up);
    }
}
