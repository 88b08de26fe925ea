/*
 * Plays the game scene through the Play helper's text commands (wait, click, send, key) and checks
 * the output string each command returns for shown text, heard clips and scene loads, along with
 * the live objects and game state. Play.Game starts a game, optionally at a difficulty, and
 * returns the MCPScript whose wave and tuning data a test may change before the first wave spawns.
 * Play.Until keeps the game running until its condition holds. Each test covers one part of play,
 * from the first wave through hits, game over, the restart menu, pausing and the smart bomb.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4 to 12: the game scene.
/// </summary>
public class GameTests
{
	[Theory]
	[InlineData(1, "EuropaStage(Clone)", "WAVE 1: ROCKS INCOMING")]
	[InlineData(2, "IndustrialStage(Clone)", "WAVE 17")]
	[InlineData(4, "EuropaStage(Clone)", "WAVE 1: ROCKS INCOMING")]
	public void Job4StartLoadsTheSavedZoneAndRunsItsFirstWave(int difficulty, string stage, string message)
	{
		MCPScript mcp = Play.Game(difficulty);
		// The stage clone exists after 2.9 seconds, before any score text is shown; the score, the
		// wave message and its tone all arrive within the next 0.2 seconds.
		Assert.DoesNotContain("Score", Play.Run("wait 2.9"));
		Assert.NotNull(GameObject.Find(stage));

		string started = Play.Run("wait 0.2");
		Assert.Contains("text ScoreObject: Score / 0 / Shield / 100", started);
		Assert.Contains("text LeftSideText: " + message, started);
		Assert.Contains("heard WaveStartTone (MCP)", started);
		// Three first-wave rocks are expected 5.5 seconds later, except at difficulty 2, which
		// starts at a generated wave 17 in the industrial zone.
		if (difficulty != 2)
		{
			Play.Run("wait 5.5");
			Assert.Equal(3, Play.Count("CubeEnemy1(Clone)"));
		}
	}

	[Fact]
	public void Job5ClickingAnEnemyDestroysItAndScores()
	{
		Play.Game();
		Play.Run("wait 6");
		GameObject rock = null;
		// The assignment inside the condition keeps the first rock found in view, so the click
		// below targets a visible one.
		Play.Until(() => (rock = Play.InView("CubeEnemy1(Clone)")) != null);

		string shot = Play.Run("click CubeEnemy1(Clone)");
		// Compared with == so that the destroyed rock counts as null through UnityEngine.Object's
		// equality; Assert.Null would look only at the reference.
		Assert.True(rock == null);
		Assert.Equal(1, Play.Count("Explosion(Clone)"));
		Assert.Contains("text ScoreObject: Score / 100 / Shield / 100", shot);
	}

	[Fact]
	public void Job6AGroundHitCostsShieldWithFlashToneVoiceShakeAndMessage()
	{
		MCPScript mcp = Play.Game();
		// A spawn rate of 5 and a count of 2 put two cubes into the first wave; the first to land
		// takes the shield from 100 to 80, and the output Until returns is searched for the tones.
		mcp.waves.waves[0].spawnRate = 5f;
		mcp.waves.waves[0].counts = new[] { 2 };
		string heard = Play.Until(() => mcp.ShieldPower < 100);
		Assert.Equal(80, mcp.ShieldPower);
		Assert.Contains("heard GroundHitTone (MCP)", heard);
		Assert.Contains("heard VoiceShieldHit (RoboVoxBox)", heard);
		Assert.Equal("SHIELD POWER REDUCED", Play.Text("LeftSideText"));
		// The flash is read as the front board's texture offset, here (0, 0.5); the smart bomb in
		// Job12 gives (0.5, 0.5).
		Assert.Equal(new Vector2(0f, 0.5f), Play.Find<Renderer>("FrontBoard").material.GetTextureOffset("_MainTex"));
		Assert.Equal(2, Play.Find<ShakeScript>("Main Camera").ShakeStatus);

		Play.Run("wait 2");
		// Two seconds later the message has been replaced by a single space.
		Assert.Equal(" ", Play.Text("LeftSideText"));
	}

	[Fact]
	public void Job7TheNextWaveStartsWhenEveryEnemyIsDeadAndSwapsTheZone()
	{
		MCPScript mcp = Play.Game();
		// Making zone 2 start at wave 2 lets the second wave swap the Europa stage for the
		// industrial one.
		mcp.tuning.zoneStartWaves = new[] { 1, 2, 3 };
		Play.Run("wait 6");
		// Wave 1 has three cubes, and the wave number stays 1 until the third has been blasted.
		for (int i = 0; i < 3; i++)
		{
			Play.Until(() => GameObject.Find("CubeEnemy1(Clone)") != null);
			Assert.Equal(1, GameState.WaveNumber);
			Play.Run("send CubeEnemy1(Clone) DeathByNumberBlast");
		}

		Assert.Contains("text LeftSideText: WAVE 2: DIAGONALS", Play.Run("wait 0"));
		Assert.Equal(2, GameState.WaveNumber);
		Assert.Null(GameObject.Find("EuropaStage(Clone)"));
		Assert.NotNull(GameObject.Find("IndustrialStage(Clone)"));

		// A restart goes back to zone 1, and so does a Continue after it.
		foreach (string button in new[] { "RestartButton", "ContinueButton" })
		{
			// An impact of 101 is more than the full shield of 100, so the game ends; after 3.1
			// seconds the restart menu's buttons answer clicks.
			Play.Run("send MCP ShieldImpact 101");
			Play.Run("wait 3.1");
			Play.Run("click " + button);
			Play.Run("wait 3");
			Assert.NotNull(GameObject.Find("EuropaStage(Clone)"));
		}
	}

	[Fact]
	public void Job8CubesAndDiagonalsFallToTheGroundLine()
	{
		MCPScript mcp = Play.Game();
		// One cube and one diagonal, of which only one has spawned by 6.1 seconds.
		mcp.waves.waves[0].counts = new[] { 1, 1 };
		Play.Run("wait 6.1");
		Assert.Equal(1, Play.Count("CubeEnemy1(Clone)") + Play.Count("BlueDiagonol1(Clone)"));

		// Both must land to reach 55: with the cube costing 20 as in Job6, the diagonal costs the
		// other 25; after that no SpaceRock is left.
		Play.Until(() => mcp.ShieldPower == 55);
		Assert.Empty(GameObject.FindGameObjectsWithTag("SpaceRock"));
	}

	[Fact]
	public void Job8BonusMonstersDropSplittersVoteLoopOneAndLeaveEitherEdgeWithoutDamage()
	{
		MCPScript mcp = Play.Game(1, 2);
		mcp.waves.waves[0].counts = new[] { 0, 0, 2 };
		Assert.Contains("heard AmbientLoop (LoopPlayer01)", Play.Run("wait 7.3"));
		AudioSource loopOne = Play.Find<AudioSource>("LoopPlayer01");
		// Sorting the two monsters' travel directions and comparing them with 1 and 2 checks that
		// they head different ways.
		IEnumerable<int> directions = GameObject.FindGameObjectsWithTag("SpaceRock")
			.Select(rock => rock.GetComponent<BonusMonster1Script>()).Where(m => m != null).Select(m => m.TravelDirection);
		Assert.Equal(new[] { 1, 2 }, directions.OrderBy(d => d));
		int splitters = 0;
		Play.Until(() =>
		{
			// Each splitter is shot down so that none reaches the ground.
			foreach (GameObject member in GameObject.FindGameObjectsWithTag("SpaceRock"))
			{
				// Only splitter members that have a parent are counted and blasted, on every pass
				// of Until; the loop ends once no bonus monster is left.
				if (member.name == "MiniSplitterMember" && member.transform.parent != null)
				{
					splitters++;
					member.SendMessage("DeathByNumberBlast");
				}
			}
			return GameObject.Find("BonusMonster1(Clone)") == null;
		});

		// At least one splitter was dropped, none cost any shield, and loop one has stopped now
		// that the monsters are gone.
		Assert.True(splitters > 0);
		Assert.Equal(100, mcp.ShieldPower);
		Assert.False(loopOne.isPlaying);
	}

	[Fact]
	public void Job8AFleetCountsAndKillsEachMemberOnItsOwn()
	{
		MCPScript mcp = Play.Game();
		// One fleet of four members, which has moved down after half a second.
		mcp.waves.waves[0].counts = new[] { 0, 0, 0, 1 };
		Play.Run("wait 6.1");
		GameObject fleet = GameObject.Find("EnemyFleet1(Clone)");
		float startY = fleet.transform.position.y;
		Play.Run("wait 0.5");
		Assert.True(fleet.transform.position.y < startY);

		// Each hit removes one member and leaves the wave at 1 until the last one; the fleet then
		// counts as null, wave 2 begins and the score is 4 × 100 = 400.
		for (int left = 4; left > 0; left--)
		{
			Assert.Equal(1, GameState.WaveNumber);
			Assert.Equal(left, Play.Count("EnemyFleet1Member"));
			Play.Run("send EnemyFleet1Member YouHaveBeenHit");
		}
		Assert.True(fleet == null);
		Assert.Equal(2, GameState.WaveNumber);
		Assert.Equal(400, Play.Find<ScoreObjectScript>("ScoreObject").score);
	}

	[Fact]
	public void Job9GameOverClearsThePlayAndShowsTheSummaryAndRestartMenuOnce()
	{
		MCPScript mcp = Play.Game();
		Play.Run("wait 7");
		string over = Play.Run("send MCP ShieldImpact 101");
		Assert.Contains("heard GameOverTone (MCP)", over);
		Assert.DoesNotContain("enemy ", over);
		Assert.True(Play.Find<Renderer>("GameOverCard(Clone)").enabled);
		Assert.Null(GameObject.Find("EuropaStage(Clone)"));
		Assert.False(Play.Find<AudioSource>("LoopPlayer02").isPlaying);
		Assert.InRange(Play.Find<ShakeScript>("Main Camera").shakeAmount, 0.9f, 1f);

		// The summary replaces the score text 3.1 seconds after the game over, and one second
		// later exactly one restart menu exists.
		string summary = Play.Run("wait 3.1");
		Assert.Contains("heard VoiceGameOver (RoboVoxBox)", summary);
		Assert.Contains("text ScoreObject: Score: 0 / Level Reached: 1", summary);
		Play.Run("wait 1");
		Assert.Equal(1, Play.Count("RestartMenu(Clone)"));
	}

	[Fact]
	public void Job10TheRestartMenuRestartsContinuesOrGoesToTheMainMenu()
	{
		// Difficulty 2 starts at wave 17; both Continue and Restart bring back wave 17 with a full
		// shield in the industrial zone and close the restart menu.
		Play.Game(2);
		Play.Run("wait 4");
		foreach (string button in new[] { "ContinueButton", "RestartButton" })
		{
			Play.Run("send MCP ShieldImpact 101");
			Play.Run("wait 3.1");
			// The generated wave 17 was still in its gap, and spawns nothing after the game over.
			Assert.Empty(GameObject.FindGameObjectsWithTag("SpaceRock"));
			Play.Run("click " + button);
			string resumed = Play.Run("wait 3");
			Assert.Contains("text LeftSideText: WAVE 17", resumed);
			Assert.Contains("Shield / 100", resumed);
			Assert.Equal(0, Play.Count("RestartMenu(Clone)"));
			Assert.NotNull(GameObject.Find("IndustrialStage(Clone)"));
		}

		Play.Run("send MCP ShieldImpact 101");
		Play.Run("wait 3.1");
		// The main menu button loads scene 0, which opens the returned output.
		Assert.StartsWith("[scene 0]", Play.Run("click MainMenuButton"));
	}

	[Fact]
	public void Job11EscapePausesAndResumesOnlyDuringPlay()
	{
		Play.Game();
		// Escape before play starts, 3.1 seconds in, opens no pause screen.
		Play.Run("key Escape");
		Assert.Equal(0, Play.Count("PauseScreen(Clone)"));

		Play.Run("wait 3.1");
		// Pausing sets the time scale and volume to 0; a second Escape sets both back to 1.
		Assert.StartsWith("[scene 1] time scale 0, volume 0.00", Play.Run("key Escape"));
		Assert.Equal(1, Play.Count("PauseScreen(Clone)"));
		Assert.StartsWith("[scene 1] time scale 1, volume 1.00", Play.Run("key Escape"));
		Assert.Equal(0, Play.Count("PauseScreen(Clone)"));

		Play.Run("key Escape");
		// The resume button and the main menu button both leave the time scale at 1.
		Assert.StartsWith("[scene 1] time scale 1, volume 1.00", Play.Run("click ResumeButton"));
		Play.Run("key Escape");
		Assert.StartsWith("[scene 0] time scale 1", Play.Run("click MainMenuButton"));
	}

	[Fact]
	public void Job12TheSmartBombFlashesShakesAndSoundsAndBlastsScoreLikeHits()
	{
		Play.Game();
		Play.Run("wait 6.1");
		// Sent 6.1 seconds in, once the first wave's rocks exist, so the blast below has a cube to
		// hit.
		string bomb = Play.Run("send MCP TellBGToSmartBomb");
		Assert.Contains("heard SmartBombTone (MCP)", bomb);
		Assert.Equal(new Vector2(0.5f, 0.5f), Play.Find<Renderer>("FrontBoard").material.GetTextureOffset("_MainTex"));
		Assert.InRange(Play.Find<ShakeScript>("Main Camera").shakeAmount, 0.1f, 0.15f);

		// A rock blasted after the bomb leaves a SmartBombExplosion and scores 100, as a click
		// does in Job5.
		string blast = Play.Run("send CubeEnemy1(Clone) DeathByNumberBlast");
		Assert.Equal(1, Play.Count("SmartBombExplosion(Clone)"));
		Assert.Contains("Score / 100 /", blast);
	}
}
