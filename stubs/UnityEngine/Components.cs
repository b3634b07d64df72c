// Stand-in for the Unity engine (not the engine itself): the sprite, animation, audio and particle
// components that the scripts in src/ use. Nothing is drawn or heard: sounds are printed.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public sealed class SpriteMask : Renderer { }

	public sealed class Animator : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
	}

	public class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip's name; a null clip logs a warning and plays nothing.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null)
				Debug.LogWarning("PlayOneShot was called with a null AudioClip");
			else
				Host.Print("sound: " + clip.name);
		}
	}

	public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

	/// <summary>
	/// Plays on Awake and stops after its duration (5 s); with stopAction Destroy it then destroys its
	/// GameObject.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		internal bool playing, alignToDirection;
		internal ParticleSystemStopAction stopAction;
		double stopAt;

		public MainModule main => new MainModule { system = this };
		public ShapeModule shape => new ShapeModule { system = this };

		public void Play()
		{
			if (!playing)
				stopAt = Engine.time + 5;
			playing = true;
		}

		public void Stop() => playing = false;

		void Awake() => Play();

		void Update()
		{
			if (playing && Engine.time + 1e-6 >= stopAt)
			{
				playing = false;
				if (stopAction == ParticleSystemStopAction.Destroy)
					Destroy(gameObject);
			}
		}

		public struct MainModule
		{
			internal ParticleSystem system;

			public ParticleSystemStopAction stopAction { get => system.stopAction; set => system.stopAction = value; }
		}

		public struct ShapeModule
		{
			internal ParticleSystem system;

			public bool alignToDirection { get => system.alignToDirection; set => system.alignToDirection = value; }
		}
	}
}

namespace UnityEngine.Tilemaps
{
	public sealed class TilemapRenderer : Renderer { }

	/// <summary>
	/// A box like the other colliders; its scene gives it the size of its tiles.
	/// </summary>
	public sealed class TilemapCollider2D : Collider2D { }
}
