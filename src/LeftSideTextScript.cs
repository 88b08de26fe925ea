using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD text on the left for wave messages and timed alerts such as a shield hit.
/// </summary>
public class LeftSideTextScript : MonoBehaviour, ILeftText
{
	public Text messageText;
	public UIPalette palette;
	public float messageSeconds = 2f;

	/// <summary>
	/// A single space rather than empty clears the visible text.
	/// </summary>
	private const string BlankText = " ";

	/// <summary>
	/// Bumped by every message, so a timed clear only removes its own message.
	/// </summary>
	private int messageGeneration;

	private void Awake()
	{
		if (messageText == null)
		{
			messageText = GetComponent<Text>();
		}
		if (messageText != null && palette != null)
		{
			messageText.color = palette.hudText;
		}
		GUITurnOff();
	}

	private void SetText(string s)
	{
		messageGeneration++;
		if (messageText != null)
		{
			messageText.text = s;
		}
	}

	public void DisplayMessage(string incoming)
	{
		SetText(incoming);
	}

	public void TimedDisplayMessage(string incoming)
	{
		SetText(incoming);
		StartCoroutine(ClearAfterDelay(messageGeneration));
	}

	IEnumerator ClearAfterDelay(int generation)
	{
		yield return new WaitForSeconds(messageSeconds);
		if (generation == messageGeneration)
		{
			GUITurnOff();
		}
	}

	public void GUITurnOff()
	{
		SetText(BlankText);
	}

	public void TurnOffTextDisplay()
	{
		GUITurnOff();
	}
}
