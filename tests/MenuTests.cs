/*
 * Drives the main menu scene through text commands and checks what it leaves behind: the fade-in
 * and volume, the sliding instructions page, the difficulty choice with its fade into the game,
 * and clicks that must change nothing. Play.Menu resets shared state at the start of each test,
 * and waits advance time while their printed output is searched for sounds, texts and scene
 * changes.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 3: the main menu.
/// </summary>
public class MenuTests
{
	[Fact]
	public void Job1OpeningClearsTheFadeRaisesTheVolumeAndPlaysTheMenuSong()
	{
		string first = Play.Menu();
		Assert.Contains("heard MenuSong (MusicPlayer)", first);
		// The volume starts near zero and reaches 0.58 within 2.5 seconds, by which time the
		// overlay's alpha has dropped to 0.
		Assert.True(AudioListener.volume < 0.01f);

		Play.Run("wait 2.5");
		Assert.Equal(0f, Play.Find<Renderer>("FadeOverlay").material.color.a, 2);
		Assert.Equal(0.58f, AudioListener.volume, 2);
	}

	[Fact]
	public void Job2InstructionsSlideOnAndBackWithTheirText()
	{
		Play.Menu();
		Play.Run("click BoxColliderInstructions");
		Play.Run("wait 2");
		// Within two seconds the titles move 60 units left and the page comes in from 60 to the
		// centre.
		Assert.Equal(-60f, GameObject.Find("MainTitles").transform.position.x, 2);
		Assert.Equal(0f, GameObject.Find("InstructionsPage").transform.position.x, 2);
		// A wait of 0 prints the current frame without moving time on, so the shown text can be
		// read.
		Assert.Contains("text InstructionsText: Enemies fall", Play.Run("wait 0"));

		Play.Run("click GoBackDisplay");
		string back = Play.Run("wait 2");
		Assert.Equal(0f, GameObject.Find("MainTitles").transform.position.x, 2);
		Assert.Equal(60f, GameObject.Find("InstructionsPage").transform.position.x, 2);
		Assert.DoesNotContain("InstructionsText", back);

		// Going back while the page still slides on turns both slides round.
		Play.Run("click BoxColliderInstructions");
		Play.Run("wait 0.8");
		Play.Run("click GoBackDisplay");
		Play.Run("wait 2");
		Assert.Equal(0f, GameObject.Find("MainTitles").transform.position.x, 2);
		Assert.Equal(60f, GameObject.Find("InstructionsPage").transform.position.x, 2);
	}

	[Fact]
	public void Job3DifficultySavesFadesAndLoadsTheGameOnce()
	{
		Play.Menu();
		Play.Run("wait 2.5");
		Play.Run("click BoxColliderHard");
		Play.Run("click BoxColliderEasy");
		// The saved level stays 3 after both clicks, so the second choice does not replace the
		// first.
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentDifficultyLevel"));

		// The scene changes between 1.9 and 2.1 seconds after the click, once the volume is nearly
		// silent and the overlay nearly opaque.
		Assert.StartsWith("[scene 0]", Play.Run("wait 1.9"));
		Assert.True(AudioListener.volume < 0.1f);
		Assert.True(Play.Find<Renderer>("FadeOverlay").material.color.a > 0.9f);
		Assert.StartsWith("[scene 1]", Play.Run("wait 0.2"));
	}

	[Fact]
	public void Job3ClicksThatHitNothingOrFallOutsideTheViewportDoNothing()
	{
		Play.Menu();
		Play.Run("click BoxColliderInstructions");
		Play.Run("wait 2");
		// The easy box now lies off the left edge, outside the viewport, where a ray would still meet it.
		Play.Run("click BoxColliderEasy");
		Play.Run("screen 960 1280");
		Play.Run("click 10 700");
		Play.Run("click 480 100");
		Play.Run("wait 3");
		// After three seconds nothing is saved and scene 0 is still loaded, so none of the three
		// clicks started the game.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentDifficultyLevel"));
		Assert.Equal(0, EngineHost.LoadedScene);
	}
}
