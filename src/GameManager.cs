/*
 * Scene-wide controller. On start it sets the display mode, makes sure the save slots exist,
 * parses the map list JSON and hides the boss UI. Each frame it opens the pause menu on Cancel and
 * drives Time.timeScale from the static gamePaused flag. Its static level index selects which
 * scene name to load, and its level transitions pass through SaveData so that collected carrots
 * are written before the index changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public static int currentIndex = 0; //keep track of current level
    public PauseManager pauseUI;
    public static bool gamePaused;

    [SerializeField]
    private static string[] sceneNames = { "MainScene", "Backyard" };

    public static MapList mapInfo;
    public TextAsset mapsjson;

    public HealthDisplay LifeUI;
    public CarrotCounter CarrotUI;
    public BossHealthCounter BossHealthUI;

    void Awake()
    {
        instance = this;
    }

    public static GameManager getInstance()
    {
        return instance;
    }

    // Start is called before the first frame update
    void Start()
    {
        //Set to 640x480 in fullscreen window mode
        RefreshRate rr;
        rr.numerator = 30; //frequency
        rr.denominator = 1; //divisor
        // Requests 640x480 in a fullscreen window at a refresh rate of 30/1, that is 30 Hz.
        Screen.SetResolution(640, 480, FullScreenMode.FullScreenWindow, rr);

        SaveData.InitializeGameFiles();
        gamePaused = false;  //game unpaused

        if (pauseUI)
        {
            PauseManager.turnOffPauseMenu();
        }
        // mapsjson must be assigned, since its text is read unconditionally.
        mapInfo = fromJson(mapsjson.text);
        HideBossUI();

        SaveData.initCarrotBuffer();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Cancel") && pauseUI && !gamePaused) //when esc pressed
        {
            pauseUI.OpenPause(0);
            gamePaused = true;  //game paused
        }

        //toggle time
        if (gamePaused)
        {
            // Time.timeScale is rewritten every frame from gamePaused, so it is enough for other
            // code to change the flag to pause or resume.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    
    public static void toNextLevel()
    {
        // Flushes the carrot buffer under the level it was collected in before the index moves on.
        // The SaveGameData call that follows then flushes an already empty buffer.
        SaveData.WriteCarrotBuffer(currentIndex);
        currentIndex++;
        SaveData.SaveGameData();
        instance.loadNextLevel();
    }

    public static void loadLevel()
    {
        //load current level

        Debug.LogFormat("Loading {0}", sceneNames[currentIndex]);
        // sceneNames holds two entries, so currentIndex must be 0 or 1 whenever a level is loaded
        // by index.
        SceneManager.LoadScene(sceneNames[currentIndex]); //load next scene
        HealthDisplay.updateHealthDisplay(PlayerCombat.health, PlayerCombat.maxHealth); // Refresh the health bar

        // Discards carrot names not yet written, so carrots picked up since the last save are not
        // recorded when the level is reloaded.
        SaveData.initCarrotBuffer();
    }

    public static void loadTitleScreen()
    {
        //load title screen

        Debug.LogFormat("Loading {0}", "TitleScreen");
        SceneManager.LoadScene("TitleScreen");
    }

    public void loadNextLevel()
    {
        //load next level

        Debug.LogFormat("Loading {0}", sceneNames[currentIndex]);
        SceneManager.LoadScene(sceneNames[currentIndex]); //load next scene
    }

    public static MapList fromJson(string data)
    {
        return JsonUtility.FromJson<MapList>(data);
    }

    public static void SetFullscreen()
    {
        Screen.fullScreen = true;
    }

    public static void SetWindowing()
    {
        Screen.fullScreen = false;
    }

    public void HideLifeUI()
    {
        // Hiding is skipped while paused, so the life display stays visible on the pause screen.
        if (LifeUI && !gamePaused)
            LifeUI.hide();
    }

    public void ShowLifeUI()
    {
        if (LifeUI)
            LifeUI.show();
    }

    public void HideCarrotUI()
    {
        if (CarrotUI)
            CarrotUI.hide();
    }

    public void ShowCarrotUI()
    {
        if (CarrotUI)
            CarrotUI.show();
    }

    public void HideBossUI()
    {
        if (BossHealthUI)
            BossHealthUI.hide();
    }

    public void ShowBossUI()
    {
        if (BossHealthUI)
            BossHealthUI.show();
    }
}
