/*
 * Checks game audio, the camera with its letterboxed presentation, and the short-lived effects,
 * starting each test from Play.Menu or Play.Game and moving time on with wait commands. Sounds are
 * checked through the printed "heard clip (player)" lines, which Times counts, and pictures
 * through transforms, colours, texture offsets and camera rects.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13 to 15: audio, camera and picture, and effects.
/// </summary>
public class PartsTests
{
	static int Times(string text, string part)
	{
		// Splitting gives one more piece than there are matches, so "aXbX" split on "X" gives
		// three pieces and a count of 2, and text without part gives 0.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void Job13GameAudioPlaysLoopsVoicesOneShotsAndPannedEffects()
	{
		MCPScript mcp = Play.Game();
		// The round-start voice plays between 3.9 and 4.1 seconds after the game starts.
		Assert.DoesNotContain("VoiceRoundStart", Play.Run("wait 3.9"));
		Assert.Contains("heard VoiceRoundStart (RoboVoxBox)", Play.Run("wait 0.2"));
		Assert.Contains("heard WaveLoop (LoopPlayer02)", Play.Run("wait 2"));
		Assert.Equal(2, Times(Play.Run("send MCP ShieldImpact 10"), "heard VoiceShieldHit (RoboVoxBox)"));
		Assert.Contains("heard Blip03 (SingleShotPlayer01)", Play.Run("send SingleShotPlayer01 PlaySound03"));

		GameObject rock = GameObject.Find("CubeEnemy1(Clone)");
		// The expected pan comes from the enemy's x before the hit; a spatial blend of 0 leaves
		// panStereo alone to place the sound, and the nonzero check keeps a centred enemy from
		// passing by chance.
		float expected = StereoPan.FromX(mcp.tuning, rock.transform.position.x);
		Play.Run("send CubeEnemy1(Clone) YouHaveBeenHit");
		AudioSource boom = Play.Find<AudioSource>("Explosion(Clone)");
		Assert.Equal(0f, boom.spatialBlend);
		Assert.Equal(expected, boom.panStereo, 3);
		Assert.NotEqual(0f, expected);

		Assert.Contains("heard VoiceGameOver (RoboVoxBox)", Play.Run("send MCP ShieldImpact 200") + Play.Run("wait 3"));
		Assert.False(Play.Find<AudioSource>("LoopPlayer02").isPlaying);
	}

	[Fact]
	public void Job13TheMusicPlayerChoosesSongsPitchAndPauseAndResumesOnUnpause()
	{
		Play.Menu();
		MusicPlayerScript music = Play.Find<MusicPlayerScript>("MusicPlayer");
		AudioSource source = Play.Find<AudioSource>("MusicPlayer");
		music.PlaySong(3);
		music.PlaySong(9);
		// A request for song 9 also plays Song03, so that frame prints the clip twice.
		Assert.Equal(2, Times(Play.Run("wait 0"), "heard Song03 (MusicPlayer)"));
		Assert.True(source.loop);

		music.PlayHalfPitch();
		Assert.Equal(0.5f, source.pitch);
		music.PlayFullPitch();
		Assert.Equal(1f, source.pitch);
		music.PausePlayBack();
		Assert.False(source.isPlaying);
		EngineHost.ApplicationPause(false);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void Job14TheShakeGlidesBackAndTheFrontBoardCyclesItsFrames()
	{
		Play.Game();
		Play.Run("wait 0.1");
		Renderer board = Play.Find<Renderer>("FrontBoard");
		Assert.Equal(new Vector2(0f, 0f), board.material.GetTextureOffset("_MainTex"));
		Play.Run("wait 2");
		// The offset moves half the texture's width every two seconds, so the board shows its two
		// frames in turn.
		Assert.Equal(new Vector2(0.5f, 0f), board.material.GetTextureOffset("_MainTex"));
		Play.Run("wait 2");
		Assert.Equal(new Vector2(0f, 0f), board.material.GetTextureOffset("_MainTex"));

		Transform cam = GameObject.Find("Main Camera").transform;
		Play.Run("send MCP TellBGToSmartBomb");
		// The shake starts near the origin, swings past 1.5 units within 0.6 seconds and glides
		// back under 0.05 by 3.1 seconds.
		Assert.InRange(cam.position.magnitude, 0f, 0.15f);
		Play.Run("wait 0.6");
		Assert.True(cam.position.magnitude > 1.5f);
		Play.Run("wait 2.5");
		Assert.True(cam.position.magnitude < 0.05f);
	}

	[Fact]
	public void Job14PresentationLetterboxesWiderAndTallerScreensOverABarsCamera()
	{
		Play.Menu();
		Camera bars = Play.Find<Camera>("LetterboxCamera");
		// The bars camera draws no layers, clears to a solid colour and renders before the main
		// camera, which then draws over it.
		Assert.Equal(0, bars.cullingMask);
		Assert.Equal(CameraClearFlags.SolidColor, bars.clearFlags);
		Assert.True(bars.depth < Camera.main.depth);

		Play.Run("screen 1920 1080");
		Rect wide = Camera.main.rect;
		// The viewport keeps a 3:2 shape: on a 16:9 screen its width is 1.5 / 1.778 ≈ 0.844 with
		// (1 − 0.844) / 2 ≈ 0.078 on each side, and on 4:3 its height is 1.333 / 1.5 ≈ 0.889.
		Assert.Equal(0.078f, wide.x, 3);
		Assert.Equal(0.844f, wide.width, 3);
		Assert.Equal(1f, wide.height);

		Play.Run("screen 1024 768");
		Rect tall = Camera.main.rect;
		Assert.Equal(0.056f, tall.y, 3);
		Assert.Equal(0.889f, tall.height, 3);
		Assert.Equal(1f, tall.width);
	}

	[Fact]
	public void Job15EffectsSpinFadeGrowAndRemoveThemselves()
	{
		Play.Menu();
		Transform backdrop = GameObject.Find("MenuBackdrop").transform;
		Play.Run("wait 1");
		Assert.NotEqual(Quaternion.identity, backdrop.rotation);

		MCPScript mcp = Play.Game();
		// These edits to the first wave take effect because Play.Game returns before Start runs.
		mcp.waves.waves[0].spawnRate = 0.05f;
		mcp.waves.waves[0].counts = new[] { 2, 1 };
		Play.Run("wait 1");
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Backdrop").transform.rotation);
		Assert.Equal(1f, Play.Find<Renderer>("EuropaStageCard").material.color.a);
		Play.Run("wait 4.2");
		// The stage card is fully opaque at one second and is removed by 5.2 seconds.
		Assert.Null(GameObject.Find("EuropaStageCard"));

		Play.Run("wait 1");
		Play.Run("send CubeEnemy1(Clone) YouHaveBeenHit");
		Transform explosion = GameObject.Find("Explosion(Clone)").transform;
		Assert.Equal(19f, explosion.position.z);
		Assert.True(Play.Find<Renderer>("Explosion(Clone)").enabled);
		float size = explosion.localScale.x;
		Play.Run("wait 0.5");
		Assert.True(explosion.localScale.x > size);
		Play.Run("wait 0.6");
		// The explosion grows, then destroys itself between 0.5 and 1.1 seconds, after which its
		// Transform compares equal to null.
		Assert.True(explosion == null);

		Play.Run("send CubeEnemy1(Clone) DeathByNumberBlast");
		Transform bomb = GameObject.Find("SmartBombExplosion(Clone)").transform;
		Play.Run("wait 1");
		Assert.NotEqual(Quaternion.identity, bomb.rotation);
		Play.Run("wait 0.6");
		Assert.True(bomb == null);

		Play.Run("send BlueDiagonol1(Clone) CreateTrailObject");
		Assert.Equal(1, Play.Count("TrailParticle(Clone)"));
	}
}
