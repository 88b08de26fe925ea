/*
 * Routes game audio requests to two looping players and a voice box, looking up each component on
 * first use and caching it. Loop one is reference counted: callers vote it up and down, and it
 * plays while at least one vote is held. Voice cues are forwarded, and some are repeated a set
 * number of times.
 */
using UnityEngine;

public class AudioPlayerMasterScript : MonoBehaviour, IGameAudio
{
	public GameObject LoopPlayer01;
	public GameObject LoopPlayer02;
	public GameObject SingleShotPlayer01;
    public GameObject RoboVoxBox;
    public int roboVoxShieldHitRepeats = 2;
    public int roboVoxGameOverRepeats = 1;
    private int ObjectOneVoteCount;
	private LoopPlayerScript loop1;
	private LoopPlayerScript loop2;
    private RoboVoxBoxScript roboVox;

	private LoopPlayerScript Loop1
	{
		get
		{
			if (loop1 == null)
			{
				loop1 = LoopPlayer01.GetComponent<LoopPlayerScript>();
			}

			return loop1;
		}
	}

	private LoopPlayerScript Loop2
	{
		get
		{
			if (loop2 == null)
			{
				loop2 = LoopPlayer02.GetComponent<LoopPlayerScript>();
			}

			return loop2;
		}
	}

    private RoboVoxBoxScript RoboVox
    {
        get
        {
           if (roboVox == null)
           {
               roboVox = RoboVoxBox.GetComponent<RoboVoxBoxScript>();
           }

           return roboVox;
        }
    }


    //Simple two layer audio, Layer 1 is constant ambient, layer 2 is to key session specific sounds
	public void ObjectOneVoteUp()
	{
		ObjectOneVoteCount++;
		// Only the first vote starts playback; with two voters the count is 2, and the first vote
		// down leaves 1, so the loop keeps playing until the count drops below 1.
		if (ObjectOneVoteCount == 1)
		{
			Loop1.StartLoopPlayBack();
		}
	}

	public void ObjectOneVoteDown()
	{
		ObjectOneVoteCount--;
		if (ObjectOneVoteCount < 1)
		{
			Loop1.StopLoopPlayBack();
		}

	}

	public void LoopTwoStart()
	{
		Loop2.StartLoopPlayBack();
	}

	public void LoopTwoStop()
	{
		Loop2.StopLoopPlayBack();
	}

	public void StopAllAudio()
	{
		Loop1.StopLoopPlayBack();
		Loop2.StopLoopPlayBack();
	}

    public void RoundStart()
    {
        RoboVox.RoundStart();
    }

    public void ShieldHit()
    {
        // Each repeat calls the voice box again in the same frame, so the default of 2 starts two
        // overlapping plays of the same clip.
        for (int num = 0; num < roboVoxShieldHitRepeats; num++)
        {
            RoboVox.ShieldHit();
        }

    }

    public void GameOver()
    {
        for (int num = 0; num < roboVoxGameOverRepeats; num++)
        {
            RoboVox.GameOver();
        }

    }
}
