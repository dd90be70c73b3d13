using UnityEngine;

/**
 * Slow Trap - Slows the player's movement while they're in it
 */
public class SlowTrap : MonoBehaviour, TrapBehavior
{
    /**
     * The amount to slow the player down
     * So 0.5 = 50% slower
     * and 1.0 = 100% slower
     * greater than 1.0 means player can basically take zero steps
     */
    [SerializeField] private float _slowFactor = 0.5f;
    /// <summary>
    /// Seconds the slow stays on after the player leaves the trigger.
    /// </summary>
    [SerializeField] private float _lingeringDuration = 0.6f;
    
    [SerializeField]
    private PlayerMovement _playerMovement; //The player's movement component

    // Start is called before the first frame update
    void Start()
    {
        
        //If no player movement has been assigned, find a GameObject with the tag "Player" and get it's component
        if (!_playerMovement)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player != null)
            {
                _playerMovement = player.GetComponent<PlayerMovement>();
            }
            else
            {
                Debug.LogError("Slow Trap could not find Player");
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            CancelInvoke("DeactivateTrap");
            ActivateTrap();
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            // Re-entering within this time cancels the queued DeactivateTrap.
            Invoke("DeactivateTrap", _lingeringDuration);
        }
    }

    public void ActivateTrap()
    {
        // Throws if Start could not find the player's PlayerMovement.
        _playerMovement.AddSlowFactor(_slowFactor);
    }

    public void DeactivateTrap()
    {
        _playerMovement.ResetSpeed();
    }
    
}
