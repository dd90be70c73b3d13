/*
 * Shows the boss's health on a sliding HUD panel. Each frame Update copies the linked boss's
 * health, if one is set, into the static count, passes it to the NumberCounter on this object, and
 * moves the panel toward its shown or hidden height.
 */
using UnityEngine;

public class BossHealthCounter : MonoBehaviour
{
    public static BossHealthCounter instance;
    public static int bossHealth;
    bool isActive = false;

    public float currentYPos;
    public BossCuddles boss;

    private void Awake()
    {
        instance = this;
        bossHealth = 5;
    }

    public int getBossHealth()
    {
        return bossHealth;
    }

    public static BossHealthCounter getInstance()
    {
        return instance;
    }

    public void inc()
    {
        if(bossHealth < gameObject.GetComponent<NumberCounter>().maxValue)
        {
            bossHealth++;
            show();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The panel starts at the shown height with isActive false, so it slides up out of view
        // until show is called.
        currentYPos = 410f;

        
    }

    // Update is called once per frame
    void Update()
    {
        // When a boss is linked, its health replaces the value from Awake or inc every frame.
        if(boss)
        {
            bossHealth = boss.getHealth();

            if(bossHealth == 0)
            {
                hide();
            }
        }
        

        gameObject.GetComponent<NumberCounter>().SetValue(bossHealth);
        if (isActive)
        {
            if (currentYPos > 410f)
            {
                // Moves 4.5 units per 1/60 s of unscaled time, so the slide keeps going while
                // paused; at 60 fps, going from 900 to 410 takes about 1.8 s.
                currentYPos -= 4.5f * (60f * Time.unscaledDeltaTime);
            }

        }
        else
        {
            if (currentYPos < 900f)
            {
                currentYPos += 4.5f * (60f * Time.unscaledDeltaTime);
            }
        }

        gameObject.transform.localPosition = new Vector3(-236, currentYPos, 0);
    }

    public void show()
    {
        isActive = true;
    }

    public void hide()
    {
        isActive = false;
    }
}
