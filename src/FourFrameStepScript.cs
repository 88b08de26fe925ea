/*
 * Shows one of four texture offsets on this object's material, chosen by AnimationStep. After
 * firstScreenDelay it alternates steps 1 and 2 every cycleSeconds, while ShowShield and
 * ShowSmartBomb briefly show steps 3 and 4. A generation counter makes older pending cycles end
 * when they wake after a newer one has started.
 */
using System.Collections;
using UnityEngine;

public class FourFrameStepScript : MonoBehaviour, IFrontBoard
{

public int AnimationStep = 1;

public Mesh mesh;
public float flashSeconds = 0.5f;
public float cycleSeconds = 2f;
public float offsetStep = 0.5f;
public int OnOff;
public float firstScreenDelay;

private Material material;
private int cycleGeneration;

	void Awake ()
	{
		material = GetComponent<Renderer>().material;
		StartCoroutine(FlashPastFirstScreen());
	}

    public void ShowShield()
    {
        StartCoroutine(ShieldFlash());
    }

    public void ShowSmartBomb()
    {
        StartCoroutine(SmartBombFlash());
    }

    IEnumerator ShieldFlash()
    {
        // Leaves the cycle running; a cycle that wakes during the flash finds step 3 and moves to
        // 1 itself.
        AnimationStep = 3;
        ChangeUVs();
        yield return new WaitForSeconds(flashSeconds);
        AnimationStep = 1;
        ChangeUVs();
    }

    IEnumerator SmartBombFlash()
    {
        // Bumping the generation retires the pending cycle before step 4 shows, and StartCycle
        // below resumes the alternation.
        cycleGeneration++;
        AnimationStep = 4;
        ChangeUVs();
        yield return new WaitForSeconds(flashSeconds);
        AnimationStep = 1;
        ChangeUVs();
        StartCycle();
    }

    IEnumerator FlashPastFirstScreen()
    {
        yield return new WaitForSeconds(firstScreenDelay);
        AnimationStep = 1;
        ChangeUVs();
        StartCycle();
    }

    void StartCycle()
    {
        // A new cycle retires any other pending one, so two starts never leave two cycles.
        StartCoroutine(CycleUVs(++cycleGeneration));
    }

    IEnumerator CycleUVs(int generation)
    {
        yield return new WaitForSeconds(cycleSeconds);

        if (generation != cycleGeneration)
        {
            yield break;
        }

        // Step 4 has no case, so a current cycle that finds it ends without rescheduling.
        switch (AnimationStep)
		{
			case 1:
				AnimationStep = 2;
				ChangeUVs();
				StartCycle();
				break;

			case 2: 
				AnimationStep = 1;
				ChangeUVs();
				StartCycle();
				break;

            case 3:
                AnimationStep = 1;
                ChangeUVs();
                StartCycle();
                break;
		}
		
	}

	private void ChangeUVs()
	{
		switch (AnimationStep)
		{
			case 1:
				// With offsetStep 0.5, steps 1 to 4 map to offsets (0,0), (0.5,0), (0,0.5) and
				// (0.5,0.5).
				material.SetTextureOffset("_MainTex", new Vector2(0, 0));
				break;

				case 2:
				material.SetTextureOffset("_MainTex", new Vector2(offsetStep, 0));
				break;

            case 3:
                material.SetTextureOffset("_MainTex", new Vector2(0, offsetStep));
                break;

            case 4:
                material.SetTextureOffset("_MainTex", new Vector2(offsetStep, offsetStep));
                break;
        }
    }
    


}
