using UnityEngine;

/// <summary>
/// Boss wrapper that mirrors EnemyCombat health for the boss health display.
/// </summary>
public class BossCuddles : MonoBehaviour
{
    public int currentHealth;

    // Start is called before the first frame update
    void Start()
    {
        GameManager.getInstance().ShowBossUI();
        currentHealth = 5;
        // Entering the boss scene grants the smack attack directly, without the guide unlocking
        // it.
        PlayerUnlocks.hasSmack = true;
    }

    public int getHealth()
    {
        return (currentHealth);
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so getHealth reports the EnemyCombat value.
        currentHealth = GetComponent<EnemyCombat>().getHealth();

    }
}
