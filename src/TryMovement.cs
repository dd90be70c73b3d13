/*
 * Tutorial objective that completes once the player has pressed forward, back, left and right at
 * least once. Each new direction adds a distinct power of two to a sprite index starting at 2, so
 * the button prompt shows which directions are done. Pressing the same direction again changes
 * nothing.
 */
using UnityEngine;

public class TryMovement : Objective
{
    [SerializeField]
    private bool forwardMovement;
    [SerializeField]
    private bool backwardMovement;
    [SerializeField]
    private bool leftMovement;
    [SerializeField]
    private bool rightMovement;
    [SerializeField]
    private ButtonPrompt button;

    /// <summary>
    /// The increments 1, 2, 4 and 8 give every set of pressed directions its own index from 2 to
    /// 17. For example, W then D gives 2+1+8 = 11, and all four give 17.
    /// </summary>
    private int wIncrease = 1;
    private int aIncrease = 2;
    private int sIncrease = 4;
    private int dIncrease = 8;

    private int startIndex = 2;
    private int currentIndex = 2;
    private void checkForwardMovement()
    {
        if (Input.GetAxisRaw("Vertical") > 0 && !forwardMovement)
        {
            forwardMovement = true;
            currentIndex += wIncrease;
            button.setSprite(currentIndex);
        }
    }

    private void checkLeftMovement()
    {
        if (Input.GetAxisRaw("Horizontal") < 0 && !leftMovement)
        {
            leftMovement = true;
            currentIndex += aIncrease;
            button.setSprite(currentIndex);
        }
    }

    private void checkBackwardMovement()
    {
        if (Input.GetAxisRaw("Vertical") < 0 && !backwardMovement)
        {
            backwardMovement = true;
            currentIndex += sIncrease;
            button.setSprite(currentIndex);
        }
    }

    private void checkRightMovement()
    {
        if (Input.GetAxisRaw("Horizontal") > 0 && !rightMovement)
        {
            rightMovement = true;
            currentIndex += dIncrease;
            button.setSprite(currentIndex);
        }
    }

    public override void declareObjective()
    {
        button.toggleBigLock();
        button.enable(startIndex);
    }

    public override void checkCompletion()
    {
        checkLeftMovement();
        checkRightMovement();
        checkForwardMovement();
        checkBackwardMovement();
        // Completion is tested after the four checks in the same frame, so the last direction both
        // updates the sprite and completes the objective.
        if (forwardMovement && backwardMovement && leftMovement && rightMovement)
        {
            completeObjective();
        }
    }

    public override void completeObjective()
    {
        completed = true;
        button.toggleBigLock();
        button.disable();
    }

    // Start is called before the first frame update
    void Start()
    {
        // The serialized button is replaced by the ButtonPrompt singleton before the prompt is
        // shown.
        button = ButtonPrompt.getInstance();
        declareObjective();
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while paused, so directions pressed in the pause menu do not count.
        if (GameManager.gamePaused)
        {
            return;
        }
        checkCompletion();
    }
}
