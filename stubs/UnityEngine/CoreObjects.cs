// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		[NonSerialized] internal int m_Id = ++s_NextId;
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return m_Id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override int GetHashCode() { return m_Id; }

		// Unity's null rules: a destroyed object equals null.
		public override bool Equals(object other)
		{
			if (other == null) return m_Destroyed;
			return ReferenceEquals(this, other);
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation, null); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal bool m_KeepOnLoad;
		[NonSerialized] internal bool m_IsAsset;
		[NonSerialized] internal Transform m_Transform;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components.Contains(typeof(RectTransform));
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf || m_IsAsset) return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			List<GameObject> all = Engine.Hierarchy(this);
			bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
			m_ActiveSelf = value;
			for (int i = 0; i < all.Count; i++)
			{
				bool now = all[i].activeInHierarchy;
				if (now && !before[i]) Engine.Activate(all[i]);
				else if (!now && before[i]) Engine.Deactivate(all[i]);
			}
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
			{
				// A UI object's transform becomes a RectTransform, keeping its place in the hierarchy.
				RectTransform rt = new RectTransform();
				rt.m_GameObject = this;
				m_Transform.CopyTo(rt);
				m_Components[0] = rt;
				m_Transform = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			c.OnEngineAwake();
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Hierarchy(this))
				if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			// A name that contains '/' is compared whole against each object's name here, while
			// Unity's GameObject.Find reads it as a path through the hierarchy.
			return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		/// <summary>
		/// Read-only here, while Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return m_GameObject.tag; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		// Hooks for the engine's own components.
		protected internal virtual void OnEngineAwake() { }
		protected internal virtual void OnEngineFrame() { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour && m_GameObject != null && m_GameObject.activeInHierarchy)
					Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Started, m_OnEnabled;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object r = Engine.CallMethod(this, methodName, value, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, r as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_MethodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.m_Routine == routine); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyTo(Transform t)
		{
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			t.m_Parent = m_Parent;
			t.m_Children = m_Children;
			foreach (Transform c in m_Children) c.m_Parent = t;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool before = gameObject.activeInHierarchy;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy;
			if (now != before)
				foreach (GameObject g in Engine.Hierarchy(gameObject))
				{
					if (now) Engine.Activate(g); else Engine.Deactivate(g);
				}
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }

		// Finds a child by name, or by a path of names separated by '/'.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set
			{
				value = Quaternion.NormalizeOrIdentity(value);
				localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
