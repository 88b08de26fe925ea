/*
 * Shows a card at full opacity and waits TimeUntilFade seconds. It then lowers the material alpha
 * each frame and destroys the object once alpha reaches zero.
 */
using System.Collections;
using UnityEngine;

public class StageCardFadeoutScript : MonoBehaviour
{
	public int TimeUntilFade = 2;
	public float fadeDuration = 2f;
	public float timeLeft = 3f;
	public float alphaDivisor = 0.8f;

	private bool fadeFlag;
	private Renderer rend;

	private void SetAlpha(float a)
	{
		Color c = rend.material.color;
		c.a = a;
		rend.material.color = c;
	}

	private void Awake()
	{
		rend = GetComponent<Renderer>();
		if (rend != null)
		{
			SetAlpha(1f);
		}
	}

	private void Start()
	{
		StartCoroutine(StartTimer());
	}

	private void Update()
	{
		if (!fadeFlag || rend == null)
		{
			return;
		}
		if (rend.material.color.a > 0f)
		{
			timeLeft -= Time.deltaTime;
			// With the defaults, alpha starts near 3 / 2 / 0.8 = 1.875 and reaches zero when
			// timeLeft does, three seconds into the fade.
			SetAlpha(timeLeft / fadeDuration / alphaDivisor);
			return;
		}
		Destroy(gameObject);
	}

	private IEnumerator StartTimer()
	{
		yield return new WaitForSeconds(TimeUntilFade);
		fadeFlag = true;
	}
}
