using UnityEngine;

#pragma warning disable 0649

/// <summary>
/// Reads input every frame and forwards it to the controller on the physics step; one-shot inputs
/// stay latched until consumed.
/// </summary>
public class Movement2D : MonoBehaviour
{

	public CharacterController2D controller;

	public float runSpeed = 40f;

	float horizontalMove = 0f;
	bool jump = false;
	bool crouch = false;
	/// <summary>
	/// Later checks override earlier ones in the same frame, so a held horizontal direction turns a
	/// dive press into an angled dive.
	/// </summary>
	int diveKick = 0;   // 0 = no dive, 1 = dive, 2 = diveRight, 3 = diveLeft;
	bool slide = false;
	bool dashTrue = false;
	int direction = 0;   // for free aiming
	bool fire = false;
	bool startAttack = false;

	// Update is called once per frame
	// Works off user input
	void Update()
	{

		horizontalMove = Input.GetAxisRaw("Horizontal") * runSpeed;

		// Sets jump to true
		if (Input.GetButtonDown("Jump"))
		{
			jump = true;
		}
		else if (Input.GetButtonUp("Jump"))
		{
			jump = false;
		}

		// Sets crouch to true
		if (Input.GetButtonDown("Crouch"))
		{
			crouch = true;
		}
		else if (Input.GetButtonUp("Crouch"))
		{
			crouch = false;
		}
		
		// sets slide to true
		if (crouch == true && Input.GetButtonDown("Slide"))
		{
			slide = true;
		}

		// sets dash to true
		if (Input.GetButtonDown("Dash")) 
		{
			dashTrue = true;
		}

		// fires shuriken patterns (shurikenFirePoint = default,  upwardShurikenFirePoint = up, downwardShurikenFirePoint = down+right+left) (trip = down)
		if (Input.GetButtonDown("Fire1")) 
		{
			direction = 0;
			fire = true;
		}
		// Checks run in order so holding up or down overrides the default forward shot.
		if (Input.GetButtonDown("Fire1") && Input.GetAxisRaw("Vertical") == 1)
		{
			direction = 1;
			fire = true;
		}
		if (Input.GetButtonDown("Fire1") &&  Input.GetAxisRaw("Vertical") == -1) 
		{
			direction = 2;
			fire = true;
		}

		// triggers slash attack
		if (Input.GetButtonDown("Fire2"))
		{
			startAttack = true;
		}
		//sets dive to true
		if (Input.GetButtonDown("Dive"))
		{
			diveKick = 1;
		}
		if (Input.GetAxisRaw("Horizontal") > 0 && Input.GetButtonDown("Dive"))
		{
			diveKick = 2;
		}
		if (Input.GetAxisRaw("Horizontal") < 0 && Input.GetButtonDown("Dive"))
		{
			diveKick = 3;
		}
	}

	void FixedUpdate()
	{
		// Move our character
		controller.Move(horizontalMove * Time.fixedDeltaTime, crouch, jump, diveKick, slide, runSpeed, dashTrue, direction, fire, startAttack);
		// One-shot inputs clear after each physics step; if several steps run in one frame only
		// the first sees the press.
		diveKick = 0;
		slide = false;
		dashTrue = false;
		fire = false;
		startAttack = false;
	}
}
