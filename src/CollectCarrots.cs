/*
 * Objective that completes once the saved carrot count for the current level reaches the target.
 * The count comes from SaveData.carrotsCollected, not from the CarrotCounter, and it is checked
 * every frame.
 */
using UnityEngine;

public class CollectCarrots : Objective
{
    [SerializeField]
    private int numCarrots = 10;
    [SerializeField]
    private CarrotCounter carrotCounter;
    private int maxCarrots = 10;
    private static int startingNum;

    void Awake()
    {
        // Overrides any inspector value with 10, so only setNumCarrots can change the target after
        // Awake.
        numCarrots = maxCarrots;
    }

    void Start()
    {
        if (!carrotCounter)
        {
            carrotCounter = CarrotCounter.getInstance();
        }
        startingNum = carrotCounter.getCurrentCarrots();
        declareObjective();
    }

    // Update is called once per frame
    void Update()
    {
        checkCompletion();
    }

    public override void declareObjective()
    {
        Debug.Log("Get all the Carrots");
    }

    public override void checkCompletion()
    {
        if (SaveData.carrotsCollected == null)
        {
            SaveData.carrotsCollected = new int[3];
        }
        // Uses greater-or-equal, so collecting more carrots than the target still completes the
        // objective.
        if (SaveData.carrotsCollected[GameManager.currentIndex] >= numCarrots)
        {
            completeObjective();
        }
    }
    
    public CollectCarrots setNumCarrots(int num)
    {
        numCarrots = num;
        return this;
    }
    
    public override void completeObjective()
    {
        completed = true;
    }
}
