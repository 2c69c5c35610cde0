// The start: does Unity's part for the game's scripts. Builds each scene in code, loads PreLoader as the
// game does at launch, then runs frames and takes typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Program
	{
		const float Frame = 1f / 60f;

		public static void Main(string[] args)
		{
			Scenes.RegisterAll();
			Engine.LoadScene("PreLoader");
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try { if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break; }
				catch (Exception e) { Console.WriteLine("! " + e.Message); }
			}
			// The game quit itself (Application.Quit): the scripts hear of it as at the quit command.
			if (Engine.QuitRequested) Engine.Broadcast("OnApplicationQuit");
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// Runs one command; false ends the session.
		public static bool Run(string[] w)
		{
			switch (w[0])
			{
				case "frames": Engine.RunFrames(int.Parse(w[1]), Frame); break;
				case "seconds": Engine.RunSeconds(Num(w[1]), Frame); break;
				case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
				case "press": Press(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
				case "tap": Tap(new Vector2(Num(w[1]), Num(w[2]))); break;
				case "swipe": Swipe(w[1]); break;
				case "key": Input.SetKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(Frame); break;
				case "button": Input.SetButtonDown(w[1]); Engine.Frame(Frame); break;
				case "click": Input.SetMouseButtonUp(); Engine.Frame(Frame); break;
				case "drag": Drag(w[1], Num(w[2]), Num(w[3])); break;
				case "pause": Engine.Broadcast("OnApplicationPause", true); Engine.Broadcast("OnApplicationPause", false); break;
				case "show": Show(); break;
				case "prefs": foreach (var p in PlayerPrefs.All()) Console.WriteLine("  " + p.Key + " = " + p.Value); break;
				case "quit": Engine.Broadcast("OnApplicationQuit"); return false;
				default: Console.WriteLine("! unknown command " + w[0]); break;
			}
			return true;
		}

		static object Arg(string s)
		{
			if (s == null) return null;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
			return s;
		}

		// What a UI button wired to that method does.
		public static void Send(string obj, string method, string arg = null)
		{
			GameObject go = GameObject.Find(obj);
			if (go == null) { Console.WriteLine("! no active object " + obj); return; }
			go.SendMessage(method, Arg(arg));
		}

		// Clicks the Button of the n-th active object of that name.
		public static void Press(string name, int n = 1)
		{
			Button b = Engine.AllObjects().Where(g => g.name == name && g.activeInHierarchy && g.GetComponent<Button>() != null)
				.Select(g => g.GetComponent<Button>()).ElementAtOrDefault(n - 1);
			if (b == null) Console.WriteLine("! no active button " + name);
			else if (!b.interactable) Console.WriteLine("! button " + name + " is not interactable");
			else b.onClick.Invoke();
		}

		public static void Tap(Vector2 p)
		{
			Input.SetTouch(p, TouchPhase.Began); Engine.Frame(Frame);
			Input.SetTouch(p, TouchPhase.Ended); Engine.Frame(Frame);
		}

		public static void Swipe(string direction)
		{
			Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 d = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : Vector2.right;
			Input.SetTouch(start, TouchPhase.Began); Engine.Frame(Frame);
			Input.SetTouch(start + d * 200f, TouchPhase.Ended); Engine.Frame(Frame);
		}

		// The user drags a scroll view's content by (dx, dy) world units, over ten frames.
		public static void Drag(string obj, float dx, float dy)
		{
			GameObject go = GameObject.Find(obj);
			if (go == null) { Console.WriteLine("! no active object " + obj); return; }
			for (int i = 0; i < 10; i++)
			{
				go.transform.localPosition += new Vector3(dx, dy, 0f) / 10f;
				Engine.Frame(Frame);
			}
		}

		// The scene, then each active object with a text, a sprite or a button, with its value.
		public static void Show()
		{
			Console.WriteLine("scene " + Application.loadedLevelName);
			foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
			{
				Text t = go.GetComponent<Text>();
				Image i = go.GetComponent<Image>();
				Button b = go.GetComponent<Button>();
				if (t == null && i == null && b == null) continue;
				string s = "  " + go.name + ":";
				if (t != null) s += " \"" + t.text + "\"";
				if (i != null && i.overrideSprite != null) s += " sprite=" + i.overrideSprite.name;
				if (b != null) s += b.interactable ? " [button]" : " [button, disabled]";
				Console.WriteLine(s);
			}
		}
	}
}
