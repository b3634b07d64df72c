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
	protected Scene()
	{
		Host.Reset();
		Host.Echo = false;
	}

	public void Dispose() => Host.Reset();

	/// <summary>
	/// Registers the scene (with GM and Audio first, as each level holds them) and loads it.
	/// </summary>
	protected static void Play(Action build)
	{
		Host.AddScene("Test", () =>
		{
			Level.GM(Vector2.zero);
			Level.Audio();
			build();
		});
		Host.Load("Test");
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
