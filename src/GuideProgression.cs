using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the tutorial: each chat shows a message, then adds the objective tied to it.
/// </summary>
public class GuideProgression : MonoBehaviour
{
    private static GuideProgression instance;
    [SerializeField]
    private GameObject exclamationPoint; //object icon representing when player can interact
    [SerializeField]
    private MesgBox box; //the message box that will display the message
    [SerializeField]
    private ButtonPrompt button;
    private bool canChat = true; // Only chat with the guide when ready to chat
    [SerializeField]
    private int startMessageIndex = 7;
    /// <summary>
    /// Static, so progress survives scene reloads; the larger of it and the start index wins.
    /// </summary>
    public static int savedMessageIndex = 7;
    [SerializeField]
    private int currentMessageIndex; // the current index of the message box
    [SerializeField]
    private List<Objective> objectives;

    void Awake()
    {
        instance = this;
        exclamationPoint.SetActive(false);
        currentMessageIndex = Mathf.Max(savedMessageIndex, startMessageIndex);
    }

    public static GuideProgression getInstance()
    {
        return instance;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!box)
        {
            box = MesgBox.getInstance();
        }

        if (!button)
        {
            button = ButtonPrompt.getInstance();
        }

        canChat = false;
        // First visit starts with movement; a reload steps back one message so the last one is
        // replayed.
        if (currentMessageIndex == startMessageIndex)
        {
            objectives.Add(gameObject.AddComponent<TryMovement>());
        }
        else
        {
            currentMessageIndex -= 1;
            //bring out the key
            TutorialButton.toggleReady();
            readyToChat();
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Objective objective in objectives)
        {
            if (objective.isComplete())
            {
                objective.enabled = false;
                readyToChat();
                // Removing inside foreach invalidates the enumerator, hence the break; one
                // objective finishes per frame.
                objectives.Remove(objective);
                break; //the list was modified, so stop iterating
            }
        }
    }

    private void readyToChat()
    {
        canChat = true;
        exclamationPoint.SetActive(true);
    }

    public static void interactWithGuide()
    {
        instance.interactionOptions();
    }

    private void interactionOptions() //f pressed and is square over npc
    {
        if (canChat)
        {
            nextMessage();
            exclamationPoint.SetActive(false);
        }
        else if (!canChat)
        {
            // While locked, the message just before the tutorial start is shown as a reminder.
            box.openMessage(startMessageIndex - 1); // message before the first one for tutorial
        }
    }

    private void nextMessage()
    {
        box.openMessage(currentMessageIndex); //display the next message
        canChat = false;
        // Called before the increment, so the objective matches the message just shown.
        setObjective();
        currentMessageIndex++;
        savedMessageIndex = currentMessageIndex;
    }

    private void setObjective()        //set up the objective that goes with the current message
    {
        switch (currentMessageIndex)
        {
            // Note, "currentMessageIndex" starts at 7;
            case 7:
                objectives.Add(gameObject.AddComponent<CollectCarrots>());
                //bring out the key
                TutorialButton.toggleReady();
                break;
            case 8:
                PlayerUnlocks.activateSmack();
                objectives.Add(gameObject.AddComponent<FightEnemies>());
                break;
            case 9:
                PlayerUnlocks.activateHighJump();
                break;
        }
    }

    public static void goNextPosition()
    {
    }
}
