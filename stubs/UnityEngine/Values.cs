// Stand-in for the Unity engine (UnityEngine): small value types, enums and inspector attributes (Touch, TouchPhase, KeyCode, ScreenOrientation, SleepTimeout, TextAsset, HideInInspector, Header, Space, SerializeField, RequireComponent).
using System;
using System.Text;

namespace UnityEngine {

	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	// One finger on the screen; the engine fills it in for the frame.
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Unity's key codes (only the ones a player of this game can press).
	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public enum ScreenOrientation {
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		Landscape = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// A text or binary file from Resources.
	public class TextAsset : Object {
		byte[] m_Bytes;

		public TextAsset() : this("") { }

		public TextAsset(string text) {
			m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(string name, byte[] bytes) {
			this.name = name;
			m_Bytes = bytes ?? new byte[0];
		}

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

		// UTF-8, without a byte order mark.
		public string text {
			get {
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public override string ToString() { return text; }
	}

	// Inspector attributes: no effect outside the editor.
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : Attribute {
		public readonly float height;
		public SpaceAttribute() { height = 8f; }
		public SpaceAttribute(float height) { this.height = height; }
	}

	// src puts it on a class too, so any target is allowed.
	public sealed class SerializeField : Attribute { }

	// Which components the object must have; AddComponent can read m_Type0..m_Type2.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}
}
