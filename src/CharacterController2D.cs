/*
 * Drives a 2D player character through a Rigidbody2D. FixedUpdate box-casts below the groundCheck
 * box to set m_Grounded. Move, called once per physics step with that step's input, reads
 * m_Grounded to choose grounded actions (slide, crouch, jump, dive landing) or airborne ones
 * (extra fall gravity, dives). It then handles dash, shuriken fire and slash, smooths the
 * horizontal velocity and flips the character. Coroutines end slides, dashes, slashes and fire
 * cooldowns by clearing the flags Move checks, and OnTriggerEnter2D reads the diving, dashing and
 * attacking flags to deal damage and bounce.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 0649

public class CharacterController2D : MonoBehaviour
{
	/// <summary>
	/// Applied in Move only when crouching and not sliding: an input move of 0.8 becomes 0.288, a
	/// target x velocity of 2.88.
	/// </summary>
	[Range(0.0f, 1f)] [SerializeField] private float m_CrouchSpeed = 0.36f;			// Amount of maxSpeed applied to crouching movement. 1 = 100%
	/// <summary>
	/// Passed as smoothTime to SmoothDamp; a dive landing sets it to 0 for one Move call and then
	/// restores it from storeSmooth.
	/// </summary>
	[Range(0f, 0.3f)] [SerializeField] private float m_MovementSmoothing = 0.05f;	// How much to smooth out the movement
	/// <summary>
	/// Base gravity scale restored after dashes, dives and bounces; it is written negated whenever
	/// flipped is true.
	/// </summary>
	public float gravityScale = 2.5f;
	/// <summary>
	/// While falling, Move also adds Physics2D.gravity.y times (fallMultiplier - 1) per second, so
	/// 3.5 adds 2.5 gravities on top of the body's own scaled gravity.
	/// </summary>
	public float fallMultiplier = 3.5f;
	/// <summary>
	/// Used instead while rising with the jump input released, which shortens a tapped jump.
	/// </summary>
	public float lowJumpMultiplier = 3f;
	private bool m_FacingRight = true;

	/// <summary>
	/// While true, every gravityScale written by this class is negated.
	/// </summary>
	public bool flipped;
	/// <summary>
	/// Added to the y velocity on a jump, and scaled by shurikenJump for the hop after a downward
	/// throw in the air.
	/// </summary>
	[Range(1f, 20f)] [SerializeField] private float jumpVelocity;
	[SerializeField] private bool m_AirControl;
	[SerializeField] private LayerMask m_WhatIsGround;
	[SerializeField] private Collider2D m_CrouchDisableCollider;
	[SerializeField] private BoxCollider2D m_diveHitBox;
	[SerializeField] private BoxCollider2D m_dashHitBox;
	/// <summary>
	/// Move casts with the bounds of these two boxes; the Transform fields below are looked up
	/// separately in Awake.
	/// </summary>
	[SerializeField] private BoxCollider2D groundCheck;
	[SerializeField] private BoxCollider2D ceilingCheck;
	private Transform m_GroundCheck;
	private Transform m_CeilingCheck;
	private bool m_Grounded;
	/// <summary>
	/// Set when a jump fires or a dive starts, and cleared only when Move sees jump false while in
	/// control, so holding the button never repeats a jump.
	/// </summary>
	private bool jumpHeld;
	private Rigidbody2D m_Rigidbody2D;
	private bool sliding;
	private bool dashing;
	/// <summary>
	/// True from dash start until the post-dash cooldown ends; while it is true, landing does not
	/// recharge dash.
	/// </summary>
	private bool dashCD;
	private ParticleSystem dashShadow;
	/// <summary>
	/// shurikenCount is cleared by shurikenCooldown once it reaches shurikenLimit; shurikenAirCount
	/// is cleared on every grounded step, so it caps throws per airborne stretch.
	/// </summary>
	private int shurikenCount;
	private int shurikenAirCount;
	public GameObject bulletPrefab;
	public GameObject tripleBulletPrefab;
	private Transform shurikenFirePoint;
	private Transform upwardShurikenFirePoint;
	private Transform downwardShurikenFirePoint;
	/// <summary>
	/// Buffers a fire press made during the fire-rate cooldown, so the throw happens as soon as
	/// canFire returns.
	/// </summary>
	private bool storeFire;
	public bool attacking;
	public CapsuleCollider2D slash;
	private bool attackSoundPlayed;
	private bool diving;
	private bool hitSomething;
	/// <summary>
	/// 0 means straight down, 1 means down-right, 2 means down-left.
	/// </summary>
	private int diveDirection;
	private bool diveSoundPlayed;
	private float storeSmooth;
	private bool resetSmooth;
	private GameManager gm;
	public Animator animator;
	public ParticleSystem dust;
	private soundManager sounds;

	void Awake()
	{
		
		sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
		gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
		// The ability flags are bools copied once, so later changes to the GameManager's flags do
		// not reach this controller.
		jumpEnabled = gm.jumpEnabled;
		crouchEnabled = gm.crouchEnabled;
		dashEnabled = gm.dashEnabled;
		slideEnabled = gm.slideEnabled;
		shurikenEnabled = gm.shurikenEnabled;
		diveEnabled = gm.diveEnabled;
		slashEnabled = gm.slashEnabled;
		m_Rigidbody2D = GetComponent<Rigidbody2D>();
		
		// Objects are looked up by name across the scene, so each name must exist there or the
		// GetComponent call fails.
		shurikenFirePoint = GameObject.Find("forward").GetComponent<Transform>();
		upwardShurikenFirePoint = GameObject.Find("up").GetComponent<Transform>();
		downwardShurikenFirePoint = GameObject.Find("down").GetComponent<Transform>();

		m_CeilingCheck = GameObject.Find("CeilingCheck").GetComponent<Transform>();
		m_GroundCheck = GameObject.Find("GroundCheck").GetComponent<Transform>();

		dashShadow = GameObject.Find("dashShadow").GetComponent<ParticleSystem>();
		// The original shadow is stopped here; Move spawns copies of it while dashing.
		dashShadow.Stop();
		sounds.playSound("respawn");
	}

	/// <summary>
	/// Running state for SmoothDamp, carried between Move calls by ref.
	/// </summary>
	private Vector3 velocity = Vector3.zero;

	/// <summary>
	/// Facing direction captured when a slide or dash starts, so the move keeps that direction even
	/// if the input turns the player.
	/// </summary>
	private bool storeDirection = true;
	private bool slideCD = true;
	public float slideSpeed = 2f;

	public float slideCooldownTime = 0.3f;
	public float slideCDTime = 0.3f;
	public float dashCooldownTime = 0.2f;
	public float dashTime = 0.3f;
	public float dashSpeed = 2.5f;
	private bool dash = true;

	public int shurikenLimit = 3;
	public float shurikenJump = 0.3f;
	public int damage = 1;
	public float shurikenCooldownTime = 0.5f;
	public float shurikenFirerateCooldownTime = 0.3f;
	private bool canFire = true;

	public float slashCooldownTime = 1f;

	public float diveSpeed = 1f;

	public float diveG = 1f;

	public float diveAngledG = 1f;

	public float bounce = 1f;

	public bool jumpEnabled = true;
	public bool crouchEnabled = true;
	public bool dashEnabled = true;
	public bool slideEnabled = true;
	public bool shurikenEnabled = true;
	public bool diveEnabled = true;
	public bool slashEnabled = true;
	

	/// <summary>
	/// Cleared on every physics step, then set again only if a box 0.2 narrower than groundCheck,
	/// cast 0.1 downward, hits m_WhatIsGround.
	/// </summary>
	private void FixedUpdate()
	{
		m_Grounded = false;

		// The player is grounded if a BoxCast to the groundcheck position hits anything designated as ground
		if (Physics2D.BoxCast(groundCheck.bounds.center, groundCheck.bounds.size - new Vector3(0.20f, 0, 0), 0f, Vector2.down, 0.1f, m_WhatIsGround))
		{
			m_Grounded = true;
		}

	}

	// Movement and action code for player controller, handles everything movement separating when grounded and when airborne
	public void Move(float move, bool crouch, bool jump, int diveKick, bool slide, float runSpeed, bool dashTrue, int direction, bool fire, bool attack)
	{
		// A running dash overrides crouch and slide input. The move set here is replaced in the
		// control branch below; outside that branch it only reaches the animator.
		if (dashing) {
			CreateDust();
			crouch = false;
			slide = false;
			if(!flipped) {
				m_Rigidbody2D.gravityScale = gravityScale;
			}
			else {
				m_Rigidbody2D.gravityScale = -gravityScale;
			}
			
			if (storeDirection == true) {
				move = dashSpeed;
			}
			else if (storeDirection == false) {
				move = -dashSpeed;
			}
			// Freezing Y keeps the dash level; every dash exit path frees it again, keeping only
			// FreezeRotation.
			m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		}
		
		//only control the player if grounded or airControl is turned on
		if (m_Grounded || m_AirControl)
		{
			if (!jump) {
				jumpHeld = false;
			}
			if (m_Grounded) {
				// Landing gives back the full air throw allowance.
				shurikenAirCount = 0;  // reset air fire limit
				if(!flipped) {
					m_Rigidbody2D.gravityScale = gravityScale;
				}
				else {
					m_Rigidbody2D.gravityScale = -gravityScale;
				}
				// Dash recharges only on a grounded step after dashCD has cleared.
				if(dashCD == false) {
					dash = true;
				}
				// The same narrowed cast, made from the ceiling box; a hit means ground overhead,
				// which forces a crouch.
				if (Physics2D.BoxCast(ceilingCheck.bounds.center, ceilingCheck.bounds.size - new Vector3(0.20f, 0, 0), 0f, Vector2.down, 0.1f, m_WhatIsGround)){
					crouch = true;    // force the player to crouch if ceilling check hit ground , prevents player from standing up into ground
					dash = false;  // prevent dashing while collider is flipped
					jump = false;  // prevent jump from passthrough boost when flipping between both ceil and floor
				}
				// If player is sliding
				if(slide == true && sliding == false && slideEnabled == true && slideCD == true) {
					CreateDust();
					sliding = true;
					slideCD = false;
					storeDirection = m_FacingRight;
					StartCoroutine(cooldown());
					sounds.playSound("slide");
				}
				if (sliding == true) {
					attack = false;
					crouch = true;
					dashTrue = false;
					if (storeDirection == true) {
						// Example with runSpeed 40, slideSpeed 2 and a fixedDeltaTime of 0.02:
						// move is 1.6, giving a target x velocity of 16.
						move = runSpeed * slideSpeed * Time.fixedDeltaTime;
					}
					else if (storeDirection == false) {
						move = -runSpeed * slideSpeed * Time.fixedDeltaTime;
					}
				}
				// If player is crouching
				if (crouch == true && crouchEnabled == true)
				{
					// Crouching forces a forward throw and cancels any dive input.
					direction = 0;
					// Reduce speed; a slide keeps its own speed
					if (sliding == false)
						move *= m_CrouchSpeed;
					// Disable one of the colliders when crouching
					diveKick = 0;
					if (m_CrouchDisableCollider != null)
						m_CrouchDisableCollider.enabled = false;
				} else
				{
					// Enable the collider when not crouching
					if (m_CrouchDisableCollider != null)
						m_CrouchDisableCollider.enabled = true;
				}

				// If the player should jump...
				if (jump == true && jumpHeld == false && m_Rigidbody2D.velocity.y <= 0.1f && jumpEnabled == true)
				{
					// Reached only on a fresh press while not rising faster than 0.1. A jump ends
					// any dash and drops its Y lock.
					CreateDust();
					jumpHeld = true;
					sounds.playSound("jump");
					crouch = false;
					if(dashing == true) {
						dashing = false;
						m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
					}
					// Add a vertical force to the player.
					m_Grounded = false;
					// The jump velocity is added, so any y velocity up to 0.1 is kept.
					m_Rigidbody2D.velocity += Vector2.up * jumpVelocity;
				}
				// Landing ends a dive: gravity and constraints are reset, the hitbox is off and
				// the dive sound is rearmed.
				if(diving == true) {
					diveSoundPlayed = false;
					// Zero smoothing and a move of 0 stop horizontal motion at once; the saved
					// value is restored at the end of this call.
					storeSmooth = m_MovementSmoothing;
					resetSmooth = true;
					m_MovementSmoothing = 0;
					move = 0;
					if(!flipped) {
						m_Rigidbody2D.gravityScale = gravityScale;
					}
					else {
						m_Rigidbody2D.gravityScale = -gravityScale;
					}
					m_diveHitBox.enabled = false;
					m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
					diving = false;
				}
			}
			if(!m_Grounded) {
					// In the air the crouch collider is turned back on unless there is ground
					// overhead.
					if (!Physics2D.BoxCast(ceilingCheck.bounds.center, ceilingCheck.bounds.size - new Vector3(0.20f, 0, 0), 0f, Vector2.down, 0.1f, m_WhatIsGround) && m_CrouchDisableCollider != null) {
					m_CrouchDisableCollider.enabled = true;
				}
				if ((dashing == true)) {
					dash = false;
				}
				crouch = false;
				
				// The extra gravity is added directly to the velocity each step, independent of
				// gravityScale.
				if (m_Rigidbody2D.velocity.y < 0) {  //gravity applied when rigidbody 2D changes state on jump
					m_Rigidbody2D.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.fixedDeltaTime;
				}
				else if (m_Rigidbody2D.velocity.y > 0 && !jump) {
					m_Rigidbody2D.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.fixedDeltaTime;
				}
				
				if (diveEnabled == true) {
					// The diveKick codes come from Movement2D: 1 drops straight down with X
					// frozen, 2 dives right, 3 dives left. All three enable the hitbox below the
					// feet, end a dash and mark jump as held.
					if (diveKick == 1) {
						if(!flipped) {
					m_Rigidbody2D.gravityScale = diveG;
						}
						else {
							m_Rigidbody2D.gravityScale = -diveG;
						}
						m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
						diveDirection = 0;
						m_diveHitBox.enabled = true;
						m_diveHitBox.offset = new Vector2(0f, -1);
						diving = true;
						dashing = false;
						jumpHeld = true;
					}
					if (diveKick == 2) {
						if(!flipped) {
							m_Rigidbody2D.gravityScale = diveAngledG;
						}
						else {
							m_Rigidbody2D.gravityScale = -diveAngledG;
						}
						diveDirection = 1;
						m_diveHitBox.enabled = true;
						m_diveHitBox.offset = new Vector2(0.5f, -1f);
						diving = true;
						dashing = false;
						jumpHeld = true;
					}
					if (diveKick == 3) {
						if(!flipped) {
							m_Rigidbody2D.gravityScale = diveAngledG;
						}
						else {
							m_Rigidbody2D.gravityScale = -diveAngledG;
						}
						diveDirection = 2;
						m_diveHitBox.enabled = true;
						m_diveHitBox.offset = new Vector2(0.5f, -1f);
						diving = true;
						dashing = false;
						jumpHeld = true;
					}
				}
					
				
				// Angled dives drive move with diveSpeed. The drop sound plays once per dive until
				// a landing clears diveSoundPlayed.
				if (diving == true && diveDirection != 0) {
					if (diveDirection == 1) {
						move = diveSpeed;
					}
					if (diveDirection == 2) {
						move = -diveSpeed;
					}
					if(diveSoundPlayed == false) {
						sounds.playSound("drop");
						diveSoundPlayed = true;
					}
					
				}
				
				
			}
			// Activate dash if triggered
			if(dash && dashTrue == true && dashing == false && sliding == false && dashEnabled == true) {
				dash = false;
				dashCD = true;
				dashing = true;
				diving = false;
				sounds.playSound("dash");
				storeDirection = m_FacingRight;
				StartCoroutine(dashAnimationCooldown());
				m_dashHitBox.enabled = true;
				

			}
			if (dashing == true) {
				
				if (storeDirection == true) {
					// Example with runSpeed 40, dashSpeed 2.5 and a fixedDeltaTime of 0.02: move
					// is 2, giving a target x velocity of 20.
					move = runSpeed * dashSpeed * Time.fixedDeltaTime;
				}
				else if (storeDirection == false) {
					move = -runSpeed * dashSpeed * Time.fixedDeltaTime;
				}
				// Each dashing step spawns a shadow copy at the player, and the copy destroys
				// itself when its particles stop.
				var dashes = Instantiate(dashShadow, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity);
				var dashDetached = dashes.main;
				dashDetached.stopAction = ParticleSystemStopAction.Destroy;
				m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
			}
			
			// shoot and declare fire is true (after input released)
			if (canFire == false && fire == true) {
				storeFire = true;
			}
			// Reaching either limit drops a buffered press.
			if (shurikenAirCount == shurikenLimit || shurikenCount == shurikenLimit) {
				storeFire = false;
			}
			// A throw needs a fresh or buffered press, no slide, dash or dive, and both counters
			// below shurikenLimit.
			if ((fire == true && sliding == false && dashing == false && diving == false && canFire == true && shurikenAirCount < shurikenLimit && shurikenCount < shurikenLimit && shurikenEnabled == true) || (storeFire == true && canFire == true && sliding == false && dashing == false && diving == false && shurikenAirCount < shurikenLimit && shurikenCount < shurikenLimit && shurikenEnabled == true)) {
				// && binds tighter than ||, so the forward point is used for direction 0, or for
				// direction 2 on the ground. Direction 2 in the air throws the triple prefab
				// downward and sets y velocity to jumpVelocity * shurikenJump.
				if(direction == 0 || direction == 2 && m_Grounded) {
					Instantiate(bulletPrefab, shurikenFirePoint.position, shurikenFirePoint.rotation).GetComponent<Shuriken>().fireDirection(direction);
				}
				else if (direction == 1) {
					Instantiate(bulletPrefab, upwardShurikenFirePoint.position, upwardShurikenFirePoint.rotation).GetComponent<Shuriken>().fireDirection(direction);
				}
				else if (direction == 2 && m_Grounded == false) {
					Instantiate(tripleBulletPrefab, downwardShurikenFirePoint.position, downwardShurikenFirePoint.rotation).GetComponent<Shuriken>().fireDirection(direction);
					m_Rigidbody2D.velocity = new Vector3(m_Rigidbody2D.velocity.x, (jumpVelocity*shurikenJump), 0);

				}
				sounds.playSound("shuriken");
				canFire = false;
				storeFire = false;
				StartCoroutine(shurikenFirerateCooldown());
				// With a limit of 3, the third throw starts shurikenCooldown, and no throw
				// happens, even on the ground, until that cooldown clears shurikenCount.
				shurikenCount++;
				shurikenAirCount++;

				if (shurikenCount == shurikenLimit) {
					StartCoroutine(shurikenCooldown());
				} 
				
			}

			// Each press starts its own slashCooldown; the first one to finish clears attacking.
			// attackSoundPlayed keeps overlapping presses from replaying the sound.
			if (attack == true && slashEnabled == true) {
				attacking = true;
				slash.enabled = true;
				StartCoroutine(slashCooldown());
				if(attackSoundPlayed == false) {
					sounds.playSound("slash");
					attackSoundPlayed = true;
				}
			}

			// Calculate move
			Vector3 movement = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
            // And then smoothing it out and applying it to the character
            m_Rigidbody2D.velocity = Vector3.SmoothDamp (m_Rigidbody2D.velocity, movement, ref velocity, m_MovementSmoothing);
			
			// If the input is moving the player right and the player is facing left...
			if (move > 0 && !m_FacingRight)
			{
				// ... flip the player.
				Flip();
            // Otherwise if the input is moving the player left and the player is facing right...
			}
			else if (move < 0 && m_FacingRight)
			{
				// ... flip the player.
				Flip();
			}

			// Restores the smoothing saved at a dive landing, after this step's SmoothDamp has
			// used zero.
			if (resetSmooth == true) {
				m_MovementSmoothing = storeSmooth;
			}
		}

		//Apply Animator settings
		animator.SetBool("isGrounded", m_Grounded);
		// Crouch is reported after all the overrides above, so forced crouches and slide crouches
		// animate too.
		animator.SetBool("isCrouching", crouch);
		animator.SetFloat("walkDirection", move);  // equal to angular speed since flipping animatinos results in negative velocity
		animator.SetBool("slashing", attacking);
	
	// Cooldown manager (on Slide, Dash, SlashAttack, and Shuriken)
	}
	/// <summary>
	/// Ends a slide and keeps only the rotation lock, then starts the rearm; with the defaults the
	/// gap between slides is 0.3 + 0.3 = 0.6 seconds.
	/// </summary>
	IEnumerator cooldown() {
		yield return new WaitForSeconds(slideCooldownTime);
		sliding = false;
		m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
		StartCoroutine(slideCooldown());
	}
	IEnumerator slideCooldown() {
		yield return new WaitForSeconds(slideCDTime);
		slideCD = true;
	}
		
	/// <summary>
	/// Ends a dash after dashTime. On the ground dashCD clears after dashCooldownTime more; in the
	/// air it clears at once, though dash itself recharges only on a grounded step or a bounce.
	/// </summary>
	IEnumerator dashAnimationCooldown() {
		yield return new WaitForSeconds(dashTime);
		dashing = false;
		m_dashHitBox.enabled = false;
		m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
		if (m_Grounded == true) {
			StartCoroutine(dashCooldown());
		}
		else {
			dashCD = false;
		}
	}
	IEnumerator dashCooldown() {
		yield return new WaitForSeconds(dashCooldownTime);
		dashCD = false;
	}

	/// <summary>
	/// Turns the slash hitbox off and rearms the slash sound.
	/// </summary>
	IEnumerator slashCooldown() {
		yield return new WaitForSeconds(slashCooldownTime);
		attacking = false;
		slash.enabled = false;
		attackSoundPlayed = false;
	}

	/// <summary>
	/// Clears the thrown count once the limit has been reached.
	/// </summary>
	IEnumerator shurikenCooldown() {
		yield return new WaitForSeconds(shurikenCooldownTime);
		shurikenCount = 0;
	}

	/// <summary>
	/// Spaces throws at least shurikenFirerateCooldownTime apart.
	/// </summary>
	IEnumerator shurikenFirerateCooldown() {
		yield return new WaitForSeconds(shurikenFirerateCooldownTime);
		canFire = true;
	}

	/// <summary>
	/// Turns the character by rotating 180 degrees about Y, and toggles alignToDirection on the
	/// shadow template so spawned copies match.
	/// </summary>
	private void Flip()
	{
		// Switch the way the player is labelled as facing.
		m_FacingRight = !m_FacingRight;
		transform.Rotate(0f,180f,0f);
		CreateDust();
		var shape = dashShadow.shape;
		shape.alignToDirection = !shape.alignToDirection;
	}

	private void OnTriggerEnter2D(Collider2D hitInfo) {
        // Any trigger entered during a dive or dash plays the impact sound; springs, projectiles
        // and enemies also cause a bounce.
        if(diving == true || dashing == true) {
			sounds.playSound("impact");
			if (hitInfo.gameObject.tag == "Spring" || hitInfo.gameObject.tag == "Projectile") {
					hitSomething = true;  // propels player up 
			}
			EnemyHealth hit = hitInfo.GetComponent<EnemyHealth>();
			if (hit != null) {
				hitSomething = true;  // propels player up even if enemy is killed by drop or dive
				hit.DamageRecieved(damage);
			}

			if (hitSomething == true) {
				if(!flipped) {
					m_Rigidbody2D.gravityScale = gravityScale;
				}
				else {
					m_Rigidbody2D.gravityScale = -gravityScale;
				}
				m_Rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
				
				m_diveHitBox.enabled = false;
				diving = false;
				dashing = false;
				dash = true;
				// The bounce sets velocity straight up and drops any horizontal speed.
				m_Rigidbody2D.velocity = Vector2.up * bounce;
				hitSomething = false;
			}
		}
		// While the slash is active, any EnemyHealth entering this object's triggers takes damage.
		if(attacking == true) {

			EnemyHealth hit = hitInfo.GetComponent<EnemyHealth>();
			if (hit != null) {
				hit.DamageRecieved(damage);
			}
		}

    }

	private void CreateDust()
    {
		dust.Play();
		
    }
}
