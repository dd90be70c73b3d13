/*
 * Objective that completes when its enemy counter reaches exactly zero. The counter is reset to 1
 * in Start. EnemyCombat.KillEnemy lowers it through the static instance, which points to the most
 * recently started FightEnemies.
 */
using UnityEngine;

public class FightEnemies : Objective
{
    [SerializeField]
    private int enemyCount;
    private static FightEnemies instance;

    public override void checkCompletion()
    {
        // Only exactly zero completes the objective; if more enemies die than were counted, the
        // count goes negative and the objective is never completed.
        if (enemyCount == 0)
        {
            completeObjective();
        }
    }

    public override void completeObjective()
    {
        completed = true;
    }

    public override void declareObjective()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        enemyCount = 1;
    }

    // Update is called once per frame
    void Update()
    {
        checkCompletion();
    }

    public static void handleEnemyCount()
    {
        instance.decreaseEnemyCount();
    }

    public static FightEnemies getInstance()
    {
        return instance;
    }

    public void decreaseEnemyCount()
    {
        enemyCount--;
    }
}
