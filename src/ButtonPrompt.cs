using UnityEngine;
using UnityEngine.UI;

public class ButtonPrompt : MonoBehaviour
{
    private static ButtonPrompt instance;
    public Camera cam;
    private float currAlpha;

    [SerializeField]
    private bool active = false;
    [SerializeField]
    private bool bigLock = false;

    public static ButtonPrompt getInstance()
    {
        return instance;
    }

    public Sprite[] pics;   // Array of sprites for prompt image
    [SerializeField]
    private Canvas imageCanvas;

    /**
     * When script instance loaded.
     */
    private void Awake()
    {
        instance = this;
    }

    // Initialization
    public void Start()
    {
        Color newColor = GetComponent<Image>().color;
        newColor.a = 0;
        GetComponent<Image>().color = newColor;

        currAlpha = 0;
        active = false;
    }

    /**
     * Update during each frame.
     */
    public void Update()
    {
        // Steps of 0.01 per frame with no time factor, so a full fade takes about 100 frames and
        // depends on frame rate. Alpha can overshoot 1 or drop below 0 by a small amount.
        if (active)
        {
            if(currAlpha < 1)
            { 
                currAlpha = currAlpha + 0.01f;
            }
        }
        else
        {
            if(currAlpha > 0)
            {
                currAlpha = currAlpha - 0.01f;
            }
        }

        Color newColor = GetComponent<Image>().color;
        newColor.a = currAlpha;
        GetComponent<Image>().color = newColor;
        // Only the camera's yaw is copied, so the prompt faces the camera around the vertical axis
        // without tilting.
        this.transform.rotation = Quaternion.Euler(0, cam.transform.rotation.eulerAngles.y, 0);
    }

    /**
     * Enable the btn prompt
     * 
     * @param spriteID the prompt that is supplied to the GameObject
     */
    public void enable(int spriteID)
    {
        // While already showing, a new spriteID is ignored; call setSprite to change the image.
        if (!active)
        {
            GetComponent<Image>().sprite = pics[spriteID];
            active = true;
        }
    }

    /**
     * Set the sprite of the Image on this GameObject.
     * 
     * @param spriteID the sprite to be set.
     */
    public void setSprite(int spriteID)
    {
        GetComponent<Image>().sprite = pics[spriteID];
    }

    /**
     * Set the image's scale on the Canvas.
     * 
     * @param scale the scale factor to be multiplied by.
     */
    public void setImageSize(int scale)
    {
        // Multiplies on top of the current factor; calling it twice with 2 gives 4x.
        imageCanvas.scaleFactor *= scale;
    }

    /**
     * Disable the button prompt, unless it is locked.
     */
    public void disable()
    {
        // While bigLock is set, disable is ignored and the prompt stays visible.
        if (!bigLock)
        {
            active = false;
        }
    }

    /**
     * Reverse the lock on bigLock.
     */
    public void toggleBigLock()
    {
        bigLock = !bigLock;
    }
}
