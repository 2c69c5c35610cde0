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
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Unity's key codes: the back key the game reads.
	public enum KeyCode {
		Escape = 27
	}

	public enum ScreenOrientation {
		Portrait = 1,
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// A text or binary file from Resources.
	public class TextAsset : Object {
		byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes) {
			this.name = name;
			m_Bytes = bytes ?? new byte[0];
		}

		// UTF-8, without a byte order mark.
		public string text {
			get {
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}
	}

	// Inspector attributes: no effect outside the editor.
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	// src puts it on a class too, so any target is allowed.
	public sealed class SerializeField : Attribute { }

	// Which components the object must have (not enforced).
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}
}
