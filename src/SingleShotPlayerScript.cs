/*
 * Plays one of four clips on demand through this object's AudioSource, which is found on first use
 * and cached. Each method uses PlayOneShot, so clips can overlap one another.
 */
using UnityEngine;

public class SingleShotPlayerScript : MonoBehaviour {
    public AudioClip Sound01;
    public AudioClip Sound02;
    public AudioClip Sound03;
    public AudioClip Sound04;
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


    public void PlaySound01()
    {
       Src.PlayOneShot(Sound01);

    }

    public void PlaySound02()
    {
        Src.PlayOneShot(Sound02);
    }
    public void PlaySound03()
    {
        Src.PlayOneShot(Sound03);
    }

    public void PlaySound04()
    {
        Src.PlayOneShot(Sound04);
    }
}
