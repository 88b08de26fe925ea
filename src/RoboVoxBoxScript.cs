/*
 * Plays voice clips through this object's AudioSource: shield hit and smart bomb play at once, and
 * round start and game over play after their delays in seconds. PlayOneShot lets calls overlap, so
 * each request plays even while an earlier clip is still sounding.
 */
using System.Collections;
using UnityEngine;

public class RoboVoxBoxScript : MonoBehaviour
{
	public AudioClip Sound01;
	public AudioClip Sound02;
	public AudioClip Sound03;
	public AudioClip Sound04;
	public AudioClip Sound05;
    public float roundStartDelay = 4;
    public float gameOverDelay = 3;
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

    public void ShieldHit()
    {
        Src.PlayOneShot(Sound02);
    }

    public void SmartBomb()
    {
        Src.PlayOneShot(Sound03);
    }

    public void RoundStart()
    {
        // Each call starts its own timer, so two calls in one frame play the clip twice, together.
        StartCoroutine(DelayedRoundStart());
    }

    public void GameOver()
    {
        StartCoroutine(DelayedGameOver());
    }

    IEnumerator DelayedRoundStart()
    {
        yield return new WaitForSeconds(roundStartDelay);
        Src.PlayOneShot(Sound01);
    }

    IEnumerator DelayedGameOver()
    {
        yield return new WaitForSeconds(gameOverDelay);
        Src.PlayOneShot(Sound04);
    }

}
