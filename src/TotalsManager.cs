/*
 * Shows the totals page opened from the pause menu. It has three rows for gold carrots, carrots
 * and cabbages on the current map, plus a Back entry. Each row carries two NumberCounter
 * components: one for the amount collected, read from SaveData, and one for the map total, read
 * from GameManager.mapInfo. The gold carrot collected count is always set to 0. Navigation uses
 * the same stick latch as the other menus, and Back or Cancel hides this page and reopens the
 * pause menu with Totals (index 1) selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalsManager : MonoBehaviour
{
    public int currentSelect;
    private bool canInput;

    public PauseManager pause;

    public bool isDebug;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void OpenTotals()
    {
        gameObject.SetActive(true);

        // GetComponents order decides the roles: index 0 is the collected count and index 1 is the
        // map total, so each row needs at least two counters.
        transform.Find("TotalsGoldCarrots").GetComponents<NumberCounter>()[0].SetValue(0);
        transform.Find("TotalsGoldCarrots").GetComponents<NumberCounter>()[1].SetValue(GameManager.mapInfo.Values[GameManager.currentIndex].goldcarrots);

        transform.Find("TotalsCarrots").GetComponents<NumberCounter>()[0].SetValue(SaveData.GetCurrMapCarrots(GameManager.currentIndex));
        transform.Find("TotalsCarrots").GetComponents<NumberCounter>()[1].SetValue(GameManager.mapInfo.Values[GameManager.currentIndex].carrots);

        transform.Find("TotalsCabbage").GetComponents<NumberCounter>()[0].SetValue(SaveData.GetCurrMapCabbage(GameManager.currentIndex));
        transform.Find("TotalsCabbage").GetComponents<NumberCounter>()[1].SetValue(GameManager.mapInfo.Values[GameManager.currentIndex].cabbages);



        currentSelect = 0;
        // setCurrentOption also sets currentSelect, so the highlight and the index both start at
        // the first row.
        setCurrentOption(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            switch (currentSelect)
            {
                case 0: //GoldCarrot Display
                    // With isDebug on, Jump on any of the first three rows runs the shop's debug
                    // cabbage purchase.
                    if (isDebug==true)
                    {
                        ShopManager.instance.BuyCabbage1();
                    }
                    break;
                case 1: //Carrot Display
                    if (isDebug == true)
                    {
                        ShopManager.instance.BuyCabbage1();
                    }
                    break;
                case 2: //Cabbage Display
                    if (isDebug == true)
                    {
                        ShopManager.instance.BuyCabbage1();
                    }
                    break;
                case 3: //Back
                    CloseTotals();
                    break;
                default:
                    break;
            }


        }

        // Re-arm the latch when the stick is centred, so each push moves one row.
        if (Input.GetAxisRaw("Vertical") == 0)
        {
            canInput = true;
        }

        if (canInput && Input.GetAxisRaw("Vertical") < 0 && currentSelect < 3)
        {
            setCurrentOption(currentSelect + 1);
            canInput = false;
        }
        if (canInput && Input.GetAxisRaw("Vertical") > 0 && currentSelect > 0)
        {
            setCurrentOption(currentSelect - 1);
            canInput = false;
        }

        if (Input.GetButtonDown("Cancel"))
        {
            CloseTotals();
            return;
        }
    }

    private void setCurrentOption(int select)
    {
        currentSelect = select;

        for (int i = 0; i < 4; i++)
        {
            // Children 0 to 3 are the rows in order; each gets child 0's colour, with alpha and
            // scale marking the highlighted one.
            Color c = transform.GetChild(0).GetComponent<Image>().color;
            if (i == select)
                c.a = 1;
            else
                c.a = 0.2f;
            transform.GetChild(i).GetComponent<Image>().color = c;

            if (i == select)
                transform.GetChild(i).transform.localScale = new Vector3(2, 2, 2);
            else
                transform.GetChild(i).transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        }
    }

    public void CloseTotals()
    {
        gameObject.SetActive(false);
        // OpenPause resets the pause entries off-screen, so they slide in again after this page
        // closes.
        pause.OpenPause(1);
    }
}
