using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Spins the guide's marker and bobs it between the two local heights.
/// </summary>
public class ExclamationPoint : MonoBehaviour
{
    [SerializeField]
    private float rotationAngle;
    [SerializeField]
    private float rotationSpeed;
    [SerializeField]
    private float _hoverMaxY = 4.5f;
    [SerializeField]
    private float _hoverMinY = 2.5f;
    [SerializeField]
    private float _hoverSpeed = 0.2f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        rotateObject();
        pickupHover();
    }

    private void rotateObject()
    {
        transform.Rotate(Vector3.up, rotationAngle * rotationSpeed);
    }

    private void pickupHover()
    {
        // If exceeds the horizon and still heads away from it:
        if (transform.localPosition.y >= _hoverMaxY && _hoverSpeed > 0 || transform.localPosition.y <= _hoverMinY && _hoverSpeed < 0)
        {
            // Reverse the Translation direction:
            _hoverSpeed = -_hoverSpeed;
        }
        transform.Translate(Vector3.up * _hoverSpeed * Time.deltaTime);
    }
}
