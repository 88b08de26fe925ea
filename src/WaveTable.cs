/*
 * Wave data: an authored list looked up by 1-based wave number, plus a RandomWaveRanges block of
 * paired limits.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveEntry
{
	public string message;
	public float spawnRate;
	public int speedTop;
	public int speedBottom;
	public bool playStartTone = true;
	public int[] counts = new int[10];
}

[Serializable]
public class RandomWaveRanges
{
	public string messageFormat = "Wave {0}";
	public bool playStartTone = true;
	public Vector2 spawnRate = new Vector2(0.3f, 0.7f);
	public Vector2Int speedTop = new Vector2Int(5, 12);
	public Vector2Int speedBottom = new Vector2Int(5, 10);
	public Vector2Int enemyCount = new Vector2Int(0, 20);
}

[CreateAssetMenu(menuName = "Lunar Crisis/Wave Table", fileName = "WaveTable")]
public class WaveTable : ScriptableObject
{
	public WaveEntry[] waves;
	public RandomWaveRanges random = new RandomWaveRanges();

	public WaveEntry GetAuthored(int waveNumber)
	{
		// Wave 1 maps to waves[0]. Wave 0, negative numbers, numbers past the end or a null list
		// return null, so callers must handle a missing entry.
		if (waves == null || waveNumber < 1 || waveNumber > waves.Length)
		{
			return null;
		}
		return waves[waveNumber - 1];
	}
}
