using UnityEngine;

/**
 * Damaging trap - deals damage to player
 */
public class DamageTrap : MonoBehaviour, TrapBehavior
{
    /// <summary>
    /// The player must still be inside the trigger when this delay ends, or the trap returns to
    /// idle without striking.
    /// </summary>
    [SerializeField] private float _attackDelay = 0.7f; //How long until the trap will deal damage
    [SerializeField] private float _hitboxDuration = 0.2f; //How long until the trap stops dealing damage

    [SerializeField] private Renderer _trapRenderer; //The renderer of the trap
    [SerializeField] private Color _colorIdle; //The idle color of the trap
    [SerializeField] private Color _colorAlert; //What color the trap is during the charging up stage
    [SerializeField] private Color _colorAttack; //What color the trap is during the attacking stage

    [SerializeField] private bool _inTrap = false; //If the target is in the trap

    [SerializeField] private GameObject _attackHitbox; //Hitbox which deals the damage
    
    // Start is called before the first frame update
    void Start()
    {
        //If no hitbox has been assigned, find the child named "Trap_Hitbox" and assign it
        if (!_attackHitbox)
        {
            // Throws if there is no child named "Trap_Hitbox".
            _attackHitbox = transform.Find("Trap_Hitbox").gameObject;
        }

        //If no render has been assigned, find the one attached to this GameObject and assign it
        if (!_trapRenderer)
        {
            _trapRenderer = gameObject.GetComponent<Renderer>();
        }
        
        //Set idle renderer color
        _trapRenderer.material.color = _colorIdle;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /**
     * Called when target enters trap hitbox
     */
    void OnTriggerEnter(Collider other)
    {
        //If object is tagged with "Player"
        if (other.CompareTag("Player"))
        {
            _trapRenderer.material.color = _colorAlert; //Change render to alert render
            _inTrap = true; //Mark as in trap
            // Each entry schedules its own strike, so leaving and re-entering within the delay can
            // queue more than one strike.
            Invoke("ActivateTrap", _attackDelay); //Call attack function after certain amount of time
        }
    }

    /**
     * Called when target leaves trap hitbox
     */
    void OnTriggerExit(Collider other)
    {
        //If object is tagged with "Player"
        if (other.CompareTag("Player"))
        {
            _inTrap = false; //Mark as not in trap
        }
    }

    /**
     * Attack function
     */
    public void ActivateTrap()
    {
        // Only the player's state when the delay ends matters; leaving and coming back in before
        // then still triggers the strike.
        if (_inTrap) //Only attack if target is in trap
        {
            _trapRenderer.material.color = _colorAttack; //Change render to attack render
            _attackHitbox.SetActive(true); //Enable damage hitbox
            Invoke("DeactivateTrap", _hitboxDuration); //Disable hitbox after certain amount of time
        }
        else //If target not in trap
        {
            DeactivateTrap(); //Return to idle mode
        }
    }

    /**
     * Return to idle state
     */
    public void DeactivateTrap()
    {
        _trapRenderer.material.color = _colorIdle; //Change renderer back to idle
        _attackHitbox.SetActive(false); //Disable hitbox
    }
}
