/*
 * Shows a number as one or two digit images taken from a sprite array; other scripts set the value
 * and Update redraws it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberCounter : MonoBehaviour
{
    public int currentValue;
    public int maxValue;

    public Image digit_ones;
    public Image digit_tens;
    public Sprite[] texData;

    /// <summary>
    /// Several counters can exist at once, so this holds whichever one woke last.
    /// </summary>
    public static NumberCounter instance;

    void Awake()
    {
        instance = this;
    }
    public void SetValue(int value)
    {
        currentValue = value;
    }

    public void Update()
    {
        // Both lookups stay in range only for values 0 to 99; for example, 47 shows texData[4] and
        // texData[7], and 7 hides the tens image.
        digit_tens.enabled = currentValue >= 10;
        digit_ones.sprite = texData[currentValue % 10];
        digit_tens.sprite = texData[currentValue / 10];
    }

    public void DebugIncreaseLife()
    {
        currentValue += 1;
        HealthDisplay.instance.addHealth();
    }

    public void testStart()
    {
        maxValue = 99;
        currentValue = 0;
    }
}
