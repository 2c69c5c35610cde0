// Helpers the scene builders use to make objects as the Unity editor would have saved them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Kit
	{
		// An object under parent (local position zero), with the given components.
		public static GameObject Obj(string name, Transform parent = null, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
				if (parent.gameObject.GetComponent<Canvas>() != null || parent is RectTransform) go.AddComponent(typeof(RectTransform));
			}
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		public static GameObject Obj(string name, Vector3 position, Transform parent = null, params Type[] components)
		{
			GameObject go = Obj(name, parent, components);
			go.transform.localPosition = position;
			return go;
		}

		public static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

		public static Text Text(string name, Transform parent, string text = "")
		{
			Text t = Obj(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(string name, Transform parent, Sprite sprite = null)
		{
			Image i = Obj(name, parent).AddComponent<Image>();
			i.sprite = sprite;
			return i;
		}

		// A button wired in the inspector to a method of a script: its click sends the message.
		public static Button Button(string name, Transform parent, GameObject target = null, string method = null)
		{
			GameObject go = Obj(name, parent, typeof(Image));
			Button b = go.AddComponent<Button>();
			if (target != null) b.onClick.AddListener(() => target.SendMessage(method));
			return b;
		}

		public static Canvas Canvas(string name, Transform parent = null)
		{
			GameObject go = Obj(name, parent, typeof(RectTransform));
			go.AddComponent<GraphicRaycaster>();
			return go.AddComponent<Canvas>();
		}

		// Blank placeholders for art and sound, named as the code expects.
		public static Sprite Sprite(string name)
		{
			Sprite s = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100f);
			s.name = name;
			return s;
		}

		public static Sprite[] Sprites(params string[] names) { return Array.ConvertAll(names, Sprite); }

		public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

		public static AnimationClip AnimClip(string name, float length, WrapMode wrap = WrapMode.Once)
		{
			return new AnimationClip { name = name, length = length, wrapMode = wrap };
		}

		// A legacy Animation with the given clips; the first is its default clip.
		public static Animation Animation(GameObject go, params AnimationClip[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			a.playAutomatically = false;
			foreach (AnimationClip c in clips) a.AddClip(c, c.name);
			if (clips.Length > 0) a.clip = clips[0];
			return a;
		}

		public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			b.size = size;
			b.isTrigger = trigger;
			return b;
		}
	}
}
