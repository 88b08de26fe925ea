using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no scene: random ranges, authored waves and stereo pan.
/// </summary>
public class RuleTests
{
	[Fact]
	public void RandomCompatKeepsOrderedReversedAndEqualBounds()
	{
		Random.InitState(7);
		for (int i = 0; i < 500; i++)
		{
			int ordered = RandomCompat.RangeInt(5, 10);
			Assert.InRange(ordered, 5, 9);
			int reversed = RandomCompat.RangeInt(10, 5);
			Assert.InRange(reversed, 6, 10);
		}
		Assert.Equal(4, RandomCompat.RangeInt(4, 4));
	}

	[Fact]
	public void WaveTableGetAuthoredIsOneBasedAndNullOutsideTheList()
	{
		WaveTable table = ScriptableObject.CreateInstance<WaveTable>();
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
		Assert.Equal(0.3f, StereoPan.FromX(tuning, 7.8f), 4);
		Assert.Equal(-0.6f, StereoPan.FromX(tuning, -40f), 4);
		tuning.spawnXRange = 0f;
		Assert.Equal(0f, StereoPan.FromX(tuning, 7.8f));
	}
}
