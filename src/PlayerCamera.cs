/*
 * Orbits the camera around a followed object on a sphere of radius Radius. Horizontal input
 * changes the azimuth _theta, while PHI is the angle measured down from vertical. After placing
 * the camera it casts a ray from the object toward the camera on the camera-collider layer and
 * pulls the camera inward when something is in the way.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    [Header("Camera Parameters")]
    [Tooltip("Object for camera to follow")]
    public GameObject ObjectToFollow;
    [Tooltip("Vertical angle of camera")]
    public float PHI;
    [Tooltip("Radius from object")]
    public float Radius;

    [SerializeField]
    private float _cameraRotateSpeed;
    [SerializeField]
    private float _lowerVertLimit;
    [SerializeField]
    private float _upperVertLimit;
    private float _theta;
    private float _currentRadius;
    
    // Add this to the main script for attached scripts to access:
    public static PlayerCamera getInstance()
    {
        return instance;
    }

    // Add this to the main script for attached scripts to access:
    private static PlayerCamera instance;
    
    // Add this to the Awake function:
    private void Awake()
    {
        instance = this;
    }
    

    private const int LAYER_CAMERACOLLIDERS = 6;

    public void MoveCamera(float horizontal, float vertical)
    {
        // _theta is wrapped into [0, 2π). For example, 6.4 becomes about 0.117, so it never grows
        // without bound.
        _theta -= horizontal * _cameraRotateSpeed;
        if (_theta >= 2 * Mathf.PI)
        {
            _theta -= 2 * Mathf.PI;
        } else if (_theta < 0)
        {
            _theta += 2 * Mathf.PI;
        }

        transform.eulerAngles = new Vector3(90 - (PHI * Mathf.Rad2Deg), 270 - (_theta * Mathf.Rad2Deg), 0);

        // Spherical to Cartesian conversion. With PHI = π/2 the height offset Radius*cos(PHI) is
        // 0, so the camera sits level with the object, and the rotation on the line above tilts it
        // 0 degrees.
        float x = ObjectToFollow.transform.position.x + Radius * Mathf.Cos(_theta) * Mathf.Sin(PHI);
        float y = ObjectToFollow.transform.position.y + Radius * Mathf.Cos(PHI);
        float z = ObjectToFollow.transform.position.z + Radius * Mathf.Sin(_theta) * Mathf.Sin(PHI);

        transform.position = new Vector3(x, y, z);
        RaycastHit hit;
        // The layer mask 1 << 6 restricts the ray to colliders on layer 6, and the ray length
        // Radius matches the orbit distance.
        if (Physics.Raycast(ObjectToFollow.transform.position, (transform.position - ObjectToFollow.transform.position).normalized, out hit, Radius, 1 << LAYER_CAMERACOLLIDERS))
        {
            // The camera is placed 1.5 units past the hit point toward the followed object, so it
            // ends inside the blocking geometry's near side rather than behind it.
            transform.position = hit.point + 1.5f * (hit.point - transform.position).normalized;
        }
    }
}
