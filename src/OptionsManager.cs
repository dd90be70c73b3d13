/*
 * Runs an options menu of four vertically stacked entries: volume, fullscreen, windowed and back.
 * The highlight moves one step per stick push, because canInput must be re-armed by the axis
 * returning to zero. Jump or a button click runs the highlighted entry. Leaving with Back or
 * Cancel reopens the pause menu with its options entry, index 2, selected and hides this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour
{
    public int currentSelect;
    private bool canInput;

    public PauseManager pause;

    void Start()
    {
        setCurrentOption(0);
        gameObject.SetActive(false);

        // Mouse clicks call the same actions as pressing Jump on the highlighted entry.
        transform.Find("OptionsVolume").GetComponent<Button>().onClick.AddListener(SetVolume);
        transform.Find("OptionsFullscreen").GetComponent<Button>().onClick.AddListener(GameManager.SetFullscreen);
        transform.Find("OptionsWindowing").GetComponent<Button>().onClick.AddListener(GameManager.SetWindowing);
    }

    public void OpenOptions(int id)
    {
        gameObject.SetActive(true);
        setCurrentOption(id);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Jump"))
        {
            switch (currentSelect)
            {
                case 0: //Volume Select
                    SetVolume();
                    break;
                case 1: //Fullscreen Select
                    GameManager.SetFullscreen();
                    break;
                case 2: // Windowed Select
                    GameManager.SetWindowing();
                    break;
                case 3: //Back
                    ExitOptions();
                    break;
                default:
                    break;
            }


        }

        // Re-arm the latch only when the stick is centred, so holding a direction moves the
        // highlight just once.
        if (Input.GetAxisRaw("Vertical") == 0)
        {
            canInput = true;
        }

        // Down moves toward Back (index 3) and stops there; up stops at index 0.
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

        // Cancel is checked after Jump, so pressing both in one frame runs the selected action and
        // then exits.
        if (Input.GetButtonDown("Cancel"))
        {
            ExitOptions();
            return;
        }
    }

    private void setCurrentOption(int select)
    {
        currentSelect = select;

        // Children 0 to 3 must be the entries in order; all get child 0's colour, with alpha 1 and
        // scale 2 for the highlighted one and alpha 0.2 and scale 1.7 for the rest.
        for (int i = 0; i < 4; i++)
        {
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

    private void ExitOptions()
    {
        pause.OpenPause(2);
        gameObject.SetActive(false);
    }

    private void SetVolume()
    {
        // The volume entry stops whatever AudioManager is currently playing.
        AudioManager.Instance.Stop();
    }
}
