/*
 * Runs a wave-based defence game: it starts and restarts play, loads one stage per zone,
 * configures each wave, spawns enemies over time, tracks the shield and ends the game. Start reads
 * the starting zone and runs a delayed start, which calls NewGame and then WaveConfigure. Each
 * wave either comes from the authored WaveTable or is randomly generated past its end, and both
 * paths feed WaveMaker, which fills per-type quotas and starts SpawnRoutine. EnemyDead sets a flag
 * that LateUpdate turns into a completion check. When every spawned and added enemy is dead, the
 * game may change zone and configures the next wave. ShieldImpact debits the shield and calls
 * GameOver once it drops below zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCPScript : MonoBehaviour, IGameDirector
{
    public GameTuning Tuning { get { return tuning; } }

    public GameObject EuropaStagePrefab;
    public GameObject IndutrialStagePrefab;
    public GameObject MilitaryStagePrefab;
    
    public GameObject GameOverStageCard;
    public GameObject ScoreObject;
    public GameObject LeftGUIText;
    public GameObject MainCamera;
    public GameObject CameraReturnPoint;
    public GameObject AudioPlayer;
    
    public AudioListener MasterListener;

    public GameObject FrontPic;
    public GameObject TouchControl;
    public GameObject CurrentLoadedStage;

    public GameObject EnemyOne;
    public GameObject EnemyTwo;
    public GameObject EnemyThree;
    public GameObject EnemyFour;
    public GameObject EnemyFive;
    public GameObject EnemySix;
    public GameObject EnemySeven;
    public GameObject EnemyEight;
    public GameObject EnemyNine;
    public GameObject EnemyTen;

    public AudioClip WaveStartTone;
    public AudioClip GroundHitTone;
    public AudioClip GameOverTone;
    public AudioClip SmartBombTone;

    public float GameStartDelay = 3.0f;

    public int InbetweenShips;
    /// <summary>
    /// Raised by SpawnRoutine after each wait between spawns, and only while generation is on; it
    /// is never reset in this class.
    /// </summary>
    public int EnemiesActive;
    /// <summary>
    /// Reset to zero by WaveMaker at the start of every wave, then compared against enemiesTotal +
    /// enemiesAdded to decide completion.
    /// </summary>
    public int EnemiesDead;
    /// <summary>
    /// Enemies spawned so far in the current wave; SpawnRoutine stops once it reaches enemiesTotal.
    /// </summary>
    public int EnemyCount;
    public int ShieldPower = 100;
    public int LevelIntermissionTime = 3;
    public bool EnemyGenOn;
    public bool IsGameRunning;

    public GameTuning tuning;
    public WaveTable waves;

    private IScoreBoard scoreBoard;
    private ILeftText leftText;
    private ICameraShake shake;
    private ITouchControl touch;
    private IGameAudio audioPlayer;
    private AudioSource audioSource;
    private Renderer gameOverCardRenderer;
    private StageControlBase currentStage;
    private GameObject[] enemyPrefabs;
    private GameObject[] stagePrefabs;

    private int startingZone = 1;
    private int currentZone = 1;

    // Wave spawn state.
    private int startingWave;
    /// <summary>
    /// enemiesTotal is the sum of the authored per-type quotas. enemiesAdded counts extra enemies
    /// reported through AddEnemyToCount during the wave.
    /// </summary>
    private int enemiesTotal;
    private int enemiesAdded;
    private int enemyMinSpeed;
    private int enemySpeedRangeTop;
    private float enemyCreateRate;
    /// <summary>
    /// One remaining-spawn count per entry of enemyPrefabs, at the same index, decremented as
    /// SpawnRoutine picks that type.
    /// </summary>
    private int[] enemyQuota;
    /// <summary>
    /// waveActive gates death and add counting. spawnFinished blocks completion until the last
    /// spawn. waveLatched stops a wave from completing twice. checkPending asks LateUpdate to run a
    /// check.
    /// </summary>
    private bool waveActive;
    private bool spawnFinished;
    private bool waveLatched;
    private bool checkPending;
    private bool gameOverFired;
    private Coroutine spawnCoroutine;
    private Coroutine waveConfigureCoroutine;
    private Coroutine randomWaveCoroutine;

    private void Awake()
    {
        // Each reference assigned in the inspector is used as is; an empty one is looked up by
        // scene object name before its interface component is fetched.
        if (ScoreObject == null)
        {
            ScoreObject = GameObject.Find("ScoreObject");
        }
        scoreBoard = ScoreObject.GetComponent<IScoreBoard>();

        if (LeftGUIText == null)
        {
            LeftGUIText = GameObject.Find("LeftSideText");
        }
        leftText = LeftGUIText.GetComponent<ILeftText>();

        if (MainCamera == null)
        {
            MainCamera = GameObject.Find("Main Camera");
        }
        shake = MainCamera.GetComponent<ICameraShake>();

        if (TouchControl == null)
        {
            TouchControl = GameObject.Find("TouchControl");
        }
        touch = TouchControl.GetComponent<ITouchControl>();

        if (AudioPlayer == null)
        {
            AudioPlayer = GameObject.Find("AudioPlayer");
        }
        audioPlayer = AudioPlayer.GetComponent<IGameAudio>();

        audioSource = GetComponent<AudioSource>();

        // The order fixes the meaning of a wave's counts array: index 0 is EnemyOne, index 9 is
        // EnemyTen.
        enemyPrefabs = new GameObject[] { EnemyOne, EnemyTwo, EnemyThree, EnemyFour, EnemyFive,
                                          EnemySix, EnemySeven, EnemyEight, EnemyNine, EnemyTen };
        enemyQuota = new int[enemyPrefabs.Length];

        stagePrefabs = new GameObject[] { EuropaStagePrefab, IndutrialStagePrefab, MilitaryStagePrefab };

        AudioListener.volume = tuning.inGameMasterVolume;

        // The field now holds the scene instance rather than the prefab, so later code only
        // toggles its renderer.
        GameOverStageCard = Instantiate(GameOverStageCard, tuning.gameOverCardPosition, transform.rotation);
        gameOverCardRenderer = GameOverStageCard.GetComponent<Renderer>();
        gameOverCardRenderer.enabled = false;

        EnemyGenOn = true;

        audioPlayer.RoundStart();
    }

    void Start()
    {
        // A positive override wins. Otherwise the saved preference is used; an unset key gives 0,
        // which DelayedGameStartRoutine clamps to zone 1.
        startingZone = tuning.startZoneOverride > 0 ? tuning.startZoneOverride
                                                    : PlayerPrefs.GetInt("CurrentDifficultyLevel");
        scoreBoard.TurnOffTextDisplay();
        leftText.TurnOffTextDisplay();
        DelayedGameStart();
    }

    void LateUpdate()
    {
        if (checkPending)
        {
            // Clearing the flag before the check means several deaths in one frame lead to a
            // single evaluation after all Update calls have run.
            checkPending = false;
            EvaluateWaveComplete();
        }
    }

    #region Stage
    void LoadStage(int zone)
    {
        // Zones are 1-based, so zone 1 loads stagePrefabs[0]. The caller must keep zone within
        // 1..stagePrefabs.Length.
        CurrentLoadedStage = Instantiate(stagePrefabs[zone - 1], tuning.stageSpawnPosition, Quaternion.identity);
        currentStage = CurrentLoadedStage.GetComponent<StageControlBase>();
    }

    void DestroyCurrentStage()
    {
        if (currentStage != null)
        {
            currentStage.DestroyYourSelf();
        }
    }

    void ShowShieldFlash()
    {
        if (currentStage != null && currentStage.FrontBoard != null)
        {
            currentStage.FrontBoard.ShowShield();
        }
    }
    #endregion

    #region Game Lifecycle
    public void DelayedGameStart()
    {
        StartCoroutine(DelayedGameStartRoutine());
    }

    IEnumerator DelayedGameStartRoutine()
    {
        // Anything outside the stage list, such as 0 or 4 with three prefabs, falls back to zone
        // 1.
        if (startingZone < 1 || startingZone > stagePrefabs.Length)
        {
            startingZone = 1;
        }

        LoadStage(startingZone);
        // zoneStartWaves is also indexed by zone minus 1, so it needs at least as many entries as
        // there are stages.
        startingWave = tuning.zoneStartWaves[startingZone - 1];
        // A restart sets currentZone back, so Continue loads this zone's stage. Zone 1 skips a
        // second RoundStart, since Awake already played one.
        currentZone = startingZone;
        if (startingZone > 1)
        {
            audioPlayer.RoundStart();
        }

        scoreBoard.GameOverDisplayOff();
        gameOverCardRenderer.enabled = false;
        yield return new WaitForSeconds(tuning.startDelaySeconds);

        NewGame();
        scoreBoard.GUITurnOn();
    }

    public void NewGame()
    {
        touch.GameIsRunning();
        EnemyGenOn = true;

        StopSpawning();
        waveActive = false;
        gameOverFired = false;

        DestroyAllEnemies();
        IsGameRunning = true;
        scoreBoard.NewGame();
        ShieldPower = tuning.shieldStart;
        scoreBoard.SetShieldDisplay(ShieldPower);

        GameState.WaveNumber = startingWave;
        GameState.CurrentLevel = startingWave;
        WaveConfigure(startingWave);
    }

    public void ContinueGame()
    {
        StartCoroutine(ContinueGameRoutine());
    }

    IEnumerator ContinueGameRoutine()
    {
        LoadStage(currentZone);
        audioPlayer.RoundStart();
        scoreBoard.GameOverDisplayOff();
        scoreBoard.ContinueGame();
        gameOverCardRenderer.enabled = false;
        yield return new WaitForSeconds(tuning.startDelaySeconds);

        scoreBoard.GUITurnOn();
        touch.GameIsRunning();
        EnemyGenOn = true;

        StopSpawning();
        waveActive = false;
        gameOverFired = false;

        DestroyAllEnemies();
        IsGameRunning = true;
        ShieldPower = tuning.shieldStart;
        scoreBoard.SetShieldDisplay(ShieldPower);

        WaveConfigure(GameState.CurrentLevel);
    }

    public void TellBGToSmartBomb()
    {
        if (currentStage != null && currentStage.FrontBoard != null)
        {
            currentStage.FrontBoard.ShowSmartBomb();
        }
        shake.MildShake();
        audioSource.PlayOneShot(SmartBombTone);
    }

    // Debits the shield by the incoming damage; the game ends once the shield drops below zero.
    public void ShieldImpact(int incoming)
    {
        // After game over, further hits are ignored, so GameOver cannot run twice from stray
        // impacts.
        if (gameOverFired) { return; }
        if (!tuning.godMode)
        {
            ShieldPower -= incoming;
        }
        audioSource.PlayOneShot(GroundHitTone);
        ShowShieldFlash();
        scoreBoard.SetShieldDisplay(ShieldPower);

        // For example, a shield at 20 hit for 20 lands on 0 and still counts as a survived hit; a
        // hit for 21 gives -1 and ends the game. In god mode the value never drops, so neither a
        // drop nor GameOver happens.
        if (ShieldPower >= 0)
        {
            audioPlayer.ShieldHit();
            leftText.TimedDisplayMessage(tuning.shieldHitMessage);
            shake.MildShake();
        }

        if (ShieldPower < 0)
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        // Set first, so hits arriving during the rest of the teardown return early.
        gameOverFired = true;
        audioPlayer.StopAllAudio();
        audioSource.PlayOneShot(GameOverTone);
        audioPlayer.GameOver();
        gameOverCardRenderer.enabled = true;
        scoreBoard.GUITurnOff();
        touch.DetectionOff();
        leftText.GUITurnOff();
        shake.ExtremeShake();
        DestroyAllEnemies();
        EnemyGenOn = false;
        DestroyCurrentStage();

        // Kill any in-flight spawn, wave-configure or random-wave coroutines so the next wave
        // cannot start after the game-over.
        StopSpawning();
        if (waveConfigureCoroutine != null)
        {
            StopCoroutine(waveConfigureCoroutine);
            waveConfigureCoroutine = null;
        }
        if (randomWaveCoroutine != null)
        {
            StopCoroutine(randomWaveCoroutine);
            randomWaveCoroutine = null;
        }
        waveActive = false;

        StartCoroutine(TimedGameRestart());
    }

    IEnumerator TimedGameRestart()
    {
        // During this delay IsGameRunning stays true. Only after it do touch input switch to
        // restart and the game-over text appear.
        yield return new WaitForSeconds(tuning.gameOverRestartDelaySeconds);
        touch.SetTouchToRestart();
        scoreBoard.GameOverDisplayOn();
        IsGameRunning = false;
    }

    void DestroyAllEnemies()
    {
        // Every object tagged SpaceRock is removed, whichever wave spawned it.
        GameObject[] Garbage = GameObject.FindGameObjectsWithTag("SpaceRock");
        foreach (GameObject Destroyman in Garbage)
        {
            Destroy(Destroyman);
        }
    }
    #endregion

    #region Wave Flow
    // Counts a newly spawned enemy/asteroid toward the wave's joint target.
    public void AddEnemyToCount()
    {
        // Counts made while no wave is running are dropped, so they cannot raise the target of the
        // next wave.
        if (waveActive)
        {
            enemiesAdded++;
        }
    }

    // Defers the completion check to LateUpdate.
    public void EnemyDead()
    {
        if (!waveActive) { return; }
        EnemiesDead++;
        checkPending = true;
    }

    void EvaluateWaveComplete()
    {
        if (!waveActive || waveLatched || !spawnFinished) { return; }
        // For example, quotas summing to 5 with 2 extra enemies added need 7 deaths. A death from
        // before the wave began is not counted, because EnemyDead ignores it.
        if (EnemiesDead >= enemiesTotal + enemiesAdded)
        {
            // The latch and the cleared waveActive flag make both LateUpdate and SpawnRoutine
            // calls no-ops until WaveMaker starts the next wave.
            waveLatched = true;
            waveActive = false;
            // This runs before NextWave increments WaveNumber, so it looks one wave ahead. With
            // zoneStartWaves {1, 6, 11}, finishing wave 5 gives nextWave 6, which matches index 1
            // and moves to zone 2.
            ZoneChangeIfDue();
            audioPlayer.LoopTwoStop();
            NextWave();
        }
    }

    // Advances to the next zone if the next wave is one of the authored zone starts.
    void ZoneChangeIfDue()
    {
        int nextWave = GameState.WaveNumber + 1;
        // Index 0 is the first zone's start, which DelayedGameStartRoutine handles, so the scan
        // begins at 1.
        for (int i = 1; i < tuning.zoneStartWaves.Length; i++)
        {
            if (nextWave == tuning.zoneStartWaves[i])
            {
                MoveToZone(i + 1);
                return;
            }
        }
    }

    void MoveToZone(int zone)
    {
        DestroyCurrentStage();
        currentZone = zone;
        LoadStage(zone);
    }

    public void NextWave()
    {
        // StartCoroutine runs WaveConfigureRoutine synchronously up to its first yield, and it
        // uses the wave argument, so CurrentLevel being set afterwards does not affect it.
        GameState.WaveNumber++;
        WaveConfigure(GameState.WaveNumber);
        // ContinueGameRoutine replays the wave stored here.
        GameState.CurrentLevel = GameState.WaveNumber;
    }

    public void WaveConfigure(int wave)
    {
        waveConfigureCoroutine = StartCoroutine(WaveConfigureRoutine(wave));
    }

    IEnumerator WaveConfigureRoutine(int wave)
    {
        // An authored entry shows its message, optionally plays the tone, waits the wave gap, then
        // builds the wave from its own values.
        WaveEntry entry = waves.GetAuthored(wave);
        if (entry != null)
        {
            leftText.DisplayMessage(entry.message);
            if (entry.playStartTone)
            {
                audioSource.PlayOneShot(WaveStartTone);
            }
            yield return new WaitForSeconds(tuning.waveGapSeconds);
            WaveMaker(entry.spawnRate, entry.speedTop, entry.speedBottom, entry.counts);
        }
        else
        {
            // With no authored entry, a random wave starts only past the end of the table. Wave 0
            // or below, or a wave number inside the table with no entry, starts nothing.
            int authoredCount = waves.waves != null ? waves.waves.Length : 0;
            if (wave > 0 && wave > authoredCount)
            {
                RandomWaveGenerator(wave);
            }
        }
    }

    public void RandomWaveGenerator(int wave)
    {
        randomWaveCoroutine = StartCoroutine(RandomWaveGeneratorRoutine(wave));
    }

    IEnumerator RandomWaveGeneratorRoutine(int wave)
    {
        RandomWaveRanges r = waves.random;

        // messageFormat is used with the wave number as argument {0}.
        leftText.DisplayMessage(string.Format(r.messageFormat, wave));
        if (r.playStartTone)
        {
            audioSource.PlayOneShot(WaveStartTone);
        }

        yield return new WaitForSeconds(tuning.waveGapSeconds);

        float spawnRate = RandomCompat.RangeFloat(r.spawnRate.x, r.spawnRate.y);
        int speedTop = RandomCompat.RangeInt(r.speedTop.x, r.speedTop.y);
        int speedBottom = RandomCompat.RangeInt(r.speedBottom.x, r.speedBottom.y);

        // Each enemy type gets its own independent random count from the same range, so a wave's
        // composition varies per type.
        int[] counts = new int[enemyQuota.Length];
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i] = RandomCompat.RangeInt(r.enemyCount.x, r.enemyCount.y);
        }

        WaveMaker(spawnRate, speedTop, speedBottom, counts);
    }

    public void WaveMaker(float spawnRate, int speedTop, int speedBottom, int[] enemyCounts)
    {
        EnemiesDead = 0;
        EnemyCount = 0;
        enemiesAdded = 0;

        enemyMinSpeed = speedBottom;
        enemySpeedRangeTop = speedTop;
        EnemyGenOn = true;
        enemyCreateRate = spawnRate;

        enemiesTotal = 0;
        // Missing counts become 0 and extra ones are ignored. For example, counts {3, 2} give
        // quotas {3, 2, 0, 0, 0, 0, 0, 0, 0, 0} and enemiesTotal 5.
        for (int i = 0; i < enemyQuota.Length; i++)
        {
            enemyQuota[i] = (enemyCounts != null && i < enemyCounts.Length) ? enemyCounts[i] : 0;
            enemiesTotal += enemyQuota[i];
        }

        // These are reset together so a check left over from the previous wave cannot complete
        // this one.
        waveActive = true;
        spawnFinished = false;
        waveLatched = false;
        checkPending = false;

        audioPlayer.LoopTwoStart();
        StartSpawning();
    }

    void StopSpawning()
    {
        if (spawnCoroutine != null)
        {
            StopCoroutine(spawnCoroutine);
            spawnCoroutine = null;
        }
    }

    void StartSpawning()
    {
        // Stopping first ensures only one spawn loop changes the quotas and EnemyCount.
        StopSpawning();
        spawnCoroutine = StartCoroutine(SpawnRoutine());
    }

    IEnumerator SpawnRoutine()
    {
        List<int> available = new List<int>();
        while (EnemyCount < enemiesTotal && EnemyGenOn)
        {
            available.Clear();
            // Choosing among types that still have quota makes the order random while the per-type
            // totals still match the wave exactly.
            for (int i = 0; i < enemyQuota.Length; i++)
            {
                if (enemyQuota[i] > 0) { available.Add(i); }
            }
            if (available.Count == 0) { break; } // safety: nothing left authored

            int pick = available[RandomCompat.RangeInt(0, available.Count)];
            enemyQuota[pick]--;

            // Every IRemoteProgrammable component in the spawned object and its children receives
            // this one speed.
            int speed = RandomCompat.RangeInt(enemyMinSpeed, enemySpeedRangeTop);
            float xPos = RandomCompat.RangeFloat(-tuning.spawnXRange, tuning.spawnXRange);

            GameObject spawned = Instantiate(enemyPrefabs[pick],
                                             new Vector3(xPos, tuning.spawnY, tuning.spawnZ),
                                             transform.rotation);
            foreach (IRemoteProgrammable rp in spawned.GetComponentsInChildren<IRemoteProgrammable>())
            {
                rp.RemoteProgram(speed);
            }

            EnemyCount++;
            // There is no wait after the final spawn, so spawnFinished is set as soon as the last
            // enemy appears.
            if (EnemyCount < enemiesTotal)
            {
                yield return new WaitForSeconds(enemyCreateRate);
                if (EnemyGenOn)
                {
                    EnemiesActive++;
                }
            }
        }

        // If generation was switched off, the loop can end early, and the wave then completes only
        // once the deaths reach the full target.
        spawnFinished = true;
        // Enemies in this config may already have died before the last spawn finished.
        EvaluateWaveComplete();
    }
    #endregion
}
