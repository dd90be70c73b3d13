/*
 * Sets a flag while an object tagged "Player" is inside this trigger, and clears it when that
 * object leaves. Other objects entering or leaving do not change the flag.
 */
using UnityEngine;

public class DetectPlayer : MonoBehaviour
{
    public bool playerInRange;

    // Start is called before the first frame update
    void Start()
    {
        playerInRange = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            playerInRange = false;
        }
    }
}
