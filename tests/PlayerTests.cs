using System;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	Animator Anim => player.GetComponent<Animator>();
	Vector3 At => player.transform.position;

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
		Assert.Equal(1, At.y, 2);
		Tap("Jump");
		float low = Peak(1.5f);
		Assert.True(held > 2.5f && low > 1.5f && low < held - 0.5f, $"{held} {low}");
		Tap("Jump");
		Host.Run(0.2f);
		Tap("Jump");
		Host.Run(1);
		Assert.Equal(3, Count("sound: jump"));
		Assert.Equal(1, At.y, 2);
		Assert.True(Anim.GetBool("isGrounded"));
	}

	[Fact]
	public void P3_CrouchSlowsAndStaysUnderALowCeiling()
	{
		Rig(() => Level.Ground("Ceiling", new Vector2(5, 2.25f), 4, 1.5f));
		Host.Press("Crouch");
		Host.Axis("Horizontal", 1);
		Host.Run(0.3f);
		Assert.Equal(8 * 0.36f, body.velocity.x, 2);
		Assert.True(Anim.GetBool("isCrouching"));
		Host.Run(1.2f);
		Host.Axis("Horizontal", 0);
		Host.Release("Crouch");
		Host.Run(0.5f);
		Assert.InRange(At.x, 3.5f, 6.5f);
		Assert.True(Anim.GetBool("isCrouching"));
		Host.Axis("Horizontal", 1);
		Host.Run(1.5f);
		Assert.False(Anim.GetBool("isCrouching"));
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
		Tap("Slide");
		Assert.Equal(1, Count("sound: slide"));
		Host.Run(0.3f);
		Host.Axis("Horizontal", -1);
		Host.Run(0.3f);
		Host.Axis("Horizontal", 0);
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
		Assert.True(hitBox.enabled && body.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionY));
		Assert.NotNull(GameObject.Find("dashShadow(Clone)"));
		Tap("Dash");
		Host.Run(0.2f);
		Assert.False(hitBox.enabled);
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
		Rig(() => enemy = Enemy(new Vector2(4, 0.5f)), 0, 4);
		BoxCollider2D hitBox = GameObject.Find("diveHitBox").GetComponent<BoxCollider2D>();
		Tap("Dive");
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
}
