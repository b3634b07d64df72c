/*
 * Covers the platform scripts: crumbling, dropping, rope-released and path-following platforms,
 * the spring and the teleporter. Each test builds a scene through Rig, advances time with Host.Run
 * or Host.Step, and checks positions, active states, constraints and parenting.
 */
using System;
using UnityEngine;
using Xunit;

public class PlatformTests : Scene
{
	[Fact]
	public void L1_CrumblingPlatformVanishesAfterATouchAndComesBack()
	{
		DestroyPlatformController crumbling = null;
		// The platform child vanishes between 0.45 and 0.55 s, returns 1.5 s later, and by then
		// the player has come down to y 1.
		Rig(() => crumbling = Level.CrumblingPlatform(new Vector2(0, 2.75f), 0.5f, 1.5f), 0, 4);
		GameObject platform = crumbling.transform.GetChild(0).gameObject;
		Host.Run(0.45f);
		Assert.True(platform.activeSelf);
		Host.Run(0.1f);
		Assert.False(platform.activeSelf);
		Host.Run(1.5f);
		Assert.True(platform.activeSelf);
		Assert.Equal(1, player.transform.position.y, 2);
	}

	[Fact]
	public void L2_DroppingPlatformFallsAfterWaitTimeAndIsBackFrozenAfterResetTime()
	{
		Rigidbody2D rb = null;
		Rig(() =>
		{
			GameObject go = Level.Make("DroppingPlatform", new Vector2(0, 2.75f), null, "Untagged", Level.GroundLayer);
			rb = go.AddComponent<Rigidbody2D>();
			rb.constraints = RigidbodyConstraints2D.FreezeAll;
			rb.gravityScale = 0;
			Level.Box(go, 3, 0.5f);
			Level.Box(go, 3.1f, 0.6f, true);
			DroppingPlatform drop = go.AddComponent<DroppingPlatform>();
			drop.waitTime = 0.5f;
			drop.resetTime = 2;
		}, 0, 4);
		// The body stays frozen until the 0.5 s wait ends, then falls and the player sinks below y
		// 3.5; by 2.05 s it is back at (0, 2.75) with all constraints frozen again.
		Host.Run(0.45f);
		Assert.Equal(2.75f, rb.position.y);
		Host.Run(0.5f);
		Assert.True(rb.position.y < 2.5f && player.transform.position.y < 3.5f);
		Host.Run(1.1f);
		Assert.Equal(new Vector2(0, 2.75f), rb.position);
		Assert.Equal(RigidbodyConstraints2D.FreezeAll, rb.constraints);
	}

	[Fact]
	public void L3_ShurikenOnTheRopeDropsThePlatformUnderItsNewParent()
	{
		DropRopePlatform platform = null;
		Rig(() =>
		{
			GameObject go = Level.Make("RopePlatform", new Vector2(3, 3), null, "Untagged", Level.GroundLayer);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<PlatformEffector2D>();
			Level.Box(go, 2, 0.5f);
			platform = go.AddComponent<DropRopePlatform>();
			platform.waitTime = 0.5f;
			platform.change = true;
			platform.changeParent = Level.Make("Room", Vector2.zero).transform;
			GameObject rope = Level.Make("Rope", new Vector2(3, 1.5f), go.transform);
			rope.AddComponent<SpriteRenderer>();
			Level.Box(rope, 0.2f, 2, true);
			rope.AddComponent<RopePlatform>();
		});
		Host.Run(0.5f);
		Assert.Equal(3, platform.transform.position.y);
		// Hitting the rope with an attack hides its sprite and moves the platform under Room at
		// once; SetParent keeps its world y at 3.
		Tap("Fire1");
		Host.Run(0.2f);
		Assert.False(platform.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(platform.changeParent, platform.transform.parent);
		Assert.Equal(3, platform.transform.position.y);
		// After the 0.5 s wait the platform gets gravityScale 3 and loses its one-way effector,
		// dropping straight down with x unchanged.
		Host.Run(0.5f);
		Rigidbody2D rb = platform.GetComponent<Rigidbody2D>();
		Assert.True(rb.gravityScale == 3 && !platform.GetComponent<PlatformEffector2D>().enabled);
		Assert.True(platform.transform.position.y < 2.9f && platform.transform.position.x == 3);
	}

	/// <summary>
	/// Builds a platform whose path runs from its start to 4 units right, setting the private
	/// waypoints and storeWaypoints fields through Host.Set; flip makes it loop and turn round,
	/// otherwise it moves only with the player on it.
	/// </summary>
	static FollowPath Mover(string name, float x, bool flip)
	{
		GameObject go = Level.Make(name, new Vector2(x, 2.75f), null, "Untagged", Level.GroundLayer);
		Level.Box(go, 3, 0.5f);
		Level.Box(go, 3.1f, 0.7f, true);
		FollowPath path = go.AddComponent<FollowPath>();
		Host.Set(path, "waypoints", new[] { Level.Make("From", new Vector2(x, 2.75f)).transform, Level.Make("To", new Vector2(x + 4, 2.75f)).transform });
		Host.Set(path, "storeWaypoints", new Vector3[2]);
		path.flipTrue = flip;
		path.moveWithPlayer = !flip;
		return path;
	}

	[Fact]
	public void L4_MovingPlatformLoopsCarriesThePlayerAndWaitsForHim()
	{
		FollowPath carrier = null, looper = null, waiter = null;
		Rig(() =>
		{
			carrier = Mover("Carrier", 0, false);
			looper = Mover("Looper", 10, true);
			waiter = Mover("Waiter", -10, false);
		}, 0, 4);
		// The player, starting on the carrier, becomes its child and rides it about 2 units in the
		// first second.
		Host.Run(1);
		Assert.Equal(carrier.transform, player.transform.parent);
		Assert.Equal(carrier.transform.position.x, player.transform.position.x, 1);
		Assert.InRange(carrier.transform.position.x, 1.5f, 2.5f);
		// The looper has reached its far end, turned round and is heading back; two seconds later
		// it is home at x 10 facing right again.
		Host.Run(1.1f);
		Assert.InRange(carrier.transform.position.x, 3, 3.99f);
		Assert.True(looper.transform.right.x < 0 && looper.transform.position.x > 13);
		Host.Run(2);
		Assert.Equal(10, looper.transform.position.x, 0);
		Assert.True(looper.transform.right.x > 0);
		// The waiter has no player on it, so it has not moved from x -10.
		Assert.Equal(-10, waiter.transform.position.x);
	}

	[Fact]
	public void L5_SpringSetsThePlayersVelocityToItsUpTimesSpeed()
	{
		// An unturned spring's up is (0, 1), so up times 15 gives the peak vertical velocity of 15
		// asserted below.
		Rig(() => Level.Spring(new Vector2(2, 0.25f), 15));
		Host.Axis("Horizontal", 1);
		float top = 0;
		for (int i = 0; i < 30; i++)
		{
			Host.Step();
			top = Math.Max(top, body.velocity.y);
		}
		Assert.Equal(15, top, 1);
		Assert.True(player.transform.position.y > 2);
	}

	[Fact]
	public void L6_TeleporterMovesThePlayerHoldingDownToItsTarget()
	{
		Rig(() =>
		{
			GameObject go = Level.Make("Teleporter", new Vector2(2, 1));
			Level.Box(go, 1.2f, 2, true);
			go.AddComponent<teleporter>().teleportTarget = Level.Make("Target", new Vector2(10, 1)).transform;
		});
		Host.Axis("Horizontal", 1);
		Host.Run(0.3f);
		Host.Axis("Horizontal", 0);
		Host.Run(0.3f);
		// After walking in and stopping, the player stands inside the teleporter's trigger.
		Assert.InRange(player.transform.position.x, 1.5f, 2.5f);
		Host.Axis("Vertical", -1);
		// One step holding down moves him exactly to the target, his ground and ceiling check
		// objects with him, and jumping still works afterwards.
		Host.Step();
		Assert.Equal(new Vector3(10, 1), player.transform.position);
		Assert.True(GameObject.Find("GroundCheck").transform.position.x == 10 && GameObject.Find("CeilingCheck").transform.position.x == 10);
		Host.Axis("Vertical", 0);
		Tap("Jump");
		Host.Run(0.2f);
		Assert.True(player.transform.position.y > 1.5f);
	}
}
