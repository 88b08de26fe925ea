/*
 * Builds the two scenes in code. Register hands BuildMenu and BuildGame to EngineHost under
 * indices 0 and 1. Each builder makes its own palette and a camera tagged MainCamera, then game
 * objects with coloured renderers, audio sources and scripts, and wires the scripts' fields to one
 * another. Objects passed to EngineHost.MakePrefab become templates, such as the pause screen, the
 * restart menu, the stages, the effects and the enemies; the scripts given them copy them later,
 * while everything else is live at once. The helpers Make, Show, Source and Clip give each object
 * a name, a local position, a coloured material, a silent source and named blank clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the main menu (scene 0) and the game (scene 1) from the game's scripts, as the engine's
/// scene files would. Art and sound are blank placeholders with names; what is clickable sits at z
/// 20 in view of the camera at the origin.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene(0, BuildMenu);
		EngineHost.RegisterScene(1, BuildGame);
	}

	static void BuildMenu()
	{
		// Each load builds a new palette, so nothing carries over from an earlier scene.
		UIPalette palette = MakePalette();
		MakeCamera(palette);
		// The backdrop sits at z 60, behind the clickable boxes at z 20 and the overlay at z 1.
		GameObject backdrop = Make("MenuBackdrop", new Vector3(0, 0, 60));
		Show(backdrop, new Color(0.1f, 0.1f, 0.3f));
		backdrop.AddComponent<SimpleRotation>();
		backdrop.AddComponent<MenuDisplayPlainControl>();

		GameObject music = Make("MusicPlayer", Vector3.zero);
		// The source starts with no clip; the clip comes from the four songs given to
		// MusicPlayerScript.
		Source(music, null);
		MusicPlayerScript player = music.AddComponent<MusicPlayerScript>();
		player.Song01 = Clip("Song01");
		player.Song02 = Clip("MenuSong");
		player.Song03 = Clip("Song03");
		player.Song04 = Clip("Song04");

		GameObject overlay = Make("FadeOverlay", new Vector3(0, 0, 1));
		// The overlay starts fully opaque black, one unit in front of the camera.
		Show(overlay, new Color(0, 0, 0, 1));
		VideoMasterFadeScript video = overlay.AddComponent<VideoMasterFadeScript>();
		AudioMasterFadeScript audio = Make("AudioFade", Vector3.zero).AddComponent<AudioMasterFadeScript>();

		// The boxes take positions local to MainTitles, so they sit at y 6, 2, -2 and -6 at z 20
		// and move whenever the titles move.
		GameObject titles = Make("MainTitles", new Vector3(0, 0, 20));
		MenuBox("BoxColliderEasy", new Vector3(0, 6, 0), titles);
		MenuBox("BoxColliderMedium", new Vector3(0, 2, 0), titles);
		MenuBox("BoxColliderHard", new Vector3(0, -2, 0), titles);
		MenuBox("BoxColliderInstructions", new Vector3(0, -6, 0), titles);

		// The page starts at x 60, which matches InstructionsOffScreenPos below, while the titles
		// start at their on-screen mark.
		GameObject page = Make("InstructionsPage", new Vector3(60, 0, 20));
		MenuBox("GoBackDisplay", new Vector3(0, -8, 0), page);
		GameObject textObject = Make("InstructionsText", new Vector3(0, 3, 0), page.transform);
		textObject.AddComponent<Text>();
		// InstructionsTextScript gets the palette and the three fonts below; the fonts are empty
		// Font objects with only names.
		InstructionsTextScript instructions = textObject.AddComponent<InstructionsTextScript>();
		instructions.DisplayString = "Enemies fall toward the shield. Click them before they land. Escape pauses.";
		instructions.palette = palette;
		instructions.SmallFont = new Font { name = "SmallFont" };
		instructions.BigFont = new Font { name = "BigFont" };
		instructions.BiggerFont = new Font { name = "BiggerFont" };

		GameObject control = Make("MenuControl", Vector3.zero);
		// The menu gets the two parents, their on-screen and off-screen marks, the music player
		// and the instructions script; the marks are bare positioned objects.
		MainMenuScript menu = control.AddComponent<MainMenuScript>();
		menu.MainScreenTitlesParent = titles.transform;
		menu.MainTitlesOnScreenPos = Make("TitlesOnScreenPos", new Vector3(0, 0, 20)).transform;
		menu.MainTitlesOffScreenPos = Make("TitlesOffScreenPos", new Vector3(-60, 0, 20)).transform;
		menu.InstructionsPageParent = page.transform;
		menu.InstructionsOnScreenPos = Make("InstructionsOnScreenPos", new Vector3(0, 0, 20)).transform;
		menu.InstructionsOffScreenPos = Make("InstructionsOffScreenPos", new Vector3(60, 0, 20)).transform;
		menu.MusicPlayerScript = player;
		menu.InstructionsTextScript = instructions;
		// The raycast control shares the MenuControl object with the menu and reaches the menu and
		// both fade scripts through these fields.
		RayCastControlScript rayCast = control.AddComponent<RayCastControlScript>();
		rayCast.MainMenuScript = menu;
		rayCast.VideoMasterFadeScript = video;
		rayCast.AudioMasterFadeScript = audio;
	}

	static void BuildGame()
	{
		UIPalette palette = MakePalette();
		// One GameTuning instance is shared by the MCP, the effect prefabs and the stage layouts.
		GameTuning tuning = ScriptableObject.CreateInstance<GameTuning>();
		GameObject cam = MakeCamera(palette);
		cam.AddComponent<CameraControlScript>();
		ShakeScript shake = cam.AddComponent<ShakeScript>();
		// The shake waypoints are separate root objects at (0, 1, -2) and the origin, not children
		// of the camera.
		shake.waypoint1 = Make("CameraWaypoint1", new Vector3(0, 1, -2)).transform;
		shake.waypoint2 = Make("CameraWaypoint2", Vector3.zero).transform;
		Make("EventSystem", Vector3.zero).AddComponent<EventSystem>();
		GameObject backdrop = Make("Backdrop", new Vector3(0, 0, 60));
		Show(backdrop, new Color(0.05f, 0.05f, 0.15f));
		backdrop.AddComponent<BackGroundRotationScript>();

		// The score sits at the top right (12, 9, 20) and the left text mirrors it at x -12.
		GameObject score = Make("ScoreObject", new Vector3(12, 9, 20));
		score.AddComponent<Text>();
		score.AddComponent<ScoreObjectScript>().palette = palette;
		GameObject left = Make("LeftSideText", new Vector3(-12, 9, 20));
		// The Text is added before the script because LeftSideTextScript's Awake looks it up with
		// GetComponent when messageText is unset.
		left.AddComponent<Text>();
		left.AddComponent<LeftSideTextScript>().palette = palette;

		AudioPlayerMasterScript audioPlayer = Make("AudioPlayer", Vector3.zero).AddComponent<AudioPlayerMasterScript>();
		audioPlayer.LoopPlayer01 = Make("LoopPlayer01", Vector3.zero);
		// Each loop player gets a source with its clip, then a LoopPlayerScript on the same
		// object.
		Source(audioPlayer.LoopPlayer01, Clip("AmbientLoop")).gameObject.AddComponent<LoopPlayerScript>();
		audioPlayer.LoopPlayer02 = Make("LoopPlayer02", Vector3.zero);
		Source(audioPlayer.LoopPlayer02, Clip("WaveLoop")).gameObject.AddComponent<LoopPlayerScript>();
		audioPlayer.SingleShotPlayer01 = Make("SingleShotPlayer01", Vector3.zero);
		// The single-shot player and the voice box start without a clip; their scripts hold the
		// clips listed after them.
		Source(audioPlayer.SingleShotPlayer01, null);
		SingleShotPlayerScript single = audioPlayer.SingleShotPlayer01.AddComponent<SingleShotPlayerScript>();
		single.Sound01 = Clip("Blip01");
		single.Sound02 = Clip("Blip02");
		single.Sound03 = Clip("Blip03");
		single.Sound04 = Clip("Blip04");
		audioPlayer.RoboVoxBox = Make("RoboVoxBox", Vector3.zero);
		Source(audioPlayer.RoboVoxBox, null);
		RoboVoxBoxScript vox = audioPlayer.RoboVoxBox.AddComponent<RoboVoxBoxScript>();
		vox.Sound01 = Clip("VoiceRoundStart");
		vox.Sound02 = Clip("VoiceShieldHit");
		vox.Sound03 = Clip("VoiceSmartBomb");
		vox.Sound04 = Clip("VoiceGameOver");
		vox.Sound05 = Clip("VoiceSpare");

		TouchControlScript touch = Make("TouchControl", Vector3.zero).AddComponent<TouchControlScript>();
		// Both screens are prefabs, so TouchControlScript must copy them to show them.
		touch.PauseScreenPrefab = MakePauseScreen(palette);
		touch.RestartScreenPrefab = MakeRestartMenu(palette);

		// The name MCP is the one EnemyMaster6Script looks up in Awake when its MCP field is
		// unset.
		GameObject mcpObject = Make("MCP", Vector3.zero);
		Source(mcpObject, null);
		MCPScript mcp = mcpObject.AddComponent<MCPScript>();
		mcp.tuning = tuning;
		mcp.waves = MakeWaves();
		mcp.EuropaStagePrefab = MakeStage<EuropaCityMasterControl>("EuropaStage", tuning);
		mcp.IndutrialStagePrefab = MakeStage<IndustrialZoneMasterControl>("IndustrialStage", tuning);
		mcp.MilitaryStagePrefab = MakeStage<MilitaryZoneMasterControl>("MilitaryStage", tuning);
		// The game-over card is made a prefab first, so its renderer is part of the template.
		GameObject card = EngineHost.MakePrefab(Make("GameOverCard", Vector3.zero));
		Show(card, new Color(1, 0, 0));
		mcp.GameOverStageCard = card;
		mcp.WaveStartTone = Clip("WaveStartTone");
		mcp.GroundHitTone = Clip("GroundHitTone");
		mcp.GameOverTone = Clip("GameOverTone");
		mcp.SmartBombTone = Clip("SmartBombTone");

		GameObject[] enemies = MakeEnemies(tuning);
		// Array index i fills slot i + 1, from EnemyOne to EnemyTen.
		mcp.EnemyOne = enemies[0];
		mcp.EnemyTwo = enemies[1];
		mcp.EnemyThree = enemies[2];
		mcp.EnemyFour = enemies[3];
		mcp.EnemyFive = enemies[4];
		mcp.EnemySix = enemies[5];
		mcp.EnemySeven = enemies[6];
		mcp.EnemyEight = enemies[7];
		mcp.EnemyNine = enemies[8];
		mcp.EnemyTen = enemies[9];
	}

	static WaveTable MakeWaves()
	{
		WaveTable table = ScriptableObject.CreateInstance<WaveTable>();
		table.waves = new WaveEntry[]
		{
			Wave("WAVE 1: ROCKS INCOMING", 1.2f, 6, 4, 3),
			Wave("WAVE 2: DIAGONALS", 1f, 7, 5, 2, 3),
			Wave("WAVE 3: BONUS RUN", 1f, 8, 5, 2, 2, 1),
			Wave("WAVE 4: FLEET ALERT", 0.9f, 8, 6, 2, 2, 0, 1),
			Wave("WAVE 5: ALL TOGETHER", 0.8f, 9, 6, 2, 2, 1, 1, 1, 1, 0, 1, 1, 1)
		};
		// A format for wave messages with one placeholder, filled in by code that reads the table.
		table.random.messageFormat = "WAVE {0}";
		table.random.enemyCount = new Vector2Int(0, 3);
		return table;
	}

	static WaveEntry Wave(string message, float spawnRate, int speedTop, int speedBottom, params int[] counts)
	{
		WaveEntry entry = new WaveEntry();
		entry.message = message;
		entry.spawnRate = spawnRate;
		entry.speedTop = speedTop;
		entry.speedBottom = speedBottom;
		// CopyTo fills entry.counts from index 0 and throws if more counts are given than that
		// array holds; counts left unset keep their prior values.
		counts.CopyTo(entry.counts, 0);
		return entry;
	}

	/// <summary>
	/// The ten enemy slots cycle through the four kinds; later slots score and hurt more.
	/// </summary>
	static GameObject[] MakeEnemies(GameTuning tuning)
	{
		// The explosion and smart-bomb effects are built once and shared by every enemy prefab.
		GameObject explosion = MakeEffect("Explosion", tuning);
		explosion.AddComponent<ScalingScript>().UniformScale = 0.1f;
		explosion.AddComponent<TimedSelfDestructScript>();
		explosion.AddComponent<moveToZ25AtAwake>().z = 19f;
		GameObject bomb = MakeEffect("SmartBombExplosion", tuning);
		bomb.AddComponent<TriParticle01Script>().lifetime = 1.5f;
		// The trail particle is a template that TrailGen01Script receives for the diagonal
		// enemies.
		GameObject trail = EngineHost.MakePrefab(Make("TrailParticle", Vector3.zero));
		Show(trail, new Color(0.5f, 0.5f, 1));
		trail.AddComponent<TriParticle01Script>().lifetime = 0.5f;

		GameObject[] enemies = new GameObject[10];
		for (int i = 0; i < enemies.Length; i++)
		{
			// Integer division gives tier 1 for slots 0 to 3, tier 2 for slots 4 to 7 and tier 3
			// for slots 8 and 9, so tier 3 has only a cube and a diagonal. For example, slot 8 is
			// CubeEnemy3 with 300 points and 60 damage.
			int tier = i / 4 + 1;
			switch (i % 4)
			{
				case 0:
					enemies[i] = MakeEnemy<CubeEnemyScript>("CubeEnemy" + tier, 100 * tier, 20 * tier, explosion, bomb).gameObject;
					break;
				case 1:
					BlueDiagonolScript blue = MakeEnemy<BlueDiagonolScript>("BlueDiagonol" + tier, 150 * tier, 25 * tier, explosion, bomb);
					blue.gameObject.AddComponent<TrailGen01Script>().ParticleTrailPrefab = trail;
					enemies[i] = blue.gameObject;
					break;
				case 2:
					BonusMonster1Script bonus = MakeEnemy<BonusMonster1Script>("BonusMonster" + tier, 500 * tier, 30 * tier, explosion, bomb);
					// Each bonus slot (slots 2 and 6) gets its own MiniSplitter fleet of two
					// members with speed 4 and a fixed 50 points and 10 damage, whatever its tier.
					bonus.MiniSplitters = MakeFleet("MiniSplitter", 2, 4f, 50, 10, explosion, bomb);
					enemies[i] = bonus.gameObject;
					break;
				default:
					// Fleets fill slots 3 and 7, with four members each at speed 5.
					enemies[i] = MakeFleet("EnemyFleet" + tier, 4, 5f, 100 * tier, 15 * tier, explosion, bomb);
					break;
			}
		}
		return enemies;
	}

	static T MakeEnemy<T>(string name, int points, int damage, GameObject explosion, GameObject bomb) where T : EnemyBase
	{
		// The object is made a prefab before EnemyBody adds its scripts, so the stub's
		// AddComponent runs no Awake on the template.
		return EnemyBody<T>(EngineHost.MakePrefab(Make(name, Vector3.zero)), points, damage, explosion, bomb);
	}

	static T EnemyBody<T>(GameObject go, int points, int damage, GameObject explosion, GameObject bomb) where T : EnemyBase
	{
		// Program.Status finds enemies by this tag.
		go.tag = "SpaceRock";
		// A box 2.5 units on each side, scaled by the object, is what Physics.Raycast tests clicks
		// against.
		go.AddComponent<BoxCollider>().size = new Vector3(2.5f, 2.5f, 2.5f);
		Show(go, new Color(0.8f, 0.6f, 0.2f));
		T enemy = go.AddComponent<T>();
		enemy.PointsAwarded = points;
		enemy.DamageDoneOnImpact = damage;
		enemy.ExplosionPreFab = explosion;
		enemy.SmartBombExplosion = bomb;
		return enemy;
	}

	static GameObject MakeFleet(string name, int members, float speed, int points, int damage, GameObject explosion, GameObject bomb)
	{
		GameObject fleet = EngineHost.MakePrefab(Make(name, Vector3.zero));
		fleet.tag = "SpaceRock";
		// The fleet is a prefab before this script is added, so Awake is not run here. It counts
		// the members with GetComponentsInChildren only on a copy, after the children below exist.
		fleet.AddComponent<EnemyMaster6Script>().Speed = speed;
		for (int i = 0; i < members; i++)
		{
			// Members are spaced 3 apart and centred on the parent: four members give x -4.5,
			// -1.5, 1.5 and 4.5, and two give -1.5 and 1.5.
			Vector3 offset = new Vector3((i - (members - 1) / 2f) * 3f, 0, 0);
			// Each member is a tagged enemy body of its own, made as a child so it is copied with
			// the fleet.
			EnemyBody<EnemyFleetObjectScript>(Make(name + "Member", offset, fleet.transform), points, damage, explosion, bomb);
		}
		return fleet;
	}

	static GameObject MakeEffect(string name, GameTuning tuning)
	{
		GameObject effect = EngineHost.MakePrefab(Make(name, Vector3.zero));
		Show(effect, new Color(1, 0.8f, 0.2f));
		// Unlike other sources, the effect's source plays on awake, with a clip named after the
		// effect plus Sound.
		Source(effect, Clip(name + "Sound")).playOnAwake = true;
		effect.AddComponent<PannedEmitter>().tuning = tuning;
		return effect;
	}

	/// <summary>
	/// A stage with its front board at the bottom of the view and its stage card in front.
	/// </summary>
	static GameObject MakeStage<T>(string name, GameTuning tuning) where T : StageControlBase
	{
		GameObject stage = EngineHost.MakePrefab(Make(name, Vector3.zero));
		stage.AddComponent<T>();
		// Subtracting stageSpawnPosition means a copy placed at that position puts the board at
		// world (0, -9, 20) and the card at (0, 0, 15).
		GameObject board = Make("FrontBoard", new Vector3(0, -9, 20) - tuning.stageSpawnPosition, stage.transform);
		// The board is stretched to 36 by 4 units.
		board.transform.localScale = new Vector3(36, 4, 1);
		Show(board, new Color(0.3f, 0.3f, 0.3f));
		board.AddComponent<FourFrameStepScript>().mesh = new Mesh { name = "FrontBoardMesh" };
		GameObject stageCard = Make(name + "Card", new Vector3(0, 0, 15) - tuning.stageSpawnPosition, stage.transform);
		Show(stageCard, new Color(1, 1, 1));
		stageCard.AddComponent<StageCardFadeoutScript>();
		return stage;
	}

	static GameObject MakePauseScreen(UIPalette palette)
	{
		GameObject screen = EngineHost.MakePrefab(Make("PauseScreen", Vector3.zero));
		// The script gets the palette, the title text and its backdrop image, and the two buttons.
		PauseScreenScript pause = screen.AddComponent<PauseScreenScript>();
		pause.palette = palette;
		GameObject title = Make("PauseTitle", Vector3.zero, screen.transform);
		pause.titleText = title.AddComponent<Text>();
		pause.titleText.text = "PAUSED";
		// The title gets an Outline component alongside its text.
		title.AddComponent<Outline>();
		pause.titleBackdrop = Make("PauseBackdrop", Vector3.zero, screen.transform).AddComponent<Image>();
		pause.resumeButton = MakeButton("ResumeButton", "RESUME", screen);
		pause.mainMenuButton = MakeButton("MainMenuButton", "MAIN MENU", screen);
		return screen;
	}

	static GameObject MakeRestartMenu(UIPalette palette)
	{
		GameObject menu = EngineHost.MakePrefab(Make("RestartMenu", Vector3.zero));
		// The restart menu's script gets the palette and three buttons.
		ReStartOptionsScript options = menu.AddComponent<ReStartOptionsScript>();
		options.palette = palette;
		options.restartButton = MakeButton("RestartButton", "RESTART", menu);
		options.continueButton = MakeButton("ContinueButton", "CONTINUE", menu);
		options.mainMenuButton = MakeButton("MainMenuButton", "MAIN MENU", menu);
		return menu;
	}

	static Button MakeButton(string name, string label, GameObject parent)
	{
		GameObject go = Make(name, Vector3.zero, parent.transform);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		// The label is a child object of its own holding a Text.
		Make(name + "Label", Vector3.zero, go.transform).AddComponent<Text>().text = label;
		return button;
	}

	static GameObject MakeCamera(UIPalette palette)
	{
		GameObject cam = Make("Main Camera", Vector3.zero);
		// Camera.main finds the camera by this tag. The camera sits at the origin looking along
		// +z, so objects at z 20 are in view.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		// The presentation controller lives on a separate object and reaches the camera through
		// its field.
		PresentationController presentation = Make("Presentation", Vector3.zero).AddComponent<PresentationController>();
		presentation.mainCamera = cam.GetComponent<Camera>();
		presentation.palette = palette;
		return cam;
	}

	static void MenuBox(string name, Vector3 position, GameObject parent)
	{
		GameObject box = Make(name, position, parent.transform);
		// The size is local, so each box is 10 by 3; being 4 apart in y, neighbouring boxes leave
		// a gap of 1.
		box.AddComponent<BoxCollider>().size = new Vector3(10, 3, 1);
		Show(box, new Color(0.2f, 0.4f, 0.8f));
		box.AddComponent<Rigidbody>().isKinematic = true;
		// Each menu box also gets a kinematic Rigidbody and a RayCastButtonScript.
		box.AddComponent<RayCastButtonScript>();
	}

	static UIPalette MakePalette()
	{
		UIPalette palette = ScriptableObject.CreateInstance<UIPalette>();
		palette.hudText = new Color(0.2f, 1, 0.4f);
		palette.menuText = new Color(1, 1, 1);
		palette.buttonLabel = new Color(0.9f, 0.9f, 0.9f);
		palette.buttonLabelHover = new Color(1, 1, 0.5f);
		palette.buttonLabelPressed = new Color(1, 0.6f, 0.2f);
		palette.buttonFace = new Color(0.1f, 0.2f, 0.4f);
		palette.buttonFaceHover = new Color(0.2f, 0.3f, 0.6f);
		palette.buttonFacePressed = new Color(0.05f, 0.1f, 0.2f);
		palette.letterboxBar = new Color(0, 0, 0);
		return palette;
	}

	static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position because setting the parent keeps the world
		// position; the local position assigned next is then taken relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static void Show(GameObject go, Color color)
	{
		Material material = new Material();
		material.name = go.name + "Material";
		material.color = color;
		// The colour goes on sharedMaterial; a renderer makes its own copy only when material is
		// first read.
		go.AddComponent<Renderer>().sharedMaterial = material;
	}

	static AudioSource Source(GameObject go, AudioClip clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		// This overrides the default of true, so only sources that set it back, the effects, play
		// as soon as they are created.
		source.playOnAwake = false;
		return source;
	}

	static AudioClip Clip(string name)
	{
		// The clip has no sound data, only a name, which is what Status and Describe report.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
