/*
 * Keeps a respawn point for the object it sits on and rescues it after a fall. Every checkInterval
 * seconds it either teleports the object back to the last safe position, if it is below minHeight,
 * or records its position as the new safe one while it touches ground. Collision callbacks keep
 * the grounded flag current between checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CheckpointManager : MonoBehaviour
{

    public int checkInterval;
    public int minHeight;
    private Transform player;
    private Vector3 lastSafePosition;
    private bool needsCheck;
    private bool grounded;

    // Start is called before the first frame update
    void Start()
    {
        player = transform;
        needsCheck = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (needsCheck)
        {
            CheckPosition();
        }
    }

    private void CheckPosition() 
    {

        // Cleared before the coroutine starts so Update cannot start a second timer while one is
        // already pending.
        needsCheck = false;

        // Before any grounded check has succeeded, lastSafePosition is still (0,0,0), so an early
        // fall sends the object to the world origin.
        if (player.position.y < minHeight)
        {
            //reset player position back to safe position
            player.position = lastSafePosition;
        } else if (grounded)
        {
            lastSafePosition = player.position;
        }

        //start timer for next check
        StartCoroutine(WaitForTime());

    }

    private IEnumerator WaitForTime()
    {
        yield return new WaitForSeconds(checkInterval);
        needsCheck = true;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Trap colliders count as ground, so a safe position can be recorded while standing on a
        // trap.
        if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Trap")
        {
            grounded = true;
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Trap")
        {
            grounded = false;
        }
    }

}
