// Stand-in for Unity's media components, which here hold values only: Animation (clips are names with lengths
// that the host gives; a played clip counts as playing until its length over its speed has passed in scaled time),
// AudioClip and AudioSource (nothing sounds), Material, Texture, Renderer, Mesh, the particle components, and the
// phone's Handheld, SystemInfo and RenderSettings. Nothing is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	[System.Serializable]
	public sealed class AnimationState
	{
		public float speed = 1;
		internal float length;
	}

	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		internal string current;
		internal float startTime;

		public void SetClip(string name, float length)
		{
			clips[name] = new AnimationState { length = length };
		}

		public AnimationState this[string name]
		{
			get
			{
				if (!clips.ContainsKey(name))
					SetClip(name, 0);
				return clips[name];
			}
		}

		public bool Play(string name)
		{
			current = name;
			startTime = Time.time;
			return clips.ContainsKey(name);
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		public void Stop()
		{
			current = null;
		}

		public void Stop(string name)
		{
			if (current == name)
				current = null;
		}

		public bool IsPlaying(string name)
		{
			if (current != name || !clips.ContainsKey(name))
				return false;
			AnimationState s = clips[name];
			return s.speed != 0 && (Time.time - startTime) * s.speed < s.length;
		}

		public bool isPlaying { get { return current != null && IsPlaying(current); } }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}

	public class Renderer : Component
	{
		public Material material;
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public Vector3[] normals;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct Particle
	{
		public Vector3 position;
		public float energy;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy;
		public Particle[] particles = new Particle[0];
	}

	public class ParticleSystem : Component
	{
		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 1024; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The game names this namespace in a using directive only.
	internal static class Unused
	{
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// The game names this namespace in a using directive only.
	internal static class Unused
	{
	}
}
