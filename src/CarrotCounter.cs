/*
 * Keeps the carrot count in a static field and shows it on a HUD panel that rises when shown and
 * drops away after three seconds of unpaused play. inc and show restart that timer. Update passes
 * the count to the NumberCounter and moves the panel. UpGrade1 trades carrots for a health point
 * through PlayerCombat and the health display.
 */
using UnityEngine;

public class CarrotCounter : MonoBehaviour
{
    public static CarrotCounter instance;
    public static int currentCarrots;
    public NumberCounter counter;

    public bool isDebug;

    bool isActive = false;

    public float currentYPos;
    public float activeTimer;

    public HealthDisplay healthDisplay;

    private void Awake()
    {
        instance = this;
    }

    public int getCurrentCarrots()
    {
        return currentCarrots;
    }

    public static CarrotCounter getInstance()
    {
        return instance;
    }

    public void inc()
    {
        if(currentCarrots < counter.maxValue)
        {
            currentCarrots++;
            show();
        }
    }

    public void UpGrade1()
    {
        // Requires at least 10 carrots and then removes one, so with 12 the upgrade leaves 11.
        if (currentCarrots >= 10)
        {
            PlayerCombat.maxHealth++;
            PlayerCombat.health++;
            healthDisplay.addHealth();
            currentCarrots--;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        isActive = true;
        currentYPos = -395;

        show();
    }

    // Update is called once per frame
    void Update()
    {
        if (isDebug)
        {
            // Integer Random.Range excludes 500, so each frame has a 1 in 500 chance; going past
            // maxValue wraps the count to 0.
            if(Random.Range(0, 500) == 1)
            {
                currentCarrots++;
                if(currentCarrots > counter.maxValue)
                {
                    currentCarrots = 0;
                }
            }
        }
        

        counter.SetValue(currentCarrots);
        if (isActive)
        {
            if(currentYPos < -395)
            {
                currentYPos += 4.5f * (60f * Time.unscaledDeltaTime);
            }

        }
        else
        {
            if(currentYPos > -600f)
            {
                currentYPos -= 4.5f * (60f * Time.unscaledDeltaTime);
            }
        }

        gameObject.transform.localPosition = new Vector3(248, currentYPos, 0);

        // Uses scaled time and skips paused frames, so a pause does not count toward the three
        // seconds.
        if(isActive && !GameManager.gamePaused)
        {
            activeTimer -= Time.deltaTime;
        }

        if (activeTimer <= 0)
        {
            hide();
        }
    }

    public void show()
    {
        isActive = true;
        activeTimer = 3;
    }

    public void hide()
    {
        isActive = false;
    }

    public void testStart()
    {
        currentCarrots = 0;
    }
}
