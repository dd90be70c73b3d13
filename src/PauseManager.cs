/*
 * Drives the pause menu, whose four entries (resume, totals, options, quit) slide in from the left
 * when opened and slide back out before the game unpauses. It hands control to TotalsManager or
 * OptionsManager by hiding itself. When those pages close, they call OpenPause with the index to
 * reselect. Quit opens a child confirm window with three choices: save and exit, exit without
 * saving, and back. That window is navigated with the same stick latch while the main list is
 * frozen. All movement uses unscaled time so it runs while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach the pause menu.
    /// </summary>
    public static PauseManager instance;
    public int currentSelect;
    public TotalsManager totals;
    public OptionsManager options;
    private bool canInput;

    private bool confirmOpen;
    public int confirmSelection;
    private bool isClosing;

    private void Awake()
    {
        instance = this;
    }

    public static void turnOffPauseMenu()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        setCurrentOption(0);
        gameObject.SetActive(false);

        transform.Find("PausedConfirmQuit").gameObject.SetActive(false);

        transform.Find("PausedResume").GetComponent<Button>().onClick.AddListener(UnpauseGame);
        transform.Find("PausedTotals").GetComponent<Button>().onClick.AddListener(ShowTotals);
        transform.Find("PausedOptions").GetComponent<Button>().onClick.AddListener(ShowOptions);
        transform.Find("PausedQuit").GetComponent<Button>().onClick.AddListener(QuitGame);
    }

    public void OpenPause(int id)
    {
        // Life and carrot UI are shown while paused; UnpauseGame hides the life UI again.
        GameManager.getInstance().ShowLifeUI();
        GameManager.getInstance().ShowCarrotUI();
        gameObject.SetActive(true);
        setCurrentOption(id);

        isClosing = false;

        // Entries start off-screen and staggered: entry i is placed at x = -1000 - 300i and y =
        // 200 - 130i. Entry 3, for example, starts at (-1900, -190), so lower entries arrive
        // later.
        for (int i = 0; i < 4; i++)
        {
            transform.GetChild(i).transform.localPosition = new Vector3(-1000 - i * 300, 200 - i * 130, 0);
        }
    }

    public void OpenConfirmWindow()
    {
        confirmSelection = 0;
        confirmOpen = true;
        transform.Find("PausedConfirmQuit").gameObject.SetActive(true);
        setCurrentOption_ConfirmWindow(0);
    }

    public void CloseConfirmWindow()
    {
        confirmOpen = false;
        transform.Find("PausedConfirmQuit").gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isClosing)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 v = transform.GetChild(i).transform.localPosition;
                // Each entry moves right 23 units per 1/60 s until it passes -200. At 60 fps,
                // entry 0 covers its 800 units in about 35 frames and entry 3 covers 1700 units in
                // about 74 frames. There is no clamp, so the last step overshoots a little.
                if (v.x < -200)
                {
                    v.x += 23f*(60f*Time.unscaledDeltaTime);
                }

                transform.GetChild(i).transform.localPosition = v;
            }
        }

        // close out menu
        if (isClosing)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 v = transform.GetChild(i).transform.localPosition;
                // Entries are checked in order, so the first one found at or left of -1000
                // unpauses the game and the rest are not moved that frame.
                if (v.x > -1000)
                {
                    v.x -= 23f * (60f * Time.unscaledDeltaTime);
                }
                else
                {
                    UnpauseGame();
                    return;
                }

                transform.GetChild(i).transform.localPosition = v;
            }
            // No menu input is read while the slide-out runs.
            return;
        }

        // The main list and the confirm window share canInput but use separate selection indexes.
        if (!confirmOpen)
        {
            if (Input.GetButtonDown("Jump"))
            {
                switch (currentSelect)
                {
                    case 0: //Resume
                        ExitPause();
                        break;
                    case 1: //Show Totals
                        ShowTotals();
                        break;
                    case 2: // open Options
                        ShowOptions();
                        break;
                    case 3: //Quit Game
                        QuitGame();
                        break;
                    default:
                        break;
                }
            }

            // Re-arm the latch when the stick is centred, so each push moves exactly one entry.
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

            // Cancel on the main list starts the same slide-out as Resume.
            if (Input.GetButtonDown("Cancel"))
            {
                ExitPause();
                return;
            }
        }
        else
        {
             if (Input.GetButtonDown("Jump"))
             {
                switch (confirmSelection)
                {
                    case 0: //Save and Exit
                        SaveAndQuit();
                        break;
                    case 1: //Exit w/o Saving
                        Quit();
                        break;
                    case 2: // return to Pause Menu
                        CloseConfirmWindow();
                        break;
                    default:
                        break;
                }
              }

              if (Input.GetAxisRaw("Vertical") == 0)
              {
                  canInput = true;
              }

              // The confirm choices run from 0 to 2, with down moving toward Back.
              if (canInput && Input.GetAxisRaw("Vertical") < 0 && confirmSelection < 2)
              {
                    setCurrentOption_ConfirmWindow(confirmSelection + 1);
                    canInput = false;
              }
              if (canInput && Input.GetAxisRaw("Vertical") > 0 && confirmSelection > 0)
              {
                    setCurrentOption_ConfirmWindow(confirmSelection - 1);
                    canInput = false;
              }

              // Cancel closes only the confirm window; the next OpenConfirmWindow resets the
              // choice to 0.
              if (Input.GetButtonDown("Cancel"))
              {
                    CloseConfirmWindow();
                    return;
              }
        }
    }

    private void setCurrentOption(int select)
    {
        currentSelect = select;

        for (int i = 0; i < 4; i++)
        {
            // The colour comes from child 4, outside the four entries, so all entries share its
            // RGB and only their alpha differs.
            Color c = transform.GetChild(4).GetComponent<Image>().color;
            if (i == select)
                c.a = 1;
            else
                c.a = 0.2f;
            transform.GetChild(i).GetComponent<Image>().color = c;

            if (i == select)
                transform.GetChild(i).transform.localScale = new Vector3(2, 2, 2);
            else
                transform.GetChild(i).transform.localScale = new Vector3(1.7f,1.7f,1.7f);
        }
    }

    private void setCurrentOption_ConfirmWindow(int select)
    {
        confirmSelection = select;

        // The confirm choices are children 1 to 3 of PausedConfirmQuit, offset by one; their
        // colour is copied from this menu's child 0.
        for (int i = 0; i < 3; i++)
        {
            Color c = transform.GetChild(0).GetComponent<Image>().color;
            if (i == select)
                c.a = 1;
            else
                c.a = 0.2f;
            transform.Find("PausedConfirmQuit").GetChild(i + 1).GetComponent<Image>().color = c;

            if (i == select)
                transform.Find("PausedConfirmQuit").GetChild(i + 1).transform.localScale = new Vector3(2, 2, 2);
            else
                transform.Find("PausedConfirmQuit").GetChild(i + 1).transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        }
    }

    private void ExitPause()
    {
        // Only sets the flag; Update runs the slide-out and calls UnpauseGame when it ends.
        isClosing = true;
    }

    private void UnpauseGame()
    {
        GameManager.getInstance().HideLifeUI();
        // The menu is deactivated before gamePaused is cleared, so no further Update runs on it.
        gameObject.SetActive(false);
        GameManager.gamePaused=false;
    }

    private void ShowTotals()
    {
        // TotalsManager reopens this menu with OpenPause(1) when it closes.
        gameObject.SetActive(false);
        totals.OpenTotals();
    }

    private void ShowOptions()
    {
        gameObject.SetActive(false);
        options.OpenOptions(0);
    }

    private void QuitGame()
    {
        OpenConfirmWindow();
    }

    private void SaveAndQuit()
    {
       CloseConfirmWindow();
       // Saves before loading the title screen; Quit follows the same steps without saving.
       SaveData.SaveGameData();
        gameObject.SetActive(false);
        GameManager.loadTitleScreen();
    }
   private void Quit()
    {
        CloseConfirmWindow();
        gameObject.SetActive(false);
        GameManager.loadTitleScreen();
    }
}
