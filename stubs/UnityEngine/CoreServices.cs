// Stand-in for the Unity engine (UnityEngine): time, input, logging, application, WWW, colliders,
// trigger contacts, raycasts and the camera. No physics simulation: only box overlaps and ray hits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0; timeScale = 1f; maximumDeltaTime = 1f / 3f;
		}
	}

	public static class Input
	{
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static bool s_MouseUp;

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName); }
		/// <summary>
		/// Only button 0 can report true here, while Unity reports every mouse button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		// Set by the host or a test for the next frame; cleared when that frame ends.
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			s_Touches.Clear();
			s_Touches.Add(new Touch { position = position, phase = phase });
		}
		public static void SetKeyUp(KeyCode key) { s_KeysUp.Add(key); }
		public static void SetButtonDown(string buttonName) { s_Buttons.Add(buttonName); }
		public static void SetMouseButtonUp() { s_MouseUp = true; }

		internal static void EndFrame() { s_Touches.Clear(); s_KeysUp.Clear(); s_Buttons.Clear(); s_MouseUp = false; }
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Engine.Logs.Add(line);
			if (Engine.EchoLogs) Console.WriteLine(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		static string s_Persistent;

		/// <summary>
		/// Always Android and never the editor, wherever this runs, while Unity reports the
		/// platform the player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		// The engine's splash shows over the first two seconds of each launch.
		public static bool isShowingSplashScreen { get { return Time.realtimeSinceStartup < 2f; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// A folder in the working folder unless GAME_DATA_DIR names another.
		public static string persistentDataPath
		{
			get
			{
				if (s_Persistent == null)
					persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
				return s_Persistent;
			}
			// Unity's persistentDataPath has no setter; this one also creates the folder.
			set { s_Persistent = Path.GetFullPath(value); Directory.CreateDirectory(s_Persistent); }
		}

		public static string loadedLevelName { get { return Engine.CurrentScene; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadAsync(name); }

		/// <summary>
		/// Only logs the address and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	// Reads local files: "jar:file://<dataPath>!/<entry>" reads <dataPath>/<entry>, as the APK's assets.
	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			string path = url;
			if (path.StartsWith("jar:")) path = path.Substring(4);
			if (path.StartsWith("file://")) path = path.Substring(7);
			path = path.Replace("!/", "/");
			// A file that cannot be read gives an empty array with no error, while Unity's WWW
			// reports the failure through its error text.
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception) { bytes = new byte[0]; }
		}

		public byte[] bytes { get; private set; }
		/// <summary>
		/// The read finishes in the constructor, while in Unity the request runs over later frames.
		/// </summary>
		public bool isDone { get { return true; } }
		public void Dispose() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }

		// World-space box around the collider (rotation ignored: the game's boxes stay axis-aligned).
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(LocalCenter), size);
			}
		}

		internal bool Live { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToList();
		}

		internal static void Reset() { s_Contacts.Clear(); }

		// Overlapping pairs where one is a trigger get OnTriggerEnter/Stay/Exit on both objects.
		internal static void RunTriggers()
		{
			List<Collider> all = Colliders();
			Bounds[] bounds = all.Select(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// No Rigidbody is needed for a pair to count here, unlike Unity, where one of
					// the two objects must have one.
					if ((a.isTrigger || b.isTrigger) && bounds[i].Intersects(bounds[j]) && a.gameObject != b.gameObject)
						now.Add(a.m_Id < b.m_Id ? (a, b) : (b, a));
				}
			foreach ((Collider a, Collider b) p in now)
				Notify(p.a, p.b, s_Contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) p in s_Contacts.ToList())
				if (!now.Contains(p) && p.a && p.b && p.a.gameObject.activeInHierarchy && p.b.gameObject.activeInHierarchy)
					Notify(p.a, p.b, "OnTriggerExit");
			s_Contacts = now;
		}

		static void Notify(Collider a, Collider b, string message)
		{
			if (a && b) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (a && b) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		// As in Unity, a collider the ray starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			bool hit = false;
			foreach (Collider c in Colliders())
			{
				if (c.bounds.IntersectRay(ray, out float d) && d >= 0f && d <= maxDistance && (!hit || d < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { collider = c, distance = d };
				}
			}
			return hit;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit h, maxDistance);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// An orthographic camera's ray: straight ahead from the point on the view plane under the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			// Every camera is treated as orthographic here, while Unity casts perspective rays
			// unless the camera is set to orthographic.
			float h = orthographicSize, w = h * aspect;
			float x = (position.x / Screen.width * 2f - 1f) * w, y = (position.y / Screen.height * 2f - 1f) * h;
			Vector3 origin = transform.position + transform.right * x + transform.up * y;
			return new Ray(origin, transform.forward);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace but load scenes through Application.
	public static class SceneManager
	{
	}
}
