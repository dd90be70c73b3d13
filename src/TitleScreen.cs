/*
 * Runs the title screen as a three-state menu that responds to both UI button clicks and keyboard
 * or gamepad axes. currentState picks which Update routine runs, and the ChangeTo methods swap the
 * visible child menu and reset its cursor. A delete confirmation dialog overlays the file menu,
 * and while confirmOpen is set the menu, start and delete handlers return early. Save slots are
 * numbered 0–2 and passed to SaveData and PlayerPrefs to load, delete or describe a file.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TitleScreen : MonoBehaviour
{

    /// <summary>
    /// 0 is the title menu, 1 file select and 2 options; any other value leaves Update idle.
    /// </summary>
    public int currentState;

    Transform titleMenu;
    int titleSelection;

    Transform fileMenu;
    int fileSelection;

    Transform optionsMenu;
    int optionsSelection;

    Transform deleteConfirmMenu;
    /// <summary>
    /// 0 selects Yes and 1 selects No in the delete dialog.
    /// </summary>
    int confirmSelection;
    /// <summary>
    /// The slot awaiting deletion, or -1 when none is pending.
    /// </summary>
    int currDeleteIndex;

    bool confirmOpen;

    /// <summary>
    /// Latch for stepping with the vertical axis: it clears after one step and only sets again once
    /// the axis reads exactly 0, so holding a direction moves one entry.
    /// </summary>
    bool canInput;

    // Start is called before the first frame update
    void Start()
    {
        currDeleteIndex = -1;
        confirmOpen = false;

        canInput = true;

        //Set up menus
        titleMenu = transform.Find("TitleMenu");
        // Each Find looks up a direct child by name; if one is missing it returns null and the
        // GetComponent calls below throw.
        fileMenu = transform.Find("FileSelect");
        optionsMenu = transform.Find("OptionsMenu");
        deleteConfirmMenu = transform.Find("ConfirmDelete");

        //Title Menu options
        titleMenu.Find("Begin").GetComponent<Button>().onClick.AddListener(ChangeToFileSelect);
        titleMenu.Find("Options").GetComponent<Button>().onClick.AddListener(ChangeToOptionsMenu);
        titleMenu.Find("Quit").GetComponent<Button>().onClick.AddListener(CloseGame);

        //Options Menu options
        optionsMenu.Find("Cancel").GetComponent<Button>().onClick.AddListener(ChangeToTitleMenu);

        //File Select options
        fileMenu.Find("File1").GetComponent<Button>().onClick.AddListener(StartGame_0);
        fileMenu.Find("File2").GetComponent<Button>().onClick.AddListener(StartGame_1);
        fileMenu.Find("File3").GetComponent<Button>().onClick.AddListener(StartGame_2);
        fileMenu.Find("Cancel").GetComponent<Button>().onClick.AddListener(ChangeToTitleMenu);
        fileMenu.Find("DeleteFile1").GetComponent<Button>().onClick.AddListener(DeleteFile_0);
        fileMenu.Find("DeleteFile2").GetComponent<Button>().onClick.AddListener(DeleteFile_1);
        fileMenu.Find("DeleteFile3").GetComponent<Button>().onClick.AddListener(DeleteFile_2);

        //Delete Confirmation options
        deleteConfirmMenu.Find("DeleteYes").GetComponent<Button>().onClick.AddListener(OnConfirmDelete);
        deleteConfirmMenu.Find("DeleteNo").GetComponent<Button>().onClick.AddListener(CloseConfirmWindow);

        // Runs last so the title menu is visible, the state is 0 and the cursor is on Begin before
        // the first Update.
        ChangeToTitleMenu();

    }

    // Update is called once per frame
    void Update()
    {
        switch(currentState)
        {
            case 0:
                UpdateMainMenu();
                break;
            case 1:
                UpdateFileSelect();
                break;
            case 2:
                UpdateOptions();
                break;
            default:
                break;
        }
    }

    void UpdateMainMenu()
    {
        //Check for player input
        if (Input.GetButtonDown("Jump"))
        {            
            switch(titleSelection)
            {
                //Begin
                case 0:
                    ChangeToFileSelect();
                    // Fills the info panel for file 1 at once, since the file menu opens on slot
                    // 0. GetButtonDown is true only on the press frame, so the next frame's
                    // file-select update does not fire again.
                    UpdateFileInfo(0);
                    break;

                //Options
                case 1:
                    ChangeToOptionsMenu();
                    break;

                //Quit
                case 2:
                    CloseGame();
                    break;
            }
        }

        //Check for player input on up or down keys
        if (Input.GetAxisRaw("Vertical") == 0f)
        {
            canInput = true;
        }
        // Down on the axis is negative and raises the index; the bound stops at Quit (2).
        if (canInput && Input.GetAxisRaw("Vertical") < 0f && titleSelection < 2)
        {
            titleSelection += 1;
            canInput = false;
        }
        if (canInput && Input.GetAxisRaw("Vertical") > 0f && titleSelection > 0)
        {
            titleSelection -= 1;
            canInput = false;
        }

        //Update title menu visuals
        for (int x = 0; x < 3; x++)
        {
            // Every entry takes the RGB of the first child's image and only the alpha varies: 1
            // for the selected entry and 0.2 for the rest. The selected entry is also scaled to 2
            // instead of 1.7.
            Color c = titleMenu.GetChild(0).GetComponent<Image>().color;
            c.a = (x == titleSelection) ? 1f : 0.2f;
            titleMenu.GetChild(x).GetComponent<Image>().color = c;

            titleMenu.GetChild(x).transform.localScale = (x == titleSelection) ? new Vector3(2f, 2f, 2f) : new Vector3(1.7f, 1.7f, 1.7f);
        }
    }

    void UpdateFileSelect()
    {
        // While the dialog is open the file grid is frozen, and input drives only Yes and No.
        if(confirmOpen)
        {
            //Check for player input
            if (Input.GetButtonDown("Jump"))
            {
                switch (confirmSelection)
                {
                    //Yes
                    case 0:
                        OnConfirmDelete();
                        break;

                    //No
                    case 1:
                        CloseConfirmWindow();
                        break;
                }
            }

            //Check for player input on up or down keys
            if (Input.GetAxisRaw("Vertical") < 0)
                setCurrentOption_ConfirmWindow(1);

            // Sets the option directly rather than stepping, so no latch is needed: down picks No
            // (1), up picks Yes (0).
            if(Input.GetAxisRaw("Vertical") > 0)
                setCurrentOption_ConfirmWindow(0);

            //Closing back out
            if (Input.GetButtonDown("Cancel"))
            {
                CloseConfirmWindow();
            }
        }
        else
        {
            //Check for player input
            if (Input.GetButtonDown("Jump"))
            {
                // 0–2 are the files, 3 is Cancel and 4–6 delete files 1–3; the visuals below treat
                // child x of the file menu as entry x.
                switch (fileSelection)
                {
                    //File 1
                    case 0:
                        StartGame_0();
                        break;

                    //File 2
                    case 1:
                        StartGame_1();
                        break;

                    //File 3
                    case 2:
                        StartGame_2();
                        break;

                    //Cancel
                    case 3:
                        ChangeToTitleMenu();
                        break;

                    //Delete File 1
                    case 4:
                        DeleteFile_0();
                        break;

                    //Delete File 2
                    case 5:
                        DeleteFile_1();
                        break;

                    //Delete File 3
                    case 6:
                        DeleteFile_2();
                        break;
                }
            }

            //Check for player input on up or down keys
            if (Input.GetAxisRaw("Vertical") == 0f)
            {
                canInput = true;
            }
            // Moving down stops at Cancel (3) and moving up stops at delete file 1 (4), so
            // vertical steps stay within the file column 0–3 or the delete column 4–6.
            if (canInput && Input.GetAxisRaw("Vertical") < 0f && fileSelection < 6 && fileSelection != 3)
            {
                fileSelection += 1;
                canInput = false;
            }
            if (canInput && Input.GetAxisRaw("Vertical") > 0f && fileSelection > 0 && fileSelection != 4)
            {
                fileSelection -= 1;
                canInput = false;
            }
            // Horizontal input jumps between a file and its delete button (0↔4, 1↔5, 2↔6). It has
            // no latch, but after one jump the bounds no longer match; Cancel (3) is neither
            // reachable nor left sideways.
            if (Input.GetAxisRaw("Horizontal") > 0f && fileSelection < 3)
            {
                fileSelection += 4;

            }
            if (Input.GetAxisRaw("Horizontal") < 0f && fileSelection > 3)
            {
                fileSelection -= 4;
            }

            //Update data
            if (fileSelection < 3)
            {
                // A delete button shows the data of the file it would delete; on Cancel the last
                // shown data stays.
                UpdateFileInfo(fileSelection);
            }
            else if (fileSelection > 3)
            {
                UpdateFileInfo(fileSelection - 4);
            }

            //Update visuals
            for (int x = 0; x < 7; x++)
            {
                Color c = fileMenu.GetChild(0).GetComponent<Image>().color;
                c.a = (x == fileSelection) ? 1f : 0.2f;
                fileMenu.GetChild(x).GetComponent<Image>().color = c;

                fileMenu.GetChild(x).transform.localScale = (x == fileSelection) ? new Vector3(2f, 2f, 2f) : new Vector3(1.7f, 1.7f, 1.7f);
            }

            //Closing back out
            if (Input.GetButtonDown("Cancel"))
            {
                ChangeToTitleMenu();
            }
        }

        
    }

    void setCurrentOption_ConfirmWindow(int select)
    {
        confirmSelection = select;

        Color c1 = deleteConfirmMenu.GetChild(0).GetComponent<Image>().color;       //Grabs color of background image

        // Both buttons take the background image's colour and differ only in alpha and scale: the
        // chosen one gets 1 and 2, the other 0.2 and 1.7.
        c1.a = (select == 0) ? 1f : 0.2f;
        deleteConfirmMenu.Find("DeleteYes").GetComponent<Image>().color = c1;

        Color c2 = deleteConfirmMenu.GetChild(0).GetComponent<Image>().color;

        c2.a = (1 == select) ? 1f : 0.2f;
        deleteConfirmMenu.Find("DeleteNo").GetComponent<Image>().color = c2;

        deleteConfirmMenu.Find("DeleteYes").localScale = (select == 0) ? new Vector3(2f, 2f, 2f) : new Vector3(1.7f, 1.7f, 1.7f);
        deleteConfirmMenu.Find("DeleteNo").localScale = (1 == select) ? new Vector3(2f, 2f, 2f) : new Vector3(1.7f, 1.7f, 1.7f);
    }

    

    void UpdateOptions()
    {
        //Check for player input
        if (Input.GetButtonDown("Jump"))
        {
            // Each press acts immediately; fullscreen and windowed mode are separate entries (1
            // and 2).
            switch (optionsSelection)
            {
                //Music
                case 0:
                    AudioManager.Instance.Stop();
                    break;

                //Fullscreen
                case 1:
                    GameManager.SetFullscreen();
                    break;

                case 2:
                    GameManager.SetWindowing();
                    break;

                //Exit
                case 3:
                    ChangeToTitleMenu();
                    break;

            }
        }

        //Check for player input on up or down keys
        if (Input.GetAxisRaw("Vertical") == 0f)
        {
            canInput = true;
        }
        // Same latched stepping as the title menu, over the four entries 0–3.
        if (canInput && Input.GetAxisRaw("Vertical") < 0f && optionsSelection < 3)
        {
            optionsSelection += 1;
            canInput = false;
        }
        if (canInput && Input.GetAxisRaw("Vertical") > 0f && optionsSelection > 0)
        {
            optionsSelection -= 1;
            canInput = false;
        }

        //Update options menu visuals
        for (int x = 0; x < 4; x++)
        {
            Color c = optionsMenu.GetChild(0).GetComponent<Image>().color;
            c.a = (x == optionsSelection) ? 1f : 0.2f;
            optionsMenu.GetChild(x).GetComponent<Image>().color = c;

            optionsMenu.GetChild(x).transform.localScale = (x == optionsSelection) ? new Vector3(2f, 2f, 2f) : new Vector3(1.7f, 1.7f, 1.7f);
        }

        //Closing back out
        if (Input.GetButtonDown("Cancel"))
        {
            ChangeToTitleMenu();
        }
    }

    public void TaskStartGame()
    {
        // Loads by scene name, so a scene called MainScene must be in the build settings.
        SceneManager.LoadScene("MainScene");
    }

    public void OpenConfirmWindow()
    {
        confirmOpen = true;
        deleteConfirmMenu.gameObject.SetActive(true);

        confirmSelection = 0;
        // Each opening starts on Yes and redraws both buttons so the highlight matches.
        setCurrentOption_ConfirmWindow(0);
    }

    public void CloseConfirmWindow()
    {
        confirmOpen = false;
        deleteConfirmMenu.gameObject.SetActive(false);
    }

    void ChangeToFileSelect()
    {
        // Ignored while the delete dialog is open, so clicking a menu button behind it cannot
        // change menus.
        if (confirmOpen) return;

        titleMenu.gameObject.SetActive(false);
        optionsMenu.gameObject.SetActive(false);
        fileMenu.gameObject.SetActive(true);

        currentState = 1;
        // Each entry into the file menu puts the cursor back on file 1.
        fileSelection = 0;
    }

    void ChangeToTitleMenu()
    {
        if (confirmOpen) return;

        titleMenu.gameObject.SetActive(true);
        optionsMenu.gameObject.SetActive(false);
        fileMenu.gameObject.SetActive(false);

        currentState = 0;
        titleSelection = 0;
    }

    void ChangeToOptionsMenu()
    {
        if (confirmOpen) return;

        titleMenu.gameObject.SetActive(false);
        optionsMenu.gameObject.SetActive(true);
        fileMenu.gameObject.SetActive(false);

        currentState = 2;
        optionsSelection = 0;
    }

    public void UpdateFileInfo(int index)
    {

        // The key is the slot number followed by "area", e.g. "1area" for file 2; an unset key
        // reads as 0.
        int prevArea = PlayerPrefs.GetInt(index + "area");
        // The stored area is an index into GameManager.mapInfo.Values, whose text is the area name
        // shown.
        string area = GameManager.mapInfo.Values[prevArea].text;
        fileMenu.Find("FileData/FileDataText").GetComponent<TextMeshProUGUI>().text =
                "FILE " + (index + 1) + "\nCARROTS COLLECTED: " + SaveData.GetGameTotalCarrots(index) + "\nCURRENT AREA:\n" + area;
    }

    void StartGame_0()
    {
        if (confirmOpen) return;
        
        // Loads slot 0's save data before calling GameManager.loadLevel; the other StartGame
        // methods do the same for slots 1 and 2.
        SaveData.LoadGameData(0);

        GameManager.loadLevel();
    }

    void StartGame_1()
    {
        if (confirmOpen) return;
        
        SaveData.LoadGameData(1);

        GameManager.loadLevel();
    }

    void StartGame_2()
    {
        if (confirmOpen) return;
        
        SaveData.LoadGameData(2);

        GameManager.loadLevel();
    }

    void CloseGame()
    {
        if (confirmOpen) return;

        Debug.Log("Close game");

        // Application.Quit does nothing inside the Unity editor, so only the log line appears
        // there.
        Application.Quit();
    }

    void OnConfirmDelete()
    {
        // Pressing Yes with nothing pending only closes the dialog.
        if (currDeleteIndex != -1)
        {
            SaveData.DeleteGameData(currDeleteIndex);
            Debug.Log("Deleted file " + currDeleteIndex);
            // Refreshes the panel for the deleted slot before the index goes back to -1.
            UpdateFileInfo(currDeleteIndex);
            currDeleteIndex = -1;
        }
        // Clears confirmOpen so the other menu handlers respond again.
        CloseConfirmWindow();
    }

    void DeleteFile_0()
    {
        if (confirmOpen) return;

        // Records the slot now; the data is deleted only when OnConfirmDelete runs from the
        // dialog's Yes.
        currDeleteIndex = 0;
        OpenConfirmWindow();
    }

    void DeleteFile_1()
    {
        if (confirmOpen) return;

        currDeleteIndex = 1;
        OpenConfirmWindow();
    }

    void DeleteFile_2()
    {
        if (confirmOpen) return;

        currDeleteIndex = 2;
        OpenConfirmWindow();
    }
}
