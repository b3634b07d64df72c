using UnityEngine;

/// <summary>
/// Builds scene objects as a scene file holds them, their serialized fields set as the inspector
/// would. Positions are world positions.
/// </summary>
public static class Level
{
	/// <summary>
	/// The layer the level's ground is on (an unnamed layer, as the project settings name only the
	/// ones the scripts look up).
	/// </summary>
	public const int GroundLayer = 8;
	public const int PlayerHitboxes = 6;

	public static GameObject Make(string name, Vector2 position, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.SetParent(parent);
		go.transform.position = position;
		return go;
	}

	public static T Box<T>(GameObject go, float width, float height, bool trigger = false) where T : Collider2D, new()
	{
		T box = go.AddComponent<T>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false) => Box<BoxCollider2D>(go, width, height, trigger);

	public static GameManager GM(Vector2 spawn)
	{
		GameManager gm = Make("GM", Vector2.zero, null, "GM").AddComponent<GameManager>();
		gm.gameObject.AddComponent<KeepOnLoad>();
		gm.lastCheckPointPos = spawn;
		gm.respawnCameraPosition = spawn;
		gm.minPosition = new Vector2(-100, -100);
		gm.maxPosition = new Vector2(100, 100);
		return gm;
	}

	public static soundManager Audio()
	{
		GameObject go = Make("Audio", Vector2.zero, null, "Audio");
		soundManager sounds = go.AddComponent<soundManager>();
		sounds.audioSrc = go.AddComponent<AudioSource>();
		return sounds;
	}

	public static CameraMove Camera(float smoothing = 0.1f)
	{
		CameraMove cam = Make("Main Camera", Vector2.zero, null, "MainCamera").AddComponent<CameraMove>();
		cam.smoothing = smoothing;
		return cam;
	}

	public static GameObject Ground(string name, Vector2 center, float width, float height)
	{
		GameObject go = Make(name, center, null, "Untagged", GroundLayer);
		Box(go, width, height);
		return go;
	}

	public static GameObject Shuriken(string name) => Host.Prefab(name, go =>
	{
		go.tag = "Shuriken";
		go.layer = PlayerHitboxes;
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0;
		Box(go, 0.4f, 0.4f, true);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Shuriken>().rb = rb;
	});

	/// <summary>
	/// The player as a scene holds it: two solid boxes (the upper one is the crouch collider), the
	/// controller and its input, health, spawn point, fire points, checks, hit boxes and particles.
	/// </summary>
	public static CharacterController2D Rig(Vector2 at)
	{
		GameObject player = Make("Player", at, null, "Player");
		Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
		rb.constraints = RigidbodyConstraints2D.FreezeRotation;
		Box(player, 0.8f, 1).offset = new Vector2(0, -0.5f);
		BoxCollider2D top = Box(player, 0.8f, 1);
		top.offset = new Vector2(0, 0.5f);
		player.AddComponent<Animator>();
		CharacterController2D cc = player.AddComponent<CharacterController2D>();
		player.AddComponent<Movement2D>().controller = cc;
		player.AddComponent<PlayerHealth>().bloodSplatter = Host.Prefab("BloodSplatter", go => go.AddComponent<ParticleSystem>());
		player.AddComponent<PlayerSpawnPoint>();
		cc.animator = player.GetComponent<Animator>();

		Make("forward", at + new Vector2(0.9f, 0), player.transform);
		Make("up", at + new Vector2(0, 1.4f), player.transform);
		Make("down", at + new Vector2(0, -1.4f), player.transform);
		Make("dashShadow", at, player.transform).AddComponent<ParticleSystem>();
		cc.dust = Make("dust", at + new Vector2(0, -1), player.transform).AddComponent<ParticleSystem>();
		BoxCollider2D ceilingCheck = Box(Make("CeilingCheck", at + new Vector2(0, 0.9f), player.transform, "Untagged", PlayerHitboxes), 0.7f, 0.1f, true);
		BoxCollider2D groundCheck = Box(Make("GroundCheck", at + new Vector2(0, -0.9f), player.transform, "Untagged", PlayerHitboxes), 0.7f, 0.1f, true);
		BoxCollider2D dive = Box(Make("diveHitBox", at, player.transform, "Dive", PlayerHitboxes), 0.8f, 0.6f, true);
		BoxCollider2D dash = Box(Make("dashHitBox", at, player.transform, "Dash", PlayerHitboxes), 1.2f, 1.8f, true);
		cc.slash = Box<CapsuleCollider2D>(Make("slash", at + new Vector2(1, 0), player.transform, "Slash", PlayerHitboxes), 1, 1.6f, true);
		dive.enabled = dash.enabled = cc.slash.enabled = false;

		cc.bulletPrefab = Shuriken("Shuriken");
		cc.tripleBulletPrefab = Shuriken("TripleShuriken");
		Host.Set(cc, "jumpVelocity", 10f);
		Host.Set(cc, "m_AirControl", true);
		Host.Set(cc, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
		Host.Set(cc, "m_CrouchDisableCollider", top);
		Host.Set(cc, "m_diveHitBox", dive);
		Host.Set(cc, "m_dashHitBox", dash);
		Host.Set(cc, "groundCheck", groundCheck);
		Host.Set(cc, "ceilingCheck", ceilingCheck);
		return cc;
	}

	/// <summary>
	/// A walker standing on ground whose top is at.y - 0.5: its wall probes lie in the ground under
	/// it and its ground probe ahead, so it turns at an edge.
	/// </summary>
	public static goombaMove Walker(Vector2 at, float speed)
	{
		GameObject walker = Make("Walker", at);
		walker.AddComponent<SpriteRenderer>();
		walker.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
		Box(walker, 0.9f, 1);
		goombaMove move = walker.AddComponent<goombaMove>();
		move.speed = speed;
		move.enableFallOff = false;
		move.groundDistance = 0.5f;
		move.leftDistance = move.rightDistance = 0.1f;
		move.WhatIsTurn = 1 << GroundLayer;
		move.groundDetection = Make("groundDetection", at + new Vector2(0.6f, -0.6f), walker.transform).transform;
		move.wallDetectionLeft = Make("wallDetectionLeft", at + new Vector2(-0.3f, -0.7f), walker.transform).transform;
		move.wallDetectionRight = Make("wallDetectionRight", at + new Vector2(0.3f, -0.7f), walker.transform).transform;
		GameObject health = Make("Health", at, walker.transform);
		Box(health, 1, 1, true);
		health.AddComponent<EnemyHealth>();
		return move;
	}

	public static Spring Spring(Vector2 at, float speed)
	{
		GameObject go = Make("Spring", at, null, "Spring");
		Spring spring = go.AddComponent<Spring>();
		spring.springHitBox = Box(go, 1, 0.5f, true);
		spring.speed = speed;
		return spring;
	}

	/// <summary>
	/// A DestroyPlatformController with its platform as first child: a solid ground box and a
	/// slightly larger trigger that notices the player's touch.
	/// </summary>
	public static DestroyPlatformController CrumblingPlatform(Vector2 at, float despawnTime, float respawnTime)
	{
		DestroyPlatformController controller = Make("CrumblingPlatform", at).AddComponent<DestroyPlatformController>();
		controller.respawnTime = respawnTime;
		GameObject platform = Make("Platform", at, controller.transform, "Untagged", GroundLayer);
		Box(platform, 3, 0.5f);
		Box(platform, 3.1f, 0.6f, true);
		platform.AddComponent<DestroyPlatform>().despawnTime = despawnTime;
		return controller;
	}

	public static Goal Goal(Vector2 at)
	{
		GameObject go = Make("Goal", at);
		Box(go, 1, 2, true);
		return go.AddComponent<Goal>();
	}
}
