/*
 * Static counters shared by every script; WaveNumber feeds the game-over text.
 */
using UnityEngine;

public static class GameState
{
	public static int WaveNumber;
	public static int CurrentLevel = 1;
}
