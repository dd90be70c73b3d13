/*
 * Reads Unity's input axes and buttons each frame and turns them into calls on PlayerMovement,
 * PlayerCamera and PlayerCombat, and into Animator flags. While movement is unlocked and the game
 * isn't paused, Update steers, turns the camera, builds charge, applies gravity, then handles
 * crouch, jump and attack in that order. ChargeVal and Charged live on PlayerMovement and are
 * cleared here after an attack.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PlayerInput : MonoBehaviour
{
    public PlayerCombat playerCombat;
    public PlayerMovement playerMovement;
    public PlayerCamera playerCamera;
    public Animator playerAnimator;

    // Start is called before the first frame update
    void Start()
    {
        // Locks the cursor for camera control; references not set in the Inspector fall back to
        // each class's static instance, but playerAnimator has no fallback.
        Cursor.lockState = CursorLockMode.Locked;
        if (!playerCombat)
        {
            playerCombat = PlayerCombat.getInstance();
        }
        if (!playerCamera)
        {
            playerCamera = PlayerCamera.getInstance();
        }

        if (!playerMovement)
        {
            playerMovement = PlayerMovement.getInstance();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Returning early also skips Fall, so gravity isn't applied while locked or paused.
        if(playerMovement.Locked || GameManager.gamePaused)
        {
            return;
        }
        // Move and Charge run before the crouch button is read below, so they see the previous
        // frame's Crouching value.
        CheckPlayerMovement();
        CheckPlayerCamera();

        //check if charge is allowed before assigning charge value - to avoid charging if player doesnt have upgrade
        if (PlayerUnlocks.hasCharge){
            playerMovement.Charge();
        }
       
        playerMovement.Fall();

        if (Input.GetButton("Crouch")) {
            playerMovement.Walking = true;
            playerMovement.Crouching = true;
            // Runs after CheckPlayerMovement, so crouching overrides the Walking animation set
            // there this frame.
            playerAnimator.SetBool("Walking", false);
            playerAnimator.SetBool("Crouching", true);
            playerMovement.Crouch();
        }
        else
        {
            playerMovement.Crouching = false;
            playerAnimator.SetBool("Crouching", false);
            // Releasing crouch stops the charging animation; ChargeVal itself is left to
            // PlayerMovement.Charge.
            playerAnimator.SetBool("Charging", false);
        }

        if (Input.GetButtonDown("Jump"))
        {
            playerMovement.Jump();
        }
        if (Input.GetButtonDown("Fire1"))
        {
            // In a long jump only a full charge attacks; an uncharged press does nothing.
            if (playerMovement.LongJumping)
            {
                if (playerMovement.Charged)
                {
                    Debug.Log("charge attack");
                    StartCoroutine(ChargeAttackAnim());
                    
                    playerCombat.ChargedAttack();
                    playerMovement.ChargeVal = 0;
                    playerMovement.Charged = false;
                    playerAnimator.SetBool("Charged", false);
                }
            }
            else
            {
                // A normal attack also discards any stored charge.
                playerCombat.Attack();
                playerMovement.ChargeVal = 0;
                playerMovement.Charged = false;
                playerAnimator.SetBool("Charged", false);
            }
        }
    }
    /// <summary>
    /// Turns the player by deltaTime radians, in degrees, every 0.1 s until the summed deltaTime
    /// reaches 2π, one full spin.
    /// </summary>
    public IEnumerator ChargeAttackAnim()
    {
        float rotation = 0;
        // Example: at 60 fps each step turns about 0.95 degrees and adds 0.0167, so a full turn
        // takes about 377 steps, roughly 38 seconds of 0.1 s waits.
        while (rotation < 2 * Mathf.PI)
        {
            transform.Rotate(0, Time.deltaTime * Mathf.Rad2Deg, 0, Space.Self);
            rotation += Time.deltaTime;
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }

    public void CheckPlayerMovement()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        if (horizontal != 0 || vertical != 0)
        {
            playerAnimator.SetBool("Walking", true);
            playerMovement.Move(horizontal, vertical);
        }
        else
        {
            playerAnimator.SetBool("Walking", false);
        }
    }

    public void CheckPlayerCamera() {
        float cameraHorizontal = Input.GetAxisRaw("C-Horizontal");
        float cameraVertical = Input.GetAxisRaw("C-Vertical");

        // Unlike movement, the camera gets its axes every frame, including zeros.
        playerCamera.MoveCamera(cameraHorizontal, cameraVertical);
    }

    /// <summary>
    /// Sprint sets the faster speed on press and ResetSpeed restores the original on release, which
    /// also drops any AddSlowFactor slowdown.
    /// </summary>
    public void CheckSprint() {
        if (Input.GetButtonDown("Sprint")) {
            playerMovement.Sprint();
        }
        else if (Input.GetButtonUp("Sprint")) {
            playerMovement.ResetSpeed();
        }
    }
    

}
