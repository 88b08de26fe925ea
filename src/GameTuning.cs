/*
 * Designer-editable asset holding the numbers that enemies, touch input and stereo panning read
 * through IGameDirector.Tuning.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Lunar Crisis/Game Tuning", fileName = "GameTuning")]
public class GameTuning : ScriptableObject
{
	public bool godMode;
	[Header("Run flow")]
	public int shieldStart = 100;
	public int[] zoneStartWaves = { 1, 17, 33 };
	public int startZoneOverride;
	public float startDelaySeconds = 3f;
	public float waveGapSeconds = 3f;
	public float gameOverRestartDelaySeconds = 3f;
	public float inGameMasterVolume = 1f;

	[Header("Spawning")]
	public float spawnXRange = 15.6f;
	public float spawnY = 16f;
	public float spawnZ = 20f;

	[Header("Ground lines (enemy kill y)")]
	public float groundLineY = -10f;
	public float groundLineYLarge = -10.32002f;
	public float groundLineYSpikey = -9f;

	[Header("Placement")]
	public Vector3 stageSpawnPosition = new Vector3(-2.92009f, 13.65365f, 12.66698f);
	public Vector3 pauseScreenSpawnPosition = new Vector3(-2.92009f, 13.65365f, 12.66698f);
	public Vector3 gameOverCardPosition = new Vector3(0.2373421f, 1.012923f, 17.78748f);

	[Header("Audio")]
	public float maxPanAmount = 0.6f;

	[Header("Input")]
	public float touchRaycastRange = 28f;

	[Header("Text")]
	public string shieldHitMessage = "SHIELD POWER REDUCED";
}
