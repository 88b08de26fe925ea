using UnityEngine;

public static class StereoPan
{
	/// <summary>
	/// Stereo pan for an object at world x, normalized into ±maxPanAmount by
	/// the playfield half-width.
	/// </summary>
	public static float FromX(GameTuning tuning, float x)
	{
		// Without tuning or a positive width the sound is centered, which also avoids division by
		// zero.
		if (tuning == null || tuning.spawnXRange <= 0f)
		{
			return 0f;
		}
		// At spawnXRange 15.6 and max 0.6, x = 7.8 gives 0.3, and anything beyond the edge gives
		// ±0.6.
		return Mathf.Clamp(x / tuning.spawnXRange, -1f, 1f) * tuning.maxPanAmount;
	}

	public static void Apply(AudioSource source, GameTuning tuning, float x)
	{
		if (source == null)
		{
			return;
		}
		// Forces 2D sound, so panStereo is not overridden by 3D positioning.
		source.spatialBlend = 0f;
		source.panStereo = FromX(tuning, x);
	}
}
