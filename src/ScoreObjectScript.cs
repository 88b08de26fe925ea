/*
 * Score and shield HUD drawn into one UI Text. Score accumulates scaled by Multiplier, and Shield
 * is whatever value the caller last pushed in. At game over the text moves to another anchored
 * position and shows the final score with GameState.WaveNumber. NewGame and ContinueGame move it
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreObjectScript : MonoBehaviour, IScoreBoard
{
	public bool GUIEnable = true;
	public bool GameOverScoreDisplay;
	public bool DisplayTextFlag;
	public string DisplayString = "MCP Puts Text Here";
	public int score;
	public int ScoreFromOverMultiplier = 1000;
	public float Multiplier = 1f;
	public int Shield;
	public Text scoreText;
	public UIPalette palette;
	public Vector2 inGamePosition = new Vector2(816f, -38.4f);
	public Vector2 gameOverPosition = new Vector2(422.4f, -128f);
	public string hudFormat = "Score\n{0}\nShield\n{1}";
	public string gameOverFormat = "Score: {0}\nLevel Reached: {1}";

	private const string BlankText = " ";

	private void Awake()
	{
		if (scoreText == null)
		{
			scoreText = GetComponent<Text>();
		}
		if (scoreText != null && palette != null)
		{
			scoreText.color = palette.hudText;
		}
		// The HUD starts blank and appears only after GUITurnOn, AddToScore or SetShieldDisplay
		// redraws it.
		GUITurnOff();
	}

	private void SetText(string s)
	{
		if (scoreText != null)
		{
			scoreText.text = s;
		}
	}

	private void SetPosition(Vector2 p)
	{
		if (scoreText != null)
		{
			scoreText.rectTransform.anchoredPosition = p;
		}
	}

	public void AddToScore(int incoming)
	{
		// The product is truncated toward zero: with Multiplier 1.5, adding 101 to 0 gives 151.
		score = (int)(score + incoming * Multiplier);
		UpdateDisplay();
	}

	/// <summary>
	/// Resets score and multiplier but leaves Shield alone and does not redraw, so the old text
	/// stays until the next update.
	/// </summary>
	public void NewGame()
	{
		score = 0;
		Multiplier = 1f;
		SetPosition(inGamePosition);
	}

	public void ContinueGame()
	{
		SetPosition(inGamePosition);
	}

	public void GUITurnOn()
	{
		UpdateDisplay();
	}

	public void GUITurnOff()
	{
		SetText(BlankText);
	}

	public void TurnOffTextDisplay()
	{
		GUITurnOff();
	}

	public void UpdateDisplay()
	{
		SetText(string.Format(hudFormat, score, Shield));
	}

	public void SetShieldDisplay(int incoming)
	{
		Shield = incoming;
		UpdateDisplay();
	}

	public void GameOverDisplayOn()
	{
		SetPosition(gameOverPosition);
		// The level shown is the wave number, not GameState.CurrentLevel.
		SetText(string.Format(gameOverFormat, score, GameState.WaveNumber));
	}

	public void GameOverDisplayOff()
	{
		GUITurnOff();
	}
}
