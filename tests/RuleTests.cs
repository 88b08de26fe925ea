/*
 * Checks the small helpers and the game rules that the jobs rely on: random ranges, wave lookup,
 * panning, wave counting, the shield's end, touch range, score multiplier, loop votes, timed
 * messages and double kills. Helper tests build ScriptableObjects directly, while rule tests start
 * the game through Play.Game.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 16 and the rules that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void Job16RandomCompatKeepsOrderedReversedAndEqualBounds()
	{
		Random.InitState(7);
		for (int i = 0; i < 500; i++)
		{
			// An ordered range leaves out its maximum, giving 5 to 9, while a reversed one gives 6
			// to 10, and equal bounds return that bound.
			int ordered = RandomCompat.RangeInt(5, 10);
			Assert.InRange(ordered, 5, 9);
			int reversed = RandomCompat.RangeInt(10, 5);
			Assert.InRange(reversed, 6, 10);
		}
		Assert.Equal(4, RandomCompat.RangeInt(4, 4));
	}

	[Fact]
	public void Job16WaveTableGetAuthoredIsOneBasedAndNullOutsideTheList()
	{
		WaveTable table = ScriptableObject.CreateInstance<WaveTable>();
		// An empty table returns null, and with two entries index 1 is the first while 0 and 3
		// fall outside.
		Assert.Null(table.GetAuthored(1));
		WaveEntry first = new WaveEntry();
		WaveEntry second = new WaveEntry();
		table.waves = new[] { first, second };
		Assert.Same(first, table.GetAuthored(1));
		Assert.Same(second, table.GetAuthored(2));
		Assert.Null(table.GetAuthored(0));
		Assert.Null(table.GetAuthored(3));
	}

	[Fact]
	public void StereoPanScalesByHalfWidthAndClampsBeyondTheEdge()
	{
		GameTuning tuning = ScriptableObject.CreateInstance<GameTuning>();
		Assert.Equal(0f, StereoPan.FromX(null, 7.8f));
		// With the default tuning, 7.8 pans to 0.3, which fits a half-width of 26, and -40 clamps
		// to -0.6. Null tuning or a zero range gives 0.
		Assert.Equal(0.3f, StereoPan.FromX(tuning, 7.8f), 4);
		Assert.Equal(-0.6f, StereoPan.FromX(tuning, -40f), 4);
		tuning.spawnXRange = 0f;
		Assert.Equal(0f, StereoPan.FromX(tuning, 7.8f));
	}

	[Fact]
	public void Job16WaveCountingNeedsAuthoredPlusAddedDeathsOncePerWaveAndOnlyInAWave()
	{
		MCPScript mcp = Play.Game();
		mcp.waves.waves[0].spawnRate = 0.05f;
		mcp.waves.waves[0].counts = new[] { 2 };
		Play.Run("wait 6.2");
		// The one added enemy means three deaths are needed for the two authored ones: two deaths
		// leave the wave at 1, the third moves it to 2, and the fourth does not move it again.
		mcp.AddEnemyToCount();
		mcp.EnemyDead();
		mcp.EnemyDead();
		Play.Run("wait 0.02");
		Assert.Equal(1, GameState.WaveNumber);

		mcp.EnemyDead();
		mcp.EnemyDead();
		Play.Run("wait 0.02");
		Assert.Equal(2, GameState.WaveNumber);

		mcp.EnemyDead();
		mcp.AddEnemyToCount();
		Play.Run("wait 0.02");
		// A fifth death leaves EnemiesDead at 4 and the wave at 2.
		Assert.Equal(4, mcp.EnemiesDead);
		Assert.Equal(2, GameState.WaveNumber);
	}

	[Fact]
	public void AShieldOfExactlyZeroSurvivesAndHitsAfterGameOverAreIgnored()
	{
		MCPScript mcp = Play.Game();
		Play.Run("wait 3.1");
		Play.Run("send MCP ShieldImpact 100");
		// A shield of exactly 0 only reduces power, and the game ends once it falls below zero.
		// Later hits leave the power at -1 and play no ground tone.
		Assert.Equal(0, mcp.ShieldPower);
		Assert.Equal("SHIELD POWER REDUCED", Play.Text("LeftSideText"));
		Assert.False(Play.Find<Renderer>("GameOverCard(Clone)").enabled);

		Play.Run("send MCP ShieldImpact 1");
		Assert.True(Play.Find<Renderer>("GameOverCard(Clone)").enabled);
		string late = Play.Run("send MCP ShieldImpact 50");
		Assert.Equal(-1, mcp.ShieldPower);
		Assert.DoesNotContain("GroundHitTone", late);
	}

	[Fact]
	public void ShootingIgnoresEnemiesBeyondTheTouchRange()
	{
		MCPScript mcp = Play.Game();
		mcp.tuning.touchRaycastRange = 15f;
		Play.Run("wait 6");
		Play.Until(() => Play.InView("CubeEnemy1(Clone)") != null);
		// The enemy shows on screen, yet with a 15-unit range the click neither scores nor
		// destroys it.
		Play.Run("click CubeEnemy1(Clone)");
		Assert.Equal(0, Play.Find<ScoreObjectScript>("ScoreObject").score);
		Assert.Equal(0, Play.Count("Explosion(Clone)"));
	}

	[Fact]
	public void TheScoreMultiplierAppliesBeforeTruncationUntilANewGame()
	{
		Play.Game();
		ScoreObjectScript score = Play.Find<ScoreObjectScript>("ScoreObject");
		score.Multiplier = 1.5f;
		score.AddToScore(100);
		score.AddToScore(1);
		// Each addition is multiplied before it is truncated: 100 × 1.5 gives 150, and 1 × 1.5
		// gives 1.5, which truncates to 1, so the score is 151. After NewGame, 3 stays 3, so the
		// multiplier is back to 1.
		Assert.Equal(151, score.score);
		score.NewGame();
		score.AddToScore(3);
		Assert.Equal(3, score.score);
	}

	[Fact]
	public void LoopOneVotesStartOnTheFirstAndStopBelowOne()
	{
		Play.Game();
		AudioPlayerMasterScript audio = Play.Find<AudioPlayerMasterScript>("AudioPlayer");
		AudioSource loopOne = Play.Find<AudioSource>("LoopPlayer01");
		audio.ObjectOneVoteUp();
		audio.ObjectOneVoteUp();
		audio.ObjectOneVoteDown();
		// Two votes up and one down leave a count of 1, which keeps the loop playing, and the
		// second vote down reaches 0 and stops it.
		Assert.True(loopOne.isPlaying);
		audio.ObjectOneVoteDown();
		Assert.False(loopOne.isPlaying);

		// An extra vote down leaves the count negative, so the next vote up does not restart it.
		audio.ObjectOneVoteDown();
		audio.ObjectOneVoteUp();
		Assert.False(loopOne.isPlaying);
	}

	[Fact]
	public void ATimedMessageClearsOnlyIfNoOtherMessageTookItsPlace()
	{
		Play.Game();
		LeftSideTextScript left = Play.Find<LeftSideTextScript>("LeftSideText");
		Play.Run("wait 3.1");
		left.TimedDisplayMessage("FIRST");
		Play.Run("wait 1");
		left.TimedDisplayMessage("SECOND");
		Play.Run("wait 1.5");
		// SECOND still shows 2.5 seconds after FIRST was set, and the text clears to a single
		// space within 2.1 seconds of SECOND.
		Assert.Equal("SECOND", Play.Text("LeftSideText"));
		Play.Run("wait 0.6");
		Assert.Equal(" ", Play.Text("LeftSideText"));
	}

	[Fact]
	public void AnEnemyHitAndBlastInOneFrameScoresAndCountsOnce()
	{
		MCPScript mcp = Play.Game();
		Play.Run("wait 6.1");
		GameObject rock = GameObject.Find("CubeEnemy1(Clone)");
		rock.SendMessage("YouHaveBeenHit");
		rock.SendMessage("DeathByNumberBlast");
		// Both messages arrive in one frame, yet the enemy scores 100 just once and counts as a
		// single death.
		Play.Run("wait 0.02");
		Assert.Equal(100, Play.Find<ScoreObjectScript>("ScoreObject").score);
		Assert.Equal(1, mcp.EnemiesDead);
	}
}
