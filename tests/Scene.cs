using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene on a fresh engine, then drives it by input and frames alone.
/// </summary>
public abstract class Scene : IDisposable
{
	protected Scene() => Host.Echo = false;

	public void Dispose() => Host.Reset();

	protected GameManager gm;
	protected CharacterController2D player;
	protected Rigidbody2D body;

	/// <summary>
	/// Registers the scene (with GM and Audio first, as each level holds them) and loads it.
	/// </summary>
	protected void Play(Action build, Vector2 spawn = default)
	{
		Host.Reset();
		Host.AddScene("Test", () =>
		{
			gm = Level.GM(spawn);
			Level.Audio();
			build();
		});
		Host.Load("Test");
	}

	/// <summary>
	/// A scene with the player standing at (x, y) on ground whose top is at y = 0, and a camera.
	/// </summary>
	protected void Rig(Action build = null, float x = 0, float y = 1)
	{
		Play(() =>
		{
			Level.Camera(1);
			player = Level.Rig(new Vector2(x, y));
			Level.Ground("Ground", new Vector2(0, -1), 60, 2);
			build?.Invoke();
		}, new Vector2(x, y));
		body = player.GetComponent<Rigidbody2D>();
		Host.Step();
	}

	protected static void Tap(string button)
	{
		Host.Press(button);
		Host.Step();
		Host.Release(button);
		Host.Step();
	}

	/// <summary>
	/// An enemy: EnemyHealth on a trigger box, a child of the object it deactivates.
	/// </summary>
	protected static GameObject Enemy(Vector2 at)
	{
		GameObject enemy = Level.Make("Enemy", at);
		GameObject health = Level.Make("Health", at, enemy.transform);
		Level.Box(health, 1, 1, true);
		health.AddComponent<EnemyHealth>();
		return enemy;
	}

	protected int Health => player.GetComponent<PlayerHealth>().health;

	/// <summary>
	/// A projectile: a trigger box on a body without gravity.
	/// </summary>
	protected static Projectile Arrow(GameObject go, float speed, int damage)
	{
		go.tag = "Projectile";
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		Level.Box(go, 0.3f, 0.3f, true);
		Projectile arrow = go.AddComponent<Projectile>();
		arrow.speed = speed;
		arrow.damage = damage;
		return arrow;
	}

	protected static GameObject ArrowPrefab() => Host.Prefab("Arrow", go => Arrow(go, 5, 10));

	protected static FieldOfView Eye(GameObject go, FieldOfView.viewDirection view)
	{
		FieldOfView eye = go.AddComponent<FieldOfView>();
		eye.view = view;
		eye.viewDistance = 6;
		return eye;
	}

	/// <summary>
	/// How many live clones of that name the scene holds.
	/// </summary>
	protected static int Clones(string name)
	{
		System.Collections.Generic.List<GameObject> found = new System.Collections.Generic.List<GameObject>();
		for (GameObject go; (go = GameObject.Find(name + "(Clone)")) != null; go.name = "")
			found.Add(go);
		found.ForEach(go => go.name = name + "(Clone)");
		return found.Count;
	}

	protected static int Count(string line) => Host.Lines.Count(l => l == line);

	protected static GameObject Tiles(string name)
	{
		GameObject go = Level.Make(name, Vector2.zero);
		go.AddComponent<TilemapCollider2D>();
		go.AddComponent<TilemapRenderer>();
		return go;
	}

	protected static bool Solid(GameObject tiles) => tiles.GetComponent<TilemapCollider2D>().enabled;
}
