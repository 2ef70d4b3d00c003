/*
 * Shows the movie only in the attract level, since Start hides the object for any other level
 * type. PlayMovie and PauseMovie drive the movie texture and its audio source together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class Movie : MonoBehaviour
{
    private GameController gc;
    public VideoPlayer videoPlayer;
    public MovieTexture myMovie;
    public AudioSource myAudio;
    void Awake()
    {
        gc = GameController.gameController;
        videoPlayer = GetComponent<VideoPlayer>();
    }

    /// <summary>
    /// Awake has already cached gc by now, so the level type can be read here.
    /// </summary>
    void Start()
    {
        if (gc.levelType != "Attract")
        {
            gameObject.SetActive(false);
        }
    }

    public void PlayMovie()
    {
        if (myMovie != null)
        {
            myMovie.Play();
            myAudio.Play();
        }
    }

    public void PauseMovie()
    {
        if (myMovie != null)
        {
            myMovie.Pause();
            myAudio.Pause();
        }
    }

    void Update()
    {

    }
}
