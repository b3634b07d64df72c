/*
 * Covers the traps, fire, dropping hazards and enemies in small scenes built through the Scene
 * helpers. Each test builds its objects inside a Rig or Play callback, advances simulated time
 * with Host.Step or Host.Run, and then checks positions, sprites, console lines, destruction and
 * the player's Health. The helper methods build configurable spawners and wheels, and the spawned
 * prefabs are made through Host.Prefab, so their copies are looked up by names ending in (Clone).
 */
using UnityEngine;
using Xunit;

public class HazardTests : Scene
{
	[Fact]
	public void H1_FieldOfViewSeesThePlayerUnlessAWallIsBetween()
	{
		FieldOfView open = null, walled = null;
		Rig(() =>
		{
			// The open eye looks left toward the player from x 5; the walled eye looks right from
			// x -5, and the wall set up at x -2.5 stands between it and the player.
			open = Eye(Level.Make("Open", new Vector2(5, 1)), FieldOfView.viewDirection.left);
			walled = Eye(Level.Make("Walled", new Vector2(-5, 1)), FieldOfView.viewDirection.right);
			Level.Ground("Wall", new Vector2(-2.5f, 2), 0.5f, 4);
		});
		Assert.True(open.contact);
		Assert.False(walled.contact);
		Host.Axis("Horizontal", -1);
		Host.Run(1);
		Assert.False(open.contact);
	}

	[Fact]
	public void H2_RepeatingTrapFiresOutwardTurnedAndWaitsForItsFireRate()
	{
		Rig(() =>
		{
			GameObject go = Level.Make("Trap", new Vector2(5, 1.5f));
			EnemyFire trap = go.AddComponent<EnemyFire>();
			trap.check = Eye(go, FieldOfView.viewDirection.left);
			trap.view = EnemyFire.viewDirection.left;
			trap.projectile = ArrowPrefab();
		});
		Host.Step();
		// Fired on the first step: the arrow appears 2 units in front of the trap at x 5 and is
		// turned so that its up points left, the trap's view direction.
		Transform arrow = GameObject.Find("Arrow(Clone)").transform;
		Assert.Equal(new Vector3(3, 1.5f), arrow.position);
		Assert.Equal(new Vector3(-1, 0), arrow.up);
		// By 0.9 s one shot has fired, hit the player for 10 of his 100 health and been destroyed.
		Host.Run(0.9f);
		Assert.Equal(1, Count("sound: Bowtrigger"));
		Assert.Equal(90, Health);
		Assert.True(arrow == null);
		// The second shot comes between 0.9 and 1.1 s after the first, which puts the trap's
		// default fire interval near one second.
		Host.Run(0.2f);
		Assert.Equal(2, Count("sound: Bowtrigger"));
	}

	[Fact]
	public void H3_OneShotTrapFiresOnceAndShowsItsNewSprite()
	{
		ProjectileSpawn trap = null;
		Sprite used = new Sprite { name = "used" };
		Rig(() =>
		{
			GameObject go = Level.Make("Trap", new Vector2(5, 1.5f));
			go.transform.rotation = Quaternion.Euler(0, 0, 90);
			go.AddComponent<SpriteRenderer>();
			trap = go.AddComponent<ProjectileSpawn>();
			trap.check = Eye(go, FieldOfView.viewDirection.up);
			trap.projectile = ArrowPrefab();
			trap.newSprite = used;
		});
		// Three seconds would hold several shots at the repeating trap's rate; this one-shot trap
		// fires once, swaps in the new sprite and hits for 10.
		Host.Run(3);
		Assert.Equal(1, Count("sound: Bowtrigger"));
		Assert.Equal(used, trap.spriteRenderer.sprite);
		Assert.Equal(90, Health);
	}

	[Fact]
	public void H4_ProjectileFliesTurnsTowardThePlayerHitsAndPassesOtherProjectiles()
	{
		Projectile homing = null, first = null, second = null;
		Rig(() =>
		{
			GameObject go = Level.Make("Homing", new Vector2(4, 4));
			// Rotated 90 degrees, the homing arrow starts flying left, with up at (-1, 0), and has
			// to turn toward the player below it.
			go.transform.rotation = Quaternion.Euler(0, 0, 90);
			homing = Arrow(go, 4, 10);
			homing.targeting = true;
			homing.rotateSpeed = 200;
			homing.spawnTime = 5;
			// Two plain arrows 0.2 apart at x -4 fly straight up side by side; both are expected
			// to survive the first 0.5 s, so projectiles pass each other.
			first = Arrow(Level.Make("First", new Vector2(-4, 4)), 2, 10);
			second = Arrow(Level.Make("Second", new Vector2(-4, 4.2f)), 2, 10);
			// A third arrow turned 180 degrees flies down from above the player; with the homing
			// arrow it accounts for the two 10-point hits that leave Health at 80.
			GameObject falling = Level.Make("Falling", new Vector2(0.2f, 3));
			falling.transform.rotation = Quaternion.Euler(0, 0, 180);
			Arrow(falling, 2, 10);
		});
		// Unturned, up is (0, 1), so a speed of 2 gives this velocity; Arrow's second argument is
		// the speed.
		Assert.Equal(new Vector2(0, 2), first.GetComponent<Rigidbody2D>().velocity);
		Host.Run(0.5f);
		Assert.True(homing.transform.up.y < -0.3f);
		Assert.True(first && second);
		Host.Run(0.6f);
		Assert.True(first == null && second == null);
		Host.Run(1);
		Assert.True(homing == null);
		Assert.Equal(80, Health);
	}

	[Fact]
	public void H5_FireRaysDamageEveryFrameMoveTheMaskAndExpire()
	{
		Fire fire = null;
		Rig(() =>
		{
			GameObject go = Level.Make("Fire", new Vector2(0.3f, 1));
			fire = go.AddComponent<Fire>();
			fire.damage = 1;
			fire.destroy = true;
			fire.active = 1;
			fire.mask = Level.Make("Mask", new Vector2(0.3f, 2), go.transform).AddComponent<SpriteMask>();
		});
		int before = Health;
		// With damage 1 the loss is 20 over 0.2 s, twice the 10 the sideways flame below deals in
		// the same time.
		Host.Run(0.2f);
		Assert.Equal(before - 20, Health);
		Assert.True(fire.mask.enabled);
		// The mask starts at y 2 and the running fire moves it down to y 1.01.
		Assert.Equal(new Vector3(0.3f, 1.01f), fire.mask.transform.position);
		// With destroy set and active at 1, the fire removes itself within this second and deals
		// no damage after.
		Host.Run(1);
		Assert.True(fire == null);
		before = Health;
		Host.Run(0.2f);
		Assert.Equal(before, Health);
	}

	[Fact]
	public void H5_SidewaysFireSideRaysRunAlongTheFlame()
	{
		Rig(() =>
		{
			Level.Ground("Wall", new Vector2(1, 2), 1.1f, 4);
			GameObject go = Level.Make("Fire", new Vector2(0, 2.3f));
			// Turned -90 degrees, the flame's up points right, into the wall set up at x 1.
			go.transform.rotation = Quaternion.Euler(0, 0, -90);
			Fire fire = go.AddComponent<Fire>();
			fire.damage = 1;
			fire.mask = Level.Make("Mask", Vector2.zero, go.transform).AddComponent<SpriteMask>();
		});
		int before = Health;
		Host.Run(0.2f);
		Assert.Equal(before - 10, Health);
	}

	/// <summary>
	/// Builds a fire spawner at (3, 0) whose fire prefab comes from Host.Prefab; fireTimer is set
	/// to the prefab's own Fire component, and that fire removes itself unless infinite is asked
	/// for.
	/// </summary>
	FireSpawn Spawner(bool infinite)
	{
		FireSpawn spawner = null;
		Play(() =>
		{
			GameObject go = Level.Make("FireSpawn", new Vector2(3, 0));
			go.AddComponent<SpriteRenderer>();
			spawner = go.AddComponent<FireSpawn>();
			spawner.onSprite = new Sprite { name = "on" };
			spawner.offSprite = new Sprite { name = "off" };
			spawner.infiniteFire = infinite;
			spawner.fire = Host.Prefab("Fire", f =>
			{
				spawner.fireTimer = f.AddComponent<Fire>();
				spawner.fireTimer.destroy = !infinite;
				spawner.fireTimer.mask = Level.Make("Mask", Vector2.zero, f.transform).AddComponent<SpriteMask>();
			});
		});
		return spawner;
	}

	[Fact]
	public void H6_FireSpawnerWarnsThenSpawnsInFrontAndRepeats()
	{
		FireSpawn spawner = Spawner(false);
		// The spawner shows its off sprite until about 5 s, then the on sprite as a warning; the
		// fire clone follows within the next second.
		Host.Run(4.9f);
		Assert.Equal("off", spawner.spriteRenderer.sprite.name);
		Host.Run(0.2f);
		Assert.Equal("on", spawner.spriteRenderer.sprite.name);
		Assert.Equal(0, Clones("Fire"));
		Host.Run(1);
		Assert.Equal(1, Clones("Fire"));
		// The clone appears 1.5 units above the spawner at (3, 0).
		Assert.Equal(new Vector3(3, 1.5f), GameObject.Find("Fire(Clone)").transform.position);
		// About a second later the fire is gone and the sprite is off again; within two more
		// seconds the cycle has started over.
		Host.Run(1);
		Assert.Equal("off", spawner.spriteRenderer.sprite.name);
		Assert.Equal(0, Clones("Fire"));
		Host.Run(2);
		Assert.NotEqual(0, Clones("Fire"));
	}

	[Fact]
	public void InfiniteFireSpawnsOnce()
	{
		Spawner(true);
		// With infiniteFire the fire is never destroyed, so 20 s, enough for several cycles of the
		// non-infinite spawner, still leaves a single clone.
		Host.Run(20);
		Assert.Equal(1, Clones("Fire"));
	}

	/// <summary>
	/// Builds a fire wheel 1.5 above its pivot with a trigger box from Level.Box put into its
	/// private hitbox field through Host.Set; goThrough and reverseRotate are set together.
	/// </summary>
	fireWheel Wheel(Vector2 pivot, bool goThrough)
	{
		fireWheel wheel = null;
		Rig(() =>
		{
			GameObject go = Level.Make("Wheel", pivot + new Vector2(0, 1.5f));
			wheel = go.AddComponent<fireWheel>();
			Host.Set(wheel, "hitbox", Level.Box(go, 0.5f, 3, true));
			wheel.Pivot = Level.Make("Pivot", pivot);
			wheel.mask = Level.Make("Mask", pivot, go.transform).AddComponent<SpriteMask>();
			wheel.speed = 3;
			wheel.damage = 10;
			wheel.goThrough = wheel.reverseRotate = goThrough;
		});
		return wheel;
	}

	[Fact]
	public void H7_FireWheelTurnsAroundItsPivotAndItsRayOrHitBoxDamages()
	{
		// The first wheel stands right of the player at x 3 and turns counter-clockwise, so its up
		// leans left toward him; the second, at x -2 with reverse rotation, leans right. Neither
		// has hit after 0.2 s, and both have by 0.7 s.
		fireWheel wheel = Wheel(new Vector2(3, 1), false);
		Host.Run(0.2f);
		Assert.True(wheel.transform.up.x < -0.3f && Health == 100);
		Host.Run(0.5f);
		Assert.True(Health < 100);
		wheel = Wheel(new Vector2(-2, 1), true);
		Host.Run(0.2f);
		Assert.True(wheel.transform.up.x > 0.3f && Health == 100);
		Host.Run(0.5f);
		Assert.True(Health < 100 && !wheel.mask.enabled);
	}

	/// <summary>
	/// A dropping hazard spawner whose ray starts at (0, height - 4), above the player at x 0.
	/// </summary>
	objectSpawner Dropper(float height)
	{
		objectSpawner spawner = null;
		Rig(() =>
		{
			GameObject go = Level.Make("Spawner", new Vector2(0.5f, height));
			go.AddComponent<SpriteRenderer>();
			spawner = go.AddComponent<objectSpawner>();
			spawner.spawner = go.transform;
			// The spike prefab has no gravity; its hit zone is a trigger child whose
			// DroppingHazardController points back at the spike's transform.
			spawner.objectCreated = Host.Prefab("Spike", spike =>
			{
				spike.AddComponent<Rigidbody2D>().gravityScale = 0;
				GameObject zone = Level.Make("HitZone", Vector2.zero, spike.transform);
				Level.Box(zone, 0.8f, 0.8f, true);
				DroppingHazardController hazard = zone.AddComponent<DroppingHazardController>();
				hazard.position = spike.transform;
				hazard.damage = 10;
			});
		});
		return spawner;
	}

	[Fact]
	public void H8_DroppingHazardFallsOnThePlayerAndIsReplaced()
	{
		// The spawner hides its own sprite and has already spawned a spike.
		objectSpawner spawner = Dropper(6);
		Assert.False(spawner.GetComponent<SpriteRenderer>().enabled);
		Rigidbody2D spike = GameObject.Find("Spike(Clone)").GetComponent<Rigidbody2D>();
		// Once the ray sees the player the spike's gravityScale becomes 5 and it falls onto him.
		Host.Run(1);
		Assert.Equal(5, spike.gravityScale);
		Assert.True(Health < 100);
		// By 3.1 s the spike is gone with no replacement yet; one more second brings a new clone.
		Host.Run(2.1f);
		Assert.True(spike == null);
		Assert.Equal(0, Clones("Spike"));
		Host.Run(1);
		Assert.Equal(1, Clones("Spike"));
		// Raised to 7, the ray starts at y 3 and still reaches the player.
		Dropper(7);
		Host.Run(1);
		Assert.True(Health < 100);
	}

	[Fact]
	public void E1_EnemyHealthDeactivatesItsParentAndResetsOnEnable()
	{
		EnemyHealth health = null;
		Rig(() =>
		{
			health = Enemy(new Vector2(4, 1)).transform.GetChild(0).GetComponent<EnemyHealth>();
			// The 5 set here does not last: health reads 1 once the scene is running, and
			// re-enabling the enemy after its death brings it back to 1.
			health.health = 5;
		});
		Assert.Equal(1, health.health);
		// One attack tap takes that single point, and the health script deactivates its parent,
		// the enemy object.
		Tap("Fire1");
		Host.Run(0.3f);
		GameObject enemy = health.transform.parent.gameObject;
		Assert.False(enemy.activeSelf);
		enemy.SetActive(true);
		Assert.Equal(1, health.health);
	}

	[Fact]
	public void E2_WalkerWaitsToBeSeenWalksRightTurnsAtEdgesAndFallsAway()
	{
		goombaMove walker = null, faller = null;
		Play(() =>
		{
			Level.Camera(1);
			Level.Rig(new Vector2(0, 1));
			Level.Ground("Ground", new Vector2(4, -1), 28, 2);
			Level.Ground("Ledge", new Vector2(14, 3), 4, 1);
			// The walker stands on the ledge at x 14 and stays put until the player, running right
			// for 1.2 s, brings it into view; it then walks right, turns near the ledge's right
			// end and keeps pacing between x 12.5 and 15.5.
			walker = Level.Walker(new Vector2(14, 4), 2);
			faller = Level.Walker(new Vector2(17, 0.5f), 2);
			// enableFallOff lets the second walker go over the edge instead of turning, so it
			// falls and is gone by the end.
			faller.enableFallOff = true;
		}, new Vector2(0, 1));
		Host.Run(0.5f);
		Assert.Equal(14, walker.transform.position.x, 3);
		Host.Axis("Horizontal", 1);
		Host.Run(1.2f);
		Host.Axis("Horizontal", 0);
		Assert.True(walker.transform.position.x > 14.5f && walker.transform.right.x > 0);
		Host.Run(1);
		Assert.True(walker.transform.position.x < 15.5f && walker.transform.right.x < 0);
		Host.Run(3);
		Assert.InRange(walker.transform.position.x, 12.5f, 15.5f);
		Assert.True(faller == null);
	}
}
