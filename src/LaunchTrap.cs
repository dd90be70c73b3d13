using UnityEngine;

/// <summary>
/// Both trap methods are empty, so entering this trap has no effect.
/// </summary>
public class LaunchTrap : MonoBehaviour, TrapBehavior
{
    public void ActivateTrap()
    {
    }

    public void DeactivateTrap()
    {
    }

    /**
     * Launch trap activated when player enters
     */
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ActivateTrap();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
