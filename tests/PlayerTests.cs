/*
 * Drives a player rig through input and frame steps and checks movement, jumping, crouching,
 * sliding, dashing, diving, shurikens, slashing, ability flags, camera following and spawning.
 * Each test first calls Rig or Play, which build a fresh scene and set the shared player, body and
 * gm fields, and then reads the results from the physics body, the Animator and the log lines that
 * Count tallies. Tap takes two frames (press, step, release, step), so a tap always advances time.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	/// <summary>
	/// Properties like this are re-read on every access, so Peak and the asserts see the position
	/// after each step.
	/// </summary>
	Animator Anim => player.GetComponent<Animator>();
	Vector3 At => player.transform.position;

	/// <summary>
	/// Steps frames for about the given seconds and returns the highest y reached, including the
	/// starting y. For example, a 0.02 s frame over 1.5 s gives 75 steps.
	/// </summary>
	float Peak(float seconds)
	{
		float peak = At.y;
		for (int i = 0; i < seconds / Time.deltaTime; i++)
		{
			Host.Step();
			peak = Math.Max(peak, At.y);
		}
		return peak;
	}

	[Fact]
	public void P1_RunSpeedsUpRightAndTurnsLeft()
	{
		Rig();
		Host.Axis("Horizontal", 1);
		Host.Run(0.5f);
		// Run speed is 8 units per second in both directions, and facing is read from the sign of
		// transform.right.x.
		Assert.Equal(8, body.velocity.x, 2);
		Assert.True(At.x > 2.5f && player.transform.right.x > 0.99f);
		Assert.Equal(0.8f, Anim.GetFloat("walkDirection"), 3);
		Host.Axis("Horizontal", -1);
		Host.Run(0.5f);
		Assert.Equal(-8, body.velocity.x, 2);
		Assert.True(player.transform.right.x < -0.99f);
		Assert.Equal(-0.8f, Anim.GetFloat("walkDirection"), 3);
	}

	[Fact]
	public void P2_JumpFromTheGroundOnlyAndLowerWhenReleasedEarly()
	{
		Rig();
		Host.Press("Jump");
		float held = Peak(1.5f);
		Host.Release("Jump");
		Host.Step();
		// Standing on ground whose top is at y = 0 puts the player's centre at y = 1.
		Assert.Equal(1, At.y, 2);
		Tap("Jump");
		float low = Peak(1.5f);
		// A held jump must rise above 2.5, and a tapped one must stay more than 0.5 lower while
		// still rising above 1.5.
		Assert.True(held > 2.5f && low > 1.5f && low < held - 0.5f, $"{held} {low}");
		Tap("Jump");
		Host.Run(0.2f);
		// This tap comes 0.2 s into the air, so only three jump sounds are expected: the held
		// jump, the low jump and the first of this pair.
		Tap("Jump");
		Host.Run(1);
		Assert.Equal(3, Count("sound: jump"));
		Assert.Equal(1, At.y, 2);
		Assert.True(Anim.GetBool("isGrounded"));
	}

	[Fact]
	public void P3_CrouchSlowsAndStaysUnderALowCeiling()
	{
		// The ceiling spans x 3 to 7 with its underside at y 1.5, which is too low for the
		// standing player.
		Rig(() => Level.Ground("Ceiling", new Vector2(5, 2.25f), 4, 1.5f));
		Host.Press("Crouch");
		Host.Axis("Horizontal", 1);
		Host.Run(0.3f);
		// Crouched speed is the run speed of 8 times 0.36, which is 2.88.
		Assert.Equal(8 * 0.36f, body.velocity.x, 2);
		Assert.True(Anim.GetBool("isCrouching"));
		Host.Run(1.2f);
		Host.Axis("Horizontal", 0);
		Host.Release("Crouch");
		Host.Run(0.5f);
		// About 1.5 s at 2.88 leaves the player under the ceiling, so releasing Crouch must not
		// stand them up.
		Assert.InRange(At.x, 3.5f, 6.5f);
		Assert.True(Anim.GetBool("isCrouching"));
		Host.Axis("Horizontal", 1);
		Host.Run(1.5f);
		Assert.False(Anim.GetBool("isCrouching"));
		// Walking on for 1.5 s at crouch speed clears x = 7, after which the player stands again
		// and returns to full run speed.
		Assert.Equal(8, body.velocity.x, 2);
	}

	[Fact]
	public void P4_SlideMovesAtSlideSpeedThenWaitsForTheCooldown()
	{
		Rig();
		Host.Press("Crouch");
		Tap("Slide");
		Host.Run(0.2f);
		Assert.Equal(16, body.velocity.x, 0);
		Assert.True(Anim.GetBool("isCrouching"));
		Host.Run(0.2f);
		// This tap comes about 0.4 s after the first slide, and the sound count of 1 shows that it
		// is refused.
		Tap("Slide");
		Assert.Equal(1, Count("sound: slide"));
		Host.Run(0.3f);
		Host.Axis("Horizontal", -1);
		Host.Run(0.3f);
		Host.Axis("Horizontal", 0);
		// The axis is back at 0, so the slide direction comes from the player having turned left,
		// which makes the velocity -16.
		Tap("Slide");
		Host.Run(0.2f);
		Assert.Equal(-16, body.velocity.x, 0);
		Assert.Equal(2, Count("sound: slide"));
	}

	[Fact]
	public void P5_DashMovesLevelWithItsHitBoxAndShadowsThenCoolsDown()
	{
		Rig();
		BoxCollider2D hitBox = GameObject.Find("dashHitBox").GetComponent<BoxCollider2D>();
		Tap("Dash");
		Host.Run(0.16f);
		Assert.Equal(20, body.velocity.x, 0);
		// While dashing, the hit box is on and y is frozen, so the dash stays level.
		Assert.True(hitBox.enabled && body.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionY));
		Assert.NotNull(GameObject.Find("dashShadow(Clone)"));
		Tap("Dash");
		Host.Run(0.2f);
		Assert.False(hitBox.enabled);
		// This tap, about 0.36 s after the dash began, adds no sound, but the tap 0.3 s later
		// does.
		Tap("Dash");
		Assert.Equal(1, Count("sound: dash"));
		Host.Run(0.3f);
		Tap("Dash");
		Assert.Equal(2, Count("sound: dash"));
		Host.Axis("Horizontal", 1);
		Host.Run(6);
		Assert.Equal(8, body.velocity.x, 1);
		Assert.Null(GameObject.Find("dashShadow(Clone)"));
	}

	[Fact]
	public void P6_DiveFallsWithItsHitBoxBouncesOffAnEnemyAndEndsOnLanding()
	{
		GameObject enemy = null;
		// The player starts at y = 4 in the air, and the enemy sits on the ground at x = 5.
		Rig(() => enemy = Enemy(new Vector2(5, 0.5f)), 0, 4);
		BoxCollider2D hitBox = GameObject.Find("diveHitBox").GetComponent<BoxCollider2D>();
		Tap("Dive");
		// A dive zeroes horizontal speed and switches the body to the player's diveG gravity
		// scale.
		Assert.True(hitBox.enabled && body.gravityScale == player.diveG && body.velocity.x == 0);
		Host.Run(1);
		Assert.False(hitBox.enabled);
		Assert.Equal(new Vector2(0, 1), (Vector2)player.transform.position);
		Host.Press("Jump");
		Host.Run(0.3f);
		Host.Axis("Horizontal", 1);
		Tap("Dive");
		Assert.Equal(1, Count("sound: drop"));
		Host.Run(1);
		Assert.False(enemy.activeSelf);
		Assert.True(Count("sound: impact") > 0 && !hitBox.enabled);
	}

	[Fact]
	public void P7_ShurikensFlyForwardUpAndDownHitEnemiesAndExpire()
	{
		GameObject enemy = null;
		Rig(() => enemy = Enemy(new Vector2(5, 1)));
		Tap("Fire1");
		Rigidbody2D star = GameObject.Find("Shuriken(Clone)").GetComponent<Rigidbody2D>();
		// A forward shot leaves at 20 units per second and must reach the enemy at x = 5 within
		// 0.4 s. The test uses Unity's overloaded == to detect the destroyed star.
		Assert.Equal(new Vector2(20, 0), star.velocity);
		Host.Run(0.4f);
		Assert.False(enemy.activeSelf);
		Assert.True(star == null);
		Host.Axis("Vertical", 1);
		Tap("Fire1");
		star = GameObject.Find("Shuriken(Clone)").GetComponent<Rigidbody2D>();
		Assert.Equal(new Vector2(0, 20), star.velocity);
		Host.Run(3);
		Assert.True(star == null);
		// Aiming down while airborne fires the triple shot and pushes the player upward.
		Host.Axis("Vertical", -1);
		Host.Press("Jump");
		Host.Run(0.4f);
		Tap("Fire1");
		Assert.NotNull(GameObject.Find("TripleShuriken(Clone)"));
		Assert.True(body.velocity.y > 1);
		Assert.Equal(3, Count("sound: shuriken"));
	}

	[Fact]
	public void ShurikenRulesOwnHitBoxesGroundedDownShotBufferLimitAndCooldown()
	{
		Rig();
		Tap("Fire2");
		Tap("Fire1");
		Host.Run(0.3f);
		Assert.NotNull(GameObject.Find("Shuriken(Clone)"));
		// Aiming down on the ground must not fire the triple shot or give any vertical push.
		Host.Axis("Vertical", -1);
		Tap("Fire1");
		Assert.Null(GameObject.Find("TripleShuriken(Clone)"));
		Assert.Equal(0, body.velocity.y);
		Host.Axis("Vertical", 0);
		Tap("Fire1");
		Assert.Equal(2, Count("sound: shuriken"));
		Host.Run(0.3f);
		// The count rises from 2 to 3 with no new tap, so one tap was held and fired later.
		Assert.Equal(3, Count("sound: shuriken"));
		Host.Run(0.3f);
		// This tap adds no sound, but the tap 0.3 s later does.
		Tap("Fire1");
		Assert.Equal(3, Count("sound: shuriken"));
		Host.Run(0.3f);
		Tap("Fire1");
		Assert.Equal(4, Count("sound: shuriken"));
	}

	[Fact]
	public void P8_SlashHitsOnceWithOneSoundAndTurnsOff()
	{
		GameObject enemy = null;
		// The enemy at x = 1.5 is within slash reach, and a single tap must deactivate it.
		Rig(() => enemy = Enemy(new Vector2(1.5f, 1)));
		Tap("Fire2");
		Assert.True(player.slash.enabled && Anim.GetBool("slashing"));
		Assert.False(enemy.activeSelf);
		Tap("Fire2");
		Assert.Equal(1, Count("sound: slash"));
		Host.Run(1);
		Assert.False(player.slash.enabled || Anim.GetBool("slashing"));
	}

	[Fact]
	public void P9_AbilityFlagsOffStopTheirActions()
	{
		// Every ability flag is cleared while the player starts in the air at y = 4.
		Rig(() => gm.jumpEnabled = gm.crouchEnabled = gm.dashEnabled = gm.slideEnabled = gm.shurikenEnabled = gm.diveEnabled = gm.slashEnabled = false, 0, 4);
		Tap("Dive");
		Assert.False(GameObject.Find("diveHitBox").GetComponent<BoxCollider2D>().enabled);
		Host.Run(1);
		foreach (string button in new[] { "Jump", "Dash", "Fire1", "Fire2" })
			Tap(button);
		Host.Press("Crouch");
		Host.Axis("Horizontal", 1);
		Tap("Slide");
		Host.Run(0.3f);
		// With crouch and slide disabled, the player keeps full run speed of 8 rather than 2.88 or
		// 16.
		Assert.Equal(8, body.velocity.x, 1);
		Assert.False(player.slash.enabled);
		// Only the respawn sound may appear in the log.
		Assert.Empty(Host.Lines.FindAll(l => l.StartsWith("sound") && l != "sound: respawn"));
	}

	[Fact]
	public void DashEndingInTheAirIsReadyAgainOnLandingWithoutTheGroundCooldown()
	{
		// The player starts at y = 8 so that the dash ends in mid-air.
		Rig(null, 0, 8);
		Tap("Dash");
		Host.Run(0.4f);
		Tap("Dash");
		Assert.Equal(1, Count("sound: dash"));
		Host.Run(1.5f);
		Assert.Equal(1, At.y, 2);
		// A dash is allowed right after landing at y = 1, unlike the grounded wait in P5.
		Tap("Dash");
		Assert.Equal(2, Count("sound: dash"));
	}

	[Fact]
	public void C1_CameraStartsAtTheRespawnPositionAndFollowsWithinBounds()
	{
		CameraMove cam = null;
		Play(() =>
		{
			gm.respawnCameraPosition = new Vector2(3, 2);
			gm.maxPosition = new Vector2(6, 0.5f);
			cam = Level.Camera(1);
			Level.Rig(new Vector2(0, 1));
			Level.Ground("Ground", new Vector2(0, -1), 60, 2);
		}, new Vector2(0, 1));
		// Before the first step, the camera sits at the respawn camera position with z = -10.
		Assert.Equal(new Vector3(3, 2, -10), cam.transform.position);
		Host.Step();
		// After one step, x follows the player to 0 and y is held to the maxPosition y of 0.5.
		Assert.Equal(new Vector3(0, 0.5f, -10), cam.transform.position);
		Host.Axis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.InRange(GameObject.Find("Player").transform.position.x - cam.transform.position.x, 0, 0.2f);
		Host.Run(1);
		// Running on, the camera's x stops at the maxPosition x of 6.
		Assert.Equal(new Vector3(6, 0.5f, -10), cam.transform.position);
	}

	[Fact]
	public void F1_SpawnPointPutsThePlayerAtTheLastCheckpoint()
	{
		Play(() =>
		{
			// The player is placed at x = -3, but the scene's spawn point is (2, 1), and one step
			// must move the player there.
			player = Level.Rig(new Vector2(-3, 1));
			Level.Ground("Ground", new Vector2(0, -1), 60, 2);
		}, new Vector2(2, 1));
		Host.Step();
		Assert.Equal(new Vector3(2, 1), player.transform.position);
	}
}
