/*
 * Checks the level flow: death by falling or by a deadly object, the delayed scene reload, keeping
 * the first game manager across loads, advancing scenes at the goal, keys, and the sound manager's
 * name-to-clip mapping. Outcomes are read from console lines such as scene loads and sounds.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelFlowTests : Scene
{
	[Fact]
	public void F2_FallingBelowTheBoundaryKillsAndReloadsTheSceneASecondLater()
	{
		Rig();
		Host.Axis("Horizontal", 1);
		// Stepping until the death line appears stops at the first step at which the player has
		// dropped to y -20 or lower.
		while (Count("You dead boyo...") == 0)
			Host.Step();
		Assert.True(player.transform.position.y <= -20);
		Assert.Equal(1, Count("sound: despawn"));
		Assert.NotNull(GameObject.Find("BloodSplatter(Clone)"));
		Assert.False(player.gameObject.activeSelf);
		// The reload comes about a second after death: not yet at 0.98 s, done by 1.02 s; the
		// first scene loaded line is the initial load.
		Host.Run(0.98f);
		Assert.Equal(1, Count("scene loaded: Test"));
		Host.Run(0.04f);
		Assert.Equal(2, Count("scene loaded: Test"));
		Assert.True(player.gameObject.activeSelf && player.transform.position.y > 0);
	}

	[Fact]
	public void F3_F4_DeadlyContactKillsOnceReloadsOnceAndTheFirstGMIsKept()
	{
		Rig(() => Level.Ground("Spikes", new Vector2(3, 1), 1, 2).AddComponent<DamagePlayerOnCollision>());
		GameManager first = gm;
		Host.Axis("Horizontal", 1);
		Host.Run(0.8f);
		Host.Axis("Horizontal", 0);
		Assert.False(player.gameObject.activeSelf);
		Assert.Equal(2, Count("You dead boyo..."));
		Assert.NotNull(GameObject.Find("BloodSplatter(Clone)"));
		Host.Run(1);
		Assert.Equal(2, Count("scene loaded: Test"));
		// After the reload the scene's own new manager is destroyed, and the first one, still
		// alive, is the one found by the GM tag.
		Host.Step();
		Assert.True(gm == null && first);
		Assert.Equal(first, GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>());
		// Two more seconds bring no second reload, so one death reloads only once.
		Host.Run(2);
		Assert.Equal(2, Count("scene loaded: Test"));
	}

	[Fact]
	public void F5_GoalDestroysTheGMAndLoadsTheNextSceneThenTheMainMenuFromTheLast()
	{
		GameManager first = null;
		Action level = () =>
		{
			GameManager made = Level.GM(new Vector2(0, 1));
			// The same setup builds both levels; ??= keeps the manager from Level1, which reaching
			// the goal destroys.
			first ??= made;
			Level.Audio();
			Level.Rig(new Vector2(0, 1));
			Level.Ground("Ground", new Vector2(0, -1), 60, 2);
			Level.Goal(new Vector2(3, 1));
		};
		Host.Reset();
		Host.AddScene("MainMenu", () => { });
		Host.AddScene("Level1", level);
		Host.AddScene("Level2", level);
		Host.Load("Level1");
		Host.Axis("Horizontal", 1);
		Host.Run(0.6f);
		Assert.Equal("scene loaded: Level2", Host.Lines.FindLast(l => l.StartsWith("scene")));
		Assert.True(first == null);
		Host.Run(0.6f);
		Assert.Equal("scene loaded: MainMenu", Host.Lines.FindLast(l => l.StartsWith("scene")));
	}

	[Fact]
	public void F6_KeyTouchedByThePlayerHides()
	{
		GameObject key = null;
		Rig(() =>
		{
			key = Level.Make("Key", new Vector2(2, 1));
			Level.Box(key, 0.5f, 0.5f, true);
			key.AddComponent<Key>();
		});
		Host.Run(0.5f);
		Assert.True(key.activeSelf);
		Host.Axis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.False(key.activeSelf);
	}

	[Fact]
	public void F7_EachSoundNamePlaysItsClipAndAnUnknownNamePlaysNothing()
	{
		soundManager sounds = null;
		Play(() => sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>());
		Host.Step();
		Host.Lines.Clear();
		// projectileTrapFire and fire map to differently named clips, and thunder prints nothing.
		string names = "dash slide slash jump respawn despawn drop impact shuriken projectileTrapFire on off fire thunder";
		foreach (string name in names.Split(' '))
			sounds.playSound(name);
		Assert.Equal("dash slide slash jump respawn despawn drop impact shuriken Bowtrigger on off 8_bit_fire",
			string.Join(" ", Host.Lines).Replace("sound: ", ""));
	}
}
