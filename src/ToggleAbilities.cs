using UnityEngine;

/// <summary>
/// Unlocks each checked ability every frame, so a checked box keeps the ability on for as long as
/// this object is active.
/// </summary>
public class ToggleAbilities : MonoBehaviour
{
    [SerializeField]
    private bool toggleJump;
    [SerializeField]
    private bool toggleAttack;

    [SerializeField]
    private bool toggleCharge;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(toggleAttack)
        {
            PlayerUnlocks.activateSmack();
        }

        if (toggleCharge)
        {
            PlayerUnlocks.activateCharge();
        }

        if (toggleJump)
        {
            PlayerUnlocks.activateHighJump();
        }
    }
}
