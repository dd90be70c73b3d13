/*
 * Draws the player's health as a row of carrot icons on a HUD panel that slides in from the top.
 * updateHealthDisplay stores the health values on the single instance and builds the icons. After
 * that, takeDamage, heal and addHealth keep the sprites and slot count in step, and refresh
 * repaints every slot from currentHealth and maxHealth. carrotIcons holds the icons in slot order,
 * so slot i must exist for each health point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthDisplay : MonoBehaviour
{

    public static HealthDisplay instance;

    public int currentHealth;
    public int maxHealth;

    public Sprite carrotFull;
    public Sprite carrotEmpty;

    public List<Image> carrotIcons;

    [SerializeField]
    private GameObject healthObject;

    private int debugTimer;

    int startingImageOffset = 100;
    int imageOnScreenOffset = 80;

    int prevMaxHealth;

    bool isActive = false;

    public float currentYPos;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        currentYPos = 380;
        isActive = true;
    }

    
    public static void updateHealthDisplay(int currentHealth, int maxHealth)
    {
        // Does nothing if no instance has run Awake yet.
        if(instance)
        {
            instance.currentHealth = currentHealth;
            instance.maxHealth = maxHealth;
            instance.initializeHealthBar();
        }
        
    }


    /**
     * Creates a heart icon for a health point.
     */
    public void initializeHealthBar()
    {
        for(int i = 0; i < maxHealth; i++)
        {            
            GameObject newHealth = Instantiate(healthObject, gameObject.transform);
            newHealth.name = "Health_" + i;
            // Slot i sits at x = 100 + 80 × i, so slot 2 lands at 260.
            newHealth.GetComponent<RectTransform>().localPosition = new Vector3(startingImageOffset + (imageOnScreenOffset * i), 0, 0);
            // Reads child i + 1 of this object rather than the new instance, which matches the new
            // icon only when exactly one other child comes before the icons.
            carrotIcons.Add(gameObject.transform.GetChild(i + 1).GetComponent<Image>());
        }

        prevMaxHealth = maxHealth;
    }

    /**
     * Refreshes the health bar based on player health.
     */
    public void refresh()
    {
        // With 3 of 5 health, slots 0–2 get the full sprite and slots 3–4 the empty one.
        for (int i = 0; i < currentHealth; i++)
        {
            carrotIcons[i].sprite = carrotFull;

        }
        for (int i = currentHealth; i < maxHealth; i++)
        {
            carrotIcons[i].sprite = carrotEmpty;

        }
        

        prevMaxHealth = maxHealth;
    }

    

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            if (currentYPos > 380f)
            {
                currentYPos -= 6f * (60f * Time.unscaledDeltaTime);
            }

        }
        else
        {
            if (currentYPos < 600f)
            {
                currentYPos += 6f * (60f * Time.unscaledDeltaTime);
            }
        }

        gameObject.transform.localPosition = new Vector3(-536, currentYPos, 0);
    }


    /**
     * Damages the player.
     */
    public void takeDamage(int amount)
    {
        for(int i = 0; i < amount; i++)
        {
            currentHealth--;
            // Decrements first, so the emptied slot is the new health value: at 3 health, one
            // point of damage empties slot 2.
            carrotIcons[currentHealth].sprite = carrotEmpty;
        }
    }

    /**
     * Upgrades the player's max health by 1.
     */
    public void addHealth()
    {
        //Add a max health slot
        GameObject newHealth = Instantiate(healthObject, gameObject.transform);
        newHealth.name = "Health_" + maxHealth;
        // Placed using the old maxHealth, before the increments, so the icon takes the next free
        // slot to the right.
        newHealth.GetComponent<RectTransform>().localPosition = new Vector3(startingImageOffset + (imageOnScreenOffset * maxHealth), 0, 0);
        maxHealth++;
        currentHealth++;
        carrotIcons.Add(gameObject.transform.GetChild(maxHealth).GetComponent<Image>());
        refresh();
        prevMaxHealth = maxHealth;
    }

    /**
     * Heal the player for 1 health point.
     */
    public void heal()
    {
        currentHealth++;
        refresh();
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
