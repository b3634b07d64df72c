/*
 * Checks the tile-set switches by building each one in a scene and watching which tilemaps have
 * their colliders enabled (Solid) and their renderers enabled (Shown), along with the logged
 * sounds. Timer switches flip on their own, while the exclamation switch, the activated timer, the
 * question block and the destructible block react to the player's shurikens or slash fired through
 * Tap. Sprite names and Clones counts confirm the visual and spawn results.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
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
		// With flipTime 1, sets are checked at 0.9 s and 1.1 s, on either side of the first flip.
		// The first flip logs "on", and the flip back at 2 s logs "off".
		Host.Run(0.9f);
		Assert.True(Solid(sw.beat1Tiles) && !Solid(sw.beat2Tiles));
		Host.Run(0.2f);
		Assert.True(!Solid(sw.beat1Tiles) && Solid(sw.beat2Tiles));
		Assert.Equal(new[] { "sound: on" }, Host.Lines.FindAll(l => l.StartsWith("sound")));
		Host.Run(1);
		Assert.True(Solid(sw.beat1Tiles) && !Solid(sw.beat2Tiles) && Shown(sw.beat2OffTiles));
		Assert.Equal(1, Count("sound: off"));
		Host.Run(2.8f);
		// By about 4.9 s, four flips have happened and the sounds alternate.
		Assert.Equal(new[] { "sound: on", "sound: off", "sound: on", "sound: off" }, Host.Lines.FindAll(l => l.StartsWith("sound")));
	}

	static bool Shown(GameObject tiles) => tiles.GetComponent<TilemapRenderer>().enabled;

	/// <summary>
	/// Builds a trigger-box switch with a sprite renderer and assigns the sets in the order red,
	/// blue, redOff, blueOff. The sprites are named so that tests can compare names.
	/// </summary>
	static ExclamationMarkController Exclamation(Vector2 at, GameObject[] sets)
	{
		GameObject go = Level.Make("Switch", at);
		go.AddComponent<SpriteRenderer>();
		Level.Box(go, 1, 1, true);
		ExclamationMarkController sw = go.AddComponent<ExclamationMarkController>();
		(sw.redTiles, sw.blueTiles, sw.redOffTiles, sw.blueOffTiles) = (sets[0], sets[1], sets[2], sets[3]);
		sw.onSprite = new Sprite { name = "on" };
		sw.offSprite = new Sprite { name = "off" };
		return sw;
	}

	[Fact]
	public void W1_ShurikenHitsSwapEverySwitchAndTheSetsSharingOneState()
	{
		ExclamationMarkController ahead = null, above = null;
		GameObject[] sets = null;
		Rig(() =>
		{
			sets = new[] { Tiles("red"), Tiles("blue"), Tiles("redOff"), Tiles("blueOff") };
			ahead = Exclamation(new Vector2(3, 1), sets);
			// Both switches receive the same four sets, and one sits ahead at the player's height
			// while the other sits straight above.
			above = Exclamation(new Vector2(0, 4), sets);
		});
		Assert.True(Solid(sets[0]) && !Solid(sets[1]) && Shown(sets[3]));
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.True(!Solid(sets[0]) && Solid(sets[1]) && Shown(sets[2]) && !Shown(sets[3]));
		// A shot hits only the switch ahead, yet both sprites change, so the switches share one
		// state.
		Assert.Equal("off off", ahead.GetComponent<SpriteRenderer>().sprite.name + " " + above.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, Count("sound: off"));
		Host.Axis("Vertical", 1);
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.True(Solid(sets[0]) && !Solid(sets[1]));
		Assert.Equal("on on", ahead.GetComponent<SpriteRenderer>().sprite.name + " " + above.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, Count("sound: on"));
	}

	[Fact]
	public void W3_ActivatedTimerSwapsForFlipTimeAndIgnoresHitsMeanwhile()
	{
		ActivatedTimerSwitch sw = null;
		Rig(() =>
		{
			GameObject go = Level.Make("TimerSwitch", new Vector2(3, 1));
			Level.Box(go, 1, 1, true);
			sw = go.AddComponent<ActivatedTimerSwitch>();
			(sw.time1Tiles, sw.time2Tiles, sw.time1OffTiles, sw.time2OffTiles) = (Tiles("time1"), Tiles("time2"), Tiles("time1Off"), Tiles("time2Off"));
			sw.flipTime = 2;
			// Raising the shuriken limit lets the repeated shots in this test fire.
			player.shurikenLimit = 4;
		});
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.True(!Solid(sw.time1Tiles) && Solid(sw.time2Tiles) && Shown(sw.time1OffTiles));
		// A hit during the 2 s flip time must not add an "off" or undo the swap.
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.Equal(1, Count("sound: off"));
		Assert.True(Solid(sw.time2Tiles));
		Host.Run(1.5f);
		Assert.True(Solid(sw.time1Tiles) && !Solid(sw.time2Tiles));
		Assert.Equal(1, Count("sound: on"));
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.Equal(2, Count("sound: off"));
		sw.gameObject.SetActive(false);
		// Reactivating the object leaves time1 solid, and the next hit swaps again.
		sw.gameObject.SetActive(true);
		Assert.True(Solid(sw.time1Tiles) && !Solid(sw.time2Tiles));
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.Equal(3, Count("sound: off"));
		Assert.True(Solid(sw.time2Tiles));
	}

	[Fact]
	public void W4_QuestionBlockShowsItsUsedSpriteAndSpawnsThePlatformOnce()
	{
		QuestionMarkController block = null;
		Sprite used = new Sprite { name = "used" };
		Rig(() =>
		{
			GameObject go = Level.Make("Block", new Vector2(3, 1));
			go.AddComponent<SpriteRenderer>();
			GameObject zone = Level.Make("Zone", new Vector2(3, 1), go.transform);
			Level.Box(zone, 1, 1, true);
			block = zone.AddComponent<QuestionMarkController>();
			block.usedSprite = used;
			// The platform prefab's own position (6, 3) is where the clone must appear.
			block.platform = Host.Prefab("Platform", p => Level.Box(p, 2, 0.5f));
			block.platform.transform.position = new Vector2(6, 3);
		});
		Tap("Fire1");
		Host.Run(0.3f);
		// The used sprite goes on the parent's renderer, and the hit zone's collider is disabled.
		Assert.Equal(used, block.transform.parent.GetComponent<SpriteRenderer>().sprite);
		Assert.False(block.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(new Vector3(6, 3), GameObject.Find("Platform(Clone)").transform.position);
		Tap("Fire1");
		Host.Run(0.3f);
		// A second hit spawns no further platform.
		Assert.Equal(1, Clones("Platform"));
	}

	[Fact]
	public void W5_DestructibleBlockBreaksOnlyForAFlaggedLayer6HitBox()
	{
		GameObject block = null;
		Rig(() =>
		{
			block = Level.Make("Block", new Vector2(1.5f, 1));
			Level.Box(block, 1, 1, true);
			block.AddComponent<DestructibleBlock>().slashDestroy = true;
			// A decoy marked "Slash" overlaps the block, and a shurikenless check shows it does
			// not break it.
			GameObject decoy = Level.Make("Decoy", new Vector2(1.5f, 1), null, "Slash");
			decoy.AddComponent<Rigidbody2D>().gravityScale = 0;
			Level.Box(decoy, 0.5f, 0.5f, true);
		});
		Tap("Fire1");
		// A shuriken hit alone also leaves the block standing, while the player's slash in the
		// next tap breaks it.
		Host.Run(0.5f);
		Assert.True(block.activeSelf);
		Tap("Fire2");
		Assert.False(block.activeSelf);
	}
}
