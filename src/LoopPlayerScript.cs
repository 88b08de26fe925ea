/*
 * Starts and stops looping playback on this object's AudioSource, which is fetched on first use
 * and then cached.
 */
using UnityEngine;

public class LoopPlayerScript : MonoBehaviour 
{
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

	public void StartLoopPlayBack()
	{
		Src.loop = true;
		Src.Play();
	}

	public void StopLoopPlayBack()
	{
		Src.Stop();
	}
}
