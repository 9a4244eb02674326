// Stand-in for the Unity engine: the application, screen, time, input, saved settings, resources,
// immediate-mode GUI and the attributes that the project's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		internal object level;
		internal bool additive;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// Fixed to LinuxPlayer, unlike Unity, which reports the running platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static AsyncOperation LoadLevelAsync(string name) { return Host.Ask(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Host.Ask(index, true); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool down, held, up;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 is tracked, so other buttons read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>
		/// Ignores the index and uses the mouse position, unlike Unity, which returns that touch.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = new Vector2(mousePosition.x, mousePosition.y) }; }
		/// <summary>
		/// Leaves held set, whereas Unity resets every button.
		/// </summary>
		public static void ResetInputAxes() { down = up = false; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	// Prefabs are the engine's assets: each one here is a blank object named by its path.
	public static class Resources
	{
		/// <summary>
		/// Never null, unlike Unity, which gives null where no asset exists.
		/// </summary>
		public static Object Load(string path) { return new GameObject(path, false); }
		public static void UnloadUnusedAssets() { }
	}

	public enum EventType { Repaint }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
		public TextAnchor alignment;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public bool richText;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public struct Drawn
		{
			public Rect rect;
			public string text;
			public Color color;
		}

		// What the labels drew in the last frame, for the host to read.
		public static readonly List<Drawn> labels = new List<Drawn>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			labels.Add(new Drawn { rect = position, text = text, color = style.normal.textColor });
		}

		// GUI rows count from the top of the screen.
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Input.up && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
}
