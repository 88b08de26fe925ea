/*
 * Camera shake run by a small state machine in Update. MildShake and ExtremeShake set ShakeStatus
 * to 2 with a duration and radius. Update then jitters the local position inside a sphere while
 * both values count down. When the duration runs out, it returns to the idle state 1 and starts a
 * coroutine that glides the camera from waypoint1 to waypoint2.
 */
using System.Collections;
using UnityEngine;

public class ShakeScript : MonoBehaviour, ICameraShake
{
	public float decreaseFactor = 0.04f;
	public float shake;
	public float shakeAmount;
	public Transform waypoint1;
	public Transform waypoint2;
	public float moveSpeed = 1f;
	public int ShakeStatus = 1;

	public float mildShake = 0.2f;
	public float mildShakeAmount = 0.15f;
	public float extremeShake = 1f;
	public float extremeShakeAmount = 1f;
	public float shakeDecrease = 0.4f;

	public float i;
	private Coroutine glide;

	private void Update()
	{
		switch (ShakeStatus)
		{
			case 0:
				return;
			case 1:
				return;
			case 2:
				if (shake > 0f)
				{
					// Only local position is jittered; the glide that follows sets world position.
					transform.localPosition = Random.insideUnitSphere * shakeAmount;
					shake -= Time.deltaTime * decreaseFactor;
					// Both values decay at the same rate: with shakeDecrease 0.4, a mild shake of
					// 0.2 lasts about half a second.
					shakeAmount -= Time.deltaTime * decreaseFactor;
					return;
				}
				shake = 0f;
				ShakeStatus = 1;
				// The camera glides from waypoint1 to waypoint2. Both must be assigned, or
				// Distance throws.
				// An earlier glide still running is stopped, so two never share i.
				if (glide != null)
				{
					StopCoroutine(glide);
				}
				glide = StartCoroutine(BackToStartPos());
				return;
			default:
				return;
		}
	}

	public void MildShake()
	{
		ShakeStatus = 2;
		shake = mildShake;
		shakeAmount = mildShakeAmount;
		decreaseFactor = shakeDecrease;
	}

	public void ExtremeShake()
	{
		ShakeStatus = 2;
		shake = extremeShake;
		shakeAmount = extremeShakeAmount;
		decreaseFactor = shakeDecrease;
	}

	private IEnumerator BackToStartPos()
	{
		float dist = Vector3.Distance(waypoint1.position, waypoint2.position);
		// Each frame advances i by moveSpeed divided by the distance, so the glide takes about
		// dist / moveSpeed seconds.
		for (i = 0f; i < 1f; i += moveSpeed * Time.deltaTime / dist)
		{
			transform.position = Vector3.Lerp(waypoint1.position, waypoint2.position, i);
			yield return null;
		}
	}
}
