/*
 * Random range helpers; the int version also accepts reversed bounds.
 */
using UnityEngine;

public static class RandomCompat
{
	public static int RangeInt(int min, int max)
	{
		if (min < max)
		{
			return Random.Range(min, max);
		}
		if (min > max)
		{
			// For reversed bounds such as (10, 4), this returns 10 minus 0..5, so the result is
			// 5..10.
			return min - Random.Range(0, min - max);
		}
		return min;
	}

	public static float RangeFloat(float min, float max)
	{
		return Random.Range(min, max);
	}
}
