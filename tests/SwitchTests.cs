using UnityEngine;
using Xunit;

public class SwitchTests : Scene
{
	[Fact]
	public void W2_TimerSwitchSwapsTheSetsEveryFlipTime()
	{
		TimerSwitch sw = null;
		Play(() =>
		{
			sw = Level.Make("TimerSwitch", Vector2.zero).AddComponent<TimerSwitch>();
			sw.beat1Tiles = Tiles("beat1");
			sw.beat2Tiles = Tiles("beat2");
			sw.beat1OffTiles = Tiles("beat1Off");
			sw.beat2OffTiles = Tiles("beat2Off");
			sw.flipTime = 1;
		});
		Host.Run(0.9f);
		Assert.True(Solid(sw.beat1Tiles) && !Solid(sw.beat2Tiles));
		Host.Run(0.2f);
		Assert.True(!Solid(sw.beat1Tiles) && Solid(sw.beat2Tiles));
		Assert.Equal(new[] { "sound: on" }, Host.Lines.FindAll(l => l.StartsWith("sound")));
		Host.Run(1);
		Assert.True(Solid(sw.beat1Tiles) && !Solid(sw.beat2Tiles) && sw.beat2OffTiles.GetComponent<UnityEngine.Tilemaps.TilemapRenderer>().enabled);
		Assert.Equal(1, Count("sound: off"));
		Host.Run(2.8f);
		Assert.Equal(new[] { "sound: on", "sound: off", "sound: on", "sound: off" }, Host.Lines.FindAll(l => l.StartsWith("sound")));
	}
}
