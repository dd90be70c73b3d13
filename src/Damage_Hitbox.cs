using UnityEngine;

/**
 * Apply damage to anything who enters it's collider, and is tagged "Player".
 */
public class Damage_Hitbox : MonoBehaviour
{
    /// <summary>
    /// Passes this object's own tag to Damage as the source, along with 0 as the third argument.
    /// </summary>
    [SerializeField] private int _attackDamage = 1; //How much damage to deal
    [SerializeField] private PlayerCombat _player; //The player
    
    // Start is called before the first frame update
    void Start()
    {
        // Throws at Start if no object is tagged "Player" or it has no PlayerCombat.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /**
     * When something enters the trigger
     */
    void OnTriggerEnter(Collider other)
    {
        //If it's tagged with Player
        if (other.CompareTag("Player"))
        {
            Debug.Log("Jump time");
            // Deals damage once per entry, so a player standing still inside the active hitbox is
            // not hit again.
            _player.Damage(_attackDamage, tag, 0f); //Deal damage to the player
        }
    }
}
