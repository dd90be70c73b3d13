using UnityEngine;

//for the button at the start of the game, open the door when pressed
public class TutorialButton : MonoBehaviour
{
    // Attach the Door from the previous level to this:
    [SerializeField]
    private Animator _theDoor;

    // Attach the Blue Floor Panel Material here:
    [SerializeField]
    private Material _buttonMat;

    [SerializeField]
    private Color _pressed;

    [SerializeField]
    private Color _primed;
    private bool _buttonPressed;
    private static TutorialButton instance;
    /// <summary>
    /// Static, so readiness persists across scene reloads while the instance is replaced.
    /// </summary>
    private static bool readyToPress = false;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Collision?");
        // Check if something collided and if it's the player, if so set the button and door as pressed
        if (readyToPress & other.CompareTag("Player") && !_buttonPressed)
        {
            _buttonPressed = true;
            _theDoor.SetTrigger("ButtonPressed");
            _buttonMat.color = _pressed;
        }
    }

    /// <summary>
    /// Needs an instance in the scene; with none, the call throws.
    /// </summary>
    public static void toggleReady()
    {
        readyToPress = true;
        instance.primeButton();
    }

    public void primeButton()
    {
        _buttonMat.color = _primed;
        
    }
}
