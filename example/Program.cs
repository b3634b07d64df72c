using System;
using System.Collections.Generic;
using UnityEngine;

// The start: builds a level with the player, plays a fixed input and prints what happens.
GameObject player = null, walker = null, platform = null;

Host.AddScene("Level1", () =>
{
	Level.GM(new Vector2(0, 1));
	Level.Audio();
	Level.Camera();
	player = Level.Rig(new Vector2(-3, 1)).gameObject;
	Level.Ground("Ground", new Vector2(2.5f, -1), 25, 2);
	walker = Level.Walker(new Vector2(6, 0.5f), 1).gameObject;
	Level.Spring(new Vector2(10, 0.25f), 18);
	platform = Level.CrumblingPlatform(new Vector2(14, 3), 0.5f, 1.5f).transform.GetChild(0).gameObject;
	Level.Ground("Ledge", new Vector2(17.5f, 3), 4, 0.5f);
	Level.Goal(new Vector2(19, 4.25f));
});
Host.AddScene("MainMenu", () => { });
Host.Load("Level1");

// Seconds into the run, and what the player does then.
List<(float at, Action act)> script = new List<(float, Action)>
{
	(0.2f, () => Host.Axis("Horizontal", 1)),
	(0.3f, () => Host.Press("Fire1")),
	(0.32f, () => Host.Release("Fire1")),
	(0.7f, () => Host.Press("Jump")),
	(1f, () => Host.Release("Jump")),
	(2.3f, () => Host.Axis("Horizontal", 0)),
	(4.2f, () => Host.Axis("Horizontal", 1)),
};

bool walkerAlive = true, platformThere = true, launched = false;
for (int frame = 1; frame <= 600 && !Host.Lines.Contains("scene loaded: MainMenu"); frame++)
{
	float t = frame * Time.deltaTime;
	foreach ((float at, Action act) in script)
		if (Math.Abs(at - t) < 0.001f)
			act();
	Host.Step();
	if (player && frame % 25 == 0)
		Console.WriteLine($"[{t,6:F2}] player at {(Vector2)player.transform.position}");
	if (walker && walkerAlive != walker.activeSelf)
		Console.WriteLine($"[{t,6:F2}] walker {((walkerAlive = walker.activeSelf) ? "back" : "killed")}");
	if (player && !launched && (launched = player.GetComponent<Rigidbody2D>().velocity.y > 12))
		Console.WriteLine($"[{t,6:F2}] player launched up by the spring at {player.GetComponent<Rigidbody2D>().velocity}");
	if (platform && platformThere != platform.activeSelf)
		Console.WriteLine($"[{t,6:F2}] crumbling platform {((platformThere = platform.activeSelf) ? "back" : "gone")}");
}
