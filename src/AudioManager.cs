/*
 * Plays background music and action sounds, one AudioSource per sound, from a singleton that
 * survives scene loads and that other scripts reach through Instance. Start begins the music, and
 * each Play method starts its source only when it is idle, so a call made every frame while
 * walking doesn't restart the clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioSource musicSource;
    public AudioSource attackSource;
    public AudioSource walkSource;
    public AudioSource jumpSource;

    public AudioSource chargedAttackSource;

    void Awake()
    {
        // Singleton pattern to ensure only one instance of AudioManager
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second copy, such as one in a scene loaded later, destroys its whole GameObject so
            // Instance keeps pointing at the first.
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // Play background music on start
        musicSource.Play();
    }

    public void PlayAttackClip()
    {

       if (!attackSource.isPlaying){
            attackSource.Play();
        }
    }
    public void PlayChargedAttackClip()
    {

       if (!chargedAttackSource.isPlaying){
            chargedAttackSource.Play();
        }
    }
    public void PlayWalkClip()
    {

       if (!walkSource.isPlaying){
            walkSource.Play();
        }
    }
    public void PlayJumpClip()
    {
        if (!jumpSource.isPlaying){
            jumpSource.Play();
        }
    }
    /// <summary>
    /// Toggles rather than only stopping: musicSource's state decides, and when music is off it
    /// restarts the music, jump, walk and attack sources together.
    /// </summary>
    public void Stop()
    {
        if (musicSource.isPlaying)
        {
            musicSource.Stop();
            jumpSource.Stop();
            walkSource.Stop();
            attackSource.Stop();
            chargedAttackSource.Stop();
        }
        else
        {
            musicSource.Play();
            jumpSource.Play();
            walkSource.Play();
            attackSource.Play();
        }

    }
}
