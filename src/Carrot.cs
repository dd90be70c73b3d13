/*
 * Spins a collectible carrot every frame. On first contact with the player it hides the carrot,
 * increments the carrot counter and hands the carrot's object name to SaveData under the current
 * level index. On scene start it asks SaveData whether that name is already saved as collected,
 * and hides itself at once if so, so carrot names must be unique within a level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//use ontriggerenter to change number at the top
public class Carrot : MonoBehaviour
{
    [SerializeField]
    private float rotationAngle;
    [SerializeField]
    private float rotationSpeed;
    private bool collected;
    public CarrotCounter counter;

    void Start()
    {
        if (!counter)
        {
            counter = CarrotCounter.getInstance();
        }

        //for reloading the scene
        if (SaveData.CheckCarrotCollected(GameManager.currentIndex, name))
        {
            collected = true;
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !collected)
        {
            collected = true;
            enabled = false;
            gameObject.SetActive(false);
            
            if (counter)
            {
                counter.inc();
            }

            SaveData.CollectCarrot(GameManager.currentIndex, name);
        }
    }
    // Update is called once per frame
    void Update()
    {
        rotateObject();
    }

    private void rotateObject()
    {
        // The turn is per frame, not per second: with rotationAngle 2 and rotationSpeed 3 the
        // carrot turns 6 degrees each frame.
        transform.Rotate(Vector3.up, rotationAngle * rotationSpeed);
    }
}
