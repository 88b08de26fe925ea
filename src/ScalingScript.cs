/*
 * Hides the renderer on Awake. Once UniformScale is set positive, it shows the renderer and grows
 * it uniformly as timeLeft runs down.
 */
using UnityEngine;

public class ScalingScript : MonoBehaviour
{
	public float fadeDuration = 2f;
	public float timeLeft = 3f;
	public bool IsVisible;
	public float UniformScale;
	public float half = 2f;

	private Renderer rend;

	private void Awake()
	{
		rend = GetComponent<Renderer>();
		rend.enabled = false;
	}

	private void Update()
	{
		if (UniformScale > 0f)
		{
			timeLeft -= Time.deltaTime;
			float size = timeLeft / fadeDuration;
			// With fadeDuration 2 and half 2, timeLeft 3 gives a scale of 0.25 and timeLeft 0
			// gives 1. While the scale is not positive, the timer resets.
			UniformScale = 1 - (size / half);
			transform.localScale = Vector3.one * UniformScale;
			if (!IsVisible)
			{
				MakeVisible();
			}
		}
		else
		{
			timeLeft = fadeDuration;
		}
	}

	private void MakeVisible()
	{
		rend.enabled = true;
		IsVisible = true;
	}
}
