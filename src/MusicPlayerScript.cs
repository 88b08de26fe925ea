/*
 * Plays one of four looping songs on this object's AudioSource and exposes stop, pause, resume and
 * pitch controls. The source is fetched lazily, so these calls also work before Awake has run.
 */
using UnityEngine;

public class MusicPlayerScript : MonoBehaviour
{
    public AudioClip Song01;
    public AudioClip Song02;
    public AudioClip Song03;
    public AudioClip Song04;

    public float halfPitch = 0.5f;

    private AudioSource source;
    private AudioSource Src
    {
        get
        {
            if (source == null)
            {
                source = GetComponent<AudioSource>();
            }
            return source;
        }
    }

    void OnApplicationPause(bool pause)
	{	
		// Returning from an application pause restarts playback.
		if (pause == false)
		{
            Src.Play();
		}
	}

    /// <summary>
    /// Only 1 to 4 pick a clip. Any other value leaves the current clip and restarts it looping
    /// from the beginning.
    /// </summary>
    public void PlaySong(int Incoming) 
    {
        Src.Stop();

        switch (Incoming) 
        {
            case 1:
                Src.clip = Song01;
                break;

            case 2:
                Src.clip = Song02;
                break;

            case 3:
                Src.clip = Song03;
                break;
            case 4:
                Src.clip = Song04;
                break;
        }
            
        Src.loop = true;
        Src.Play();
    }

    public void StopPlayBack()
    {
        Src.Stop();
    }

    public void PlayHalfPitch() 
    {
        // Pitch also changes playback speed, so half pitch plays the song at half speed.
        Src.pitch = halfPitch;
    }

    public void PlayFullPitch() 
    {
        Src.pitch = 1.0f;
    }

    public void PausePlayBack() 
    {
        Src.Pause();
    }

    public void UnPausePlayBack() 
    {
        Src.Play();
    }
}
