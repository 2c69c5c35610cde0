// Stand-in for the Unity engine (UnityEngine): the player loop, scenes, messages, coroutines, Invoke,
// Instantiate and Destroy. The host and the tests drive it through the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("host")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal float m_ResumeTime;
		internal int m_ResumeFrame;
		internal bool m_EndOfFrame;
		internal object m_Waiting;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal float m_Elapsed;
		/// <summary>
		/// Kept but never read; Unity uses it to order pending asynchronous operations.
		/// </summary>
		public int priority { get; set; }
		/// <summary>
		/// Always true and read-only here; in Unity a script can set it to false to hold a finished
		/// load at 0.9 progress until it is set back to true.
		/// </summary>
		public bool allowSceneActivation { get; } = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Engine
	{
		sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Time; public float Rate; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> s_Deferred = new List<Component>();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		static string s_PendingScene;
		static int s_Building;

		/// <summary>Every line logged through Debug.</summary>
		public static readonly List<string> Logs = new List<string>();
		public static bool EchoLogs = true;
		/// <summary>How long (unscaled seconds) an asynchronous scene load takes before activation.</summary>
		public static float SceneLoadSeconds = 3f;
		public static bool QuitRequested { get; internal set; }
		public static string CurrentScene { get; private set; } = "";
		internal static int SceneIndex(string name) { return s_SceneOrder.IndexOf(name); }

		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

		/// <summary>All live objects, for the host's listing.</summary>
		public static List<GameObject> AllObjects() { return LiveObjects().ToList(); }

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform c in root.transform.m_Children.ToList()) list.AddRange(Hierarchy(c.gameObject));
			return list;
		}

		/// <summary>Builds objects whose scripts are not woken until the build is over, as a scene or prefab asset is loaded whole.</summary>
		public static void Build(Action build)
		{
			s_Building++;
			try { build(); }
			finally { s_Building--; }
			if (s_Building == 0) WakeDeferred();
		}

		/// <summary>A prefab: an object that is not in the scene; only its clones run.</summary>
		public static GameObject CreatePrefab(string name, params Type[] components)
		{
			GameObject go = null;
			s_Building++;
			try { go = new GameObject(name); go.m_IsAsset = true; foreach (Type t in components) go.AddComponent(t); }
			finally { s_Building--; }
			return go;
		}

		static void WakeDeferred()
		{
			List<Component> list = s_Deferred.ToList();
			s_Deferred.Clear();
			foreach (Component c in list)
				if (!c.m_Destroyed && c.gameObject.activeInHierarchy) Wake(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (s_Building > 0) { s_Deferred.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallIfExists(mb, "Awake");
			}
			if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				CallIfExists(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (s_Building > 0) { s_Deferred.AddRange(go.m_Components); return; }
			foreach (Component c in go.m_Components.ToList()) if (go.activeInHierarchy) Wake(c);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
			{
				StopCoroutines(mb, c => true);
				if (mb.m_OnEnabled) { mb.m_OnEnabled = false; CallIfExists(mb, "OnDisable"); }
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.enabled) Wake(mb);
			else if (mb.m_OnEnabled) { mb.m_OnEnabled = false; CallIfExists(mb, "OnDisable"); }
		}

		// ---------------------------------------------------------------- methods by name

		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (s_Methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			return s_Methods[(type, name, args)] = found;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)))
				return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		/// <summary>Calls a method by name with one optional argument, as SendMessage and StartCoroutine(string) do.</summary>
		internal static object CallMethod(MonoBehaviour mb, string name, object value, out bool found)
		{
			MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0)
				: FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1);
			found = m != null;
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static void CallIfExists(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, null);
				// Any message whose method returns an IEnumerator, Awake and Update included, runs
				// as a coroutine here; Unity does that for Start and some event messages but
				// reports a script error for Awake, Update and the like.
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static void CallWithArg(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.m_Destroyed) continue;
				object r = CallMethod(mb, name, value, out bool found);
				any |= found;
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		/// <summary>Sends a message to every script of every active object, as the engine does for OnApplicationPause/Quit.</summary>
		public static void Broadcast(string name, object arg = null)
		{
			foreach (GameObject go in LiveObjects())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
						if (arg == null) CallIfExists(mb, name); else CallWithArg(mb, name, arg);
		}

		// ---------------------------------------------------------------- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.m_Done) return;
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.m_Done) return;
			if (!more)
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				foreach (Coroutine parent in s_Coroutines.Where(p => p.m_Waiting == c).ToList())
				{
					parent.m_Waiting = null;
					Step(parent);
				}
				return;
			}
			object y = c.m_Routine.Current;
			c.m_Waiting = null; c.m_EndOfFrame = false; c.m_ResumeTime = 0f;
			c.m_ResumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds w) c.m_ResumeTime = Time.time + w.m_Seconds;
			else if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; c.m_ResumeFrame = Time.frameCount; }
			else if (y is Coroutine child && !child.m_Done) c.m_Waiting = child;
			else if (y is IEnumerator nested) c.m_Waiting = StartCoroutine(c.m_Owner, nested, null);
			else if (y is AsyncOperation a && !a.isDone) c.m_Waiting = a;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToList())
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
			}
		}

		static bool Alive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.gameObject.activeInHierarchy; }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToList())
			{
				if (c.m_Done) continue;
				if (!Alive(c.m_Owner)) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
				if (c.m_EndOfFrame != endOfFrame || Time.frameCount < c.m_ResumeFrame) continue;
				if (c.m_Waiting is Coroutine) continue;
				if (c.m_Waiting is AsyncOperation a && !a.isDone) continue;
				if (c.m_ResumeTime > Time.time) continue;
				Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Time = Time.time + time, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll(i => i.Owner == (object)mb && (method == null || i.Method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.ToList())
			{
				if (i.Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (i.Time > Time.time || !s_Invokes.Contains(i)) continue;
				if (i.Rate < 0f) s_Invokes.Remove(i);
				else i.Time += Math.Max(i.Rate, 0.0001f);
				CallIfExists(i.Owner, i.Method);
			}
		}

		// ---------------------------------------------------------------- destroy

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Hierarchy(go)) if (g.activeInHierarchy) Deactivate(g);
				foreach (GameObject g in Hierarchy(go))
					foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList())
						if (mb.m_Awoken) CallIfExists(mb, "OnDestroy");
				Transform p = go.transform.parent;
				if (p != null) p.m_Children.Remove(go.transform);
				foreach (GameObject g in Hierarchy(go))
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				s_Invokes.RemoveAll(i => i.Owner.m_Destroyed);
			}
			else if (obj is Component c)
			{
				// A Transform is left in place without any message; Unity logs an error when a
				// Transform component is destroyed and points to destroying its GameObject
				// instead.
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					CancelInvoke(mb, null);
					if (mb.m_OnEnabled) { mb.m_OnEnabled = false; CallIfExists(mb, "OnDisable"); }
					if (mb.m_Awoken) CallIfExists(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.gameObject?.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ---------------------------------------------------------------- scenes

		/// <summary>Unloads the current scene (all but the objects kept by DontDestroyOnLoad) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.m_KeepOnLoad))
				DestroyNow(go);
			CurrentScene = name;
			Build(build);
			Broadcast("OnLevelWasLoaded", SceneIndex(name));
		}

		internal static void RequestLoad(string name) { s_PendingScene = name; }

		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = name };
			s_Loads.Add(op);
			return op;
		}

		static void AdvanceLoads()
		{
			foreach (AsyncOperation op in s_Loads.ToList())
			{
				op.m_Elapsed += Time.unscaledDeltaTime;
				// Progress starts slowly and reaches 0.9 when loaded (1e-4: rounding of the summed frame times).
				float f = Math.Min(1f, op.m_Elapsed / Math.Max(SceneLoadSeconds, 0.0001f) + 1e-4f);
				op.progress = 0.9f * f * f;
				if (f >= 1f && op.allowSceneActivation)
				{
					s_Loads.Remove(op);
					LoadScene(op.m_Scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		// ---------------------------------------------------------------- the frame

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			WakeDeferred();
			// Start before the first Update of each enabled script.
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_Started && mb.m_Awoken && mb.enabled && Alive(mb))
					{
						mb.m_Started = true; again = true;
						CallIfExists(mb, "Start");
					}
			}
			// No FixedUpdate is sent in this frame loop; Unity calls it on scripts at fixed time
			// steps, before Update.
			Physics.RunTriggers();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && mb.enabled && Alive(mb)) CallIfExists(mb, "Update");
			RunCoroutines(false);
			RunInvokes();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && mb.enabled && Alive(mb)) CallIfExists(mb, "LateUpdate");
			foreach (GameObject go in LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToList())
						if (!(c is MonoBehaviour) && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled)) c.OnEngineFrame();
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, once for each
			// GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && mb.enabled && Alive(mb)) CallIfExists(mb, "OnGUI");
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in s_DestroyQueue.ToList())
				if (d.Value <= Time.time) { s_DestroyQueue.Remove(d); DestroyNow(d.Key); }
			AdvanceLoads();
			if (s_PendingScene != null) { string s = s_PendingScene; s_PendingScene = null; LoadScene(s); }
			Input.EndFrame();
		}

		public static void RunFrames(int n, float dt = 1f / 60f) { for (int i = 0; i < n; i++) Frame(dt); }

		public static void RunSeconds(float seconds, float dt = 1f / 60f) { RunFrames((int)Math.Ceiling(seconds / dt), dt); }

		static List<MonoBehaviour> Behaviours()
		{
			return LiveObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(m => !m.m_Destroyed).ToList();
		}

		/// <summary>Destroys everything and clears the clock, the queues and the log (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToList()) if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_DestroyQueue.Clear(); s_Deferred.Clear(); s_Loads.Clear();
			s_PendingScene = null; CurrentScene = ""; QuitRequested = false;
			Logs.Clear();
			Time.Reset();
			Input.EndFrame();
			Physics.Reset();
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a Component comes back as itself, not a
			// copy; Unity's Instantiate clones any Object, such as a ScriptableObject.
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = null;
			s_Building++;
			try
			{
				clone = CloneObjects(source, map);
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map.ToList())
					if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
				if (parent != null) clone.transform.SetParent(parent, false);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			finally { s_Building--; }
			foreach (Component c in map.Values.OfType<Component>()) if (!(c is Transform)) c.OnEngineAwake();
			if (s_Building == 0) WakeDeferred();
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf; go.tag = src.tag; go.layer = src.layer;
			if (src.transform is RectTransform) go.AddComponent(typeof(RectTransform));
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (st is RectTransform sr) CopyAll(sr, (RectTransform)t, typeof(RectTransform), null);
			map[src] = go; map[st] = t;
			foreach (Component c in src.m_Components)
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = go;
					go.m_Components.Add(n);
					s_Deferred.Add(n);
					map[c] = n;
				}
			foreach (Transform child in st.m_Children.ToList())
			{
				GameObject cc = CloneObjects(child.gameObject, map);
				cc.transform.m_Parent = t;
				t.m_Children.Add(cc.transform);
			}
			return go;
		}

		static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
			bool engine = IsEngineType(src.GetType());
			CopyAll(src, dst, stop, map, !engine);
		}

		// Copies the serialized fields of src into dst, down to (not including) the type stop.
		static void CopyAll(object src, object dst, Type stop, Dictionary<Object, Object> map, bool scriptRules = false)
		{
			for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (scriptRules && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (scriptRules && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Every struct type counts as serializable here, so a public or [SerializeField]
			// struct field is always copied into the clone; Unity serializes a custom struct only
			// when it is marked [Serializable] and otherwise leaves it at its default in a clone.
			if (t.IsValueType) return true;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in the clone; Unity's serializer does not keep null for a
			// field of a custom serializable class, so in Unity the clone gets a new default
			// instance there.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map != null && map.TryGetValue(o, out Object m) ? m : o;
			if (depth > 8) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(v is IDictionary))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, f.IsNotSerialized ? f.GetValue(v) : CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}
	}
}
