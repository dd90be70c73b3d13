/*
 * Shows a pop-up message box whose text and icon come from a JSON message list loaded in Start.
 * Opening pauses the game and hides the carrot UI. Closing unpauses the game and shows the carrot
 * UI again. Each frame the box grows or shrinks by animating its uniform scale with unscaled time,
 * so it animates while the game is paused, and it deactivates itself once shrunk to zero. Message
 * IDs index into the loaded list, and closing while message 5 or 23 is shown saves and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MesgBox : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach the box through getInstance; if several boxes wake, the
    /// last one is kept.
    /// </summary>
    private static MesgBox instance;

    public bool isVisible;
    public bool msgReady;
    public bool isDebug;

    public int currentMessageID;
    public float yScale;

    public TextAsset json;
    public TextMeshProUGUI mesgBox;
    public Image characterIcon;
    public MessageList mesgInfo;

    public bool shopLock;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        msgReady = false;
        mesgInfo = fromJson(json.text);
        gameObject.SetActive(false);
        shopLock = false;

        yScale = 0;
        transform.localScale = new Vector3(yScale, yScale, 1);
    }

    public static MesgBox getInstance()
    {
        return instance;
    }

    public static MessageList fromJson(string data)
    {
        return JsonUtility.FromJson<MessageList>(data);
    }

    void Update()
    {
        // Fire2 dismisses the box unless the shop has set shopLock, which keeps the box open while
        // shopping.
        if (!shopLock && isVisible && Input.GetButtonDown("Fire2"))
        {
           closeMessage();
        }

        if (isVisible && yScale < 1f)
        {
           // Grows by 0.075 per 1/60 s of real time, so at 60 fps it goes from 0 to full size in
           // 14 frames (13.3 rounded up); the value is not clamped and can pass 1 slightly.
           yScale += 0.075f*(60f*Time.unscaledDeltaTime);
        }

        if (!isVisible && yScale > 0)
        {
            yScale -= 0.075f * (60f * Time.unscaledDeltaTime);
            // The object is only deactivated once the shrink reaches zero, so the closing
            // animation plays first.
            if (yScale <= 0)
            {
                gameObject.SetActive(false);
            }
        }

        transform.localScale = new Vector3(yScale, yScale, 1);
    }

    public void openMessage(int mesgID)
    {
        // A second open while the box is visible is ignored and does not replace the current
        // message.
        if (isVisible == true)
        {
            return;
        }

            isVisible = true;
            msgReady = false;
            GameManager.gamePaused = true;
            gameObject.SetActive(true);
            changeMessage(mesgID);

            // Reset after changing the message so the new box always grows from nothing.
            yScale = 0;

            GameManager.getInstance().HideCarrotUI();
    }

    public void changeMessage(int mesgID)
    {
        currentMessageID = mesgID;


        if (mesgBox)
        {
            // mesgID must be a valid index into Values, or the lookup throws.
            mesgBox.text = mesgInfo.Values[currentMessageID].text;
        }


        characterIcon.sprite = Resources.Load<Sprite>(mesgInfo.Values[currentMessageID].icon);

    }

    public void closeMessage()
    {
        if (currentMessageID == 5 || currentMessageID == 23)
        {
            // The game is saved before Application.Quit, which is ignored in the editor, so the
            // rest of the close still runs there.
            SaveData.SaveGameData();
            Application.Quit();
        }

        GameManager.gamePaused = false;
        isVisible = false;

        GameManager.getInstance().ShowCarrotUI();
    }

    public IEnumerator readyWait()
    {
        yield return new WaitForSeconds(.25f);
        // Sets msgReady after a quarter second of scaled time.
        msgReady = true;
    }

    public string getMesg(int index)
    {
        return mesgInfo.Values[index].text;
    }
}
