// Stand-in for the Unity engine (UnityEngine): canvas, animation, audio, particles, renderers, materials, sprites, textures and GUI, as plain data.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationEvent
	{
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	// Legacy animation: one state per clip; enabled states advance in scaled time each frame, and
	// a clip that does not loop stops (and rewinds) at its length. Sampling poses nothing.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> m_States = new List<AnimationState>();
		[NonSerialized] bool m_AutoPlayed;

		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = m_States.Find(x => x.name == newName);
			if (s == null) m_States.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Plays from where the state is; the other states stop and rewind.
		public bool Play(string animation)
		{
			AnimationState state = State(animation);
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_States)
				if (s != state) Rewind(s);
			state.enabled = true;
			return true;
		}

		public void Stop() { m_States.ForEach(Rewind); }

		public void Sample() { }

		static void Rewind(AnimationState s) { s.enabled = false; s.time = 0f; }

		// The default clip has a state even when it was not added by AddClip.
		AnimationState State(string name)
		{
			AnimationState s = m_States.Find(x => x.name == name);
			if (s == null && clip != null && clip.name == name)
				m_States.Add(s = new AnimationState { name = name, clip = clip });
			return s;
		}

		protected internal override void OnEngineFrame()
		{
			if (!m_AutoPlayed)
			{
				m_AutoPlayed = true;
				if (playAutomatically) Play();
			}
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				bool loops = mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
				if (!loops && (s.time >= s.length || s.time < 0f)) Rewind(s);
			}
		}
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		public float speed = 1f;

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) && v; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	// Plays silently: a clip plays in real time until its length unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		[NonSerialized] bool m_Playing, m_Paused, m_Awoken;
		[NonSerialized] float m_Time;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }

		public void Play()
		{
			m_Playing = clip != null;
			m_Paused = false;
			m_Time = 0f;
		}

		public void Stop() { m_Playing = m_Paused = false; m_Time = 0f; }

		public void Pause() { m_Paused = true; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }

		protected internal override void OnEngineFrame()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				if (playOnAwake && clip != null) Play();
			}
			if (!isPlaying) return;
			m_Time += Time.unscaledDeltaTime;
			if (!loop && m_Time >= clip.length) Stop();
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = true; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		internal Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		[NonSerialized] Material m_Instance;

		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_Instance == null)
					sharedMaterial = m_Instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return m_Instance;
			}
		}

		// World bounds: a unit box at the object scaled by its world scale.
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	// A blank image: pixels are never stored, so reading the screen and encoding give a blank picture.
	public class Texture2D : Texture
	{
		TextureFormat m_Format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_Format = textureFormat;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		// A PNG of the texture's size, all black (RGB) or all transparent (RGBA).
		public byte[] EncodeToPNG()
		{
			bool alpha = m_Format != TextureFormat.RGB24;
			int rowBytes = 1 + width * (alpha ? 4 : 3);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			var ihdr = new byte[13];
			PutInt(ihdr, 0, width);
			PutInt(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", ihdr);
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				var row = new byte[rowBytes];
				for (int y = 0; y < height; y++)
					z.Write(row);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			PutInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			crc = Crc(crc, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFF;
			var tail = new byte[4];
			PutInt(tail, 0, (int)crc);
			s.Write(head);
			s.Write(data);
			s.Write(tail);
		}

		static uint Crc(uint crc, byte[] b, int start, int count)
		{
			for (int i = start; i < start + count; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public enum EventType { Repaint }

	// The host calls OnGUI once a frame, so every call is the frame's repaint.
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}
}
