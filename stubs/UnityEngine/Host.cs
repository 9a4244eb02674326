// Stand-in for the Unity engine: the host's driver. It does what the engine's player loop would:
// it plays frames, passes the pointer on, and builds the levels that the host registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<object, Action> levels = new Dictionary<object, Action>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static GameObject pressed;
		static bool pressing, releasing;

		// A new, empty scene with the engine's state as at start.
		public static void Reset()
		{
			Scene.roots.Clear();
			Scene.behaviours.Clear();
			Scene.destroys.Clear();
			Scene.clock = 0;
			levels.Clear();
			loads.Clear();
			PlayerPrefs.values.Clear();
			GUI.labels.Clear();
			Camera.SetupCurrent(null);
			Input.down = Input.held = Input.up = pressing = releasing = false;
			pressed = null;
			SetScreen(1024, 768);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// What a level's scene file holds: the builder makes its objects when the level loads.
		public static void RegisterLevel(int index, Action build) { levels[index] = build; }
		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		internal static AsyncOperation Ask(object level, bool additive)
		{
			AsyncOperation op = new AsyncOperation { level = level, additive = additive };
			loads.Add(op);
			return op;
		}

		// The pointer goes down at a screen position on the object that it hits (null for none).
		public static void Press(float x, float y, GameObject hit)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			pressed = hit;
			pressing = true;
		}

		public static void Drag(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

		public static void Release(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			releasing = true;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Scene.clock += deltaTime;

			foreach (AsyncOperation op in loads.ToArray())
			{
				loads.Remove(op);
				if (!op.additive)
					foreach (GameObject root in Scene.roots.ToArray())
						if (!root.keptOnLoad)
							root.Remove();
				if (levels.TryGetValue(op.level, out Action build))
					build();
				op.isDone = true;
			}
			foreach (var due in Scene.destroys.Where(d => d.Value <= Scene.clock).ToArray())
			{
				Scene.destroys.Remove(due);
				if (due.Key is Component c)
					c.gameObject.components.Remove(c);
				due.Key.Remove();
			}
			Scene.behaviours.RemoveAll(b => b.destroyed);

			for (int i = 0; i < Scene.behaviours.Count; i++)
			{
				MonoBehaviour b = Scene.behaviours[i];
				if (!b.awoken && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			for (int i = 0; i < Scene.behaviours.Count; i++)
			{
				MonoBehaviour b = Scene.behaviours[i];
				if (b.awoken && !b.started && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}

			Input.down = pressing;
			Input.up = releasing;
			Input.held = pressing || (Input.held && !releasing);
			if (pressing)
				SendTouch("OnMouseDown");
			if (Input.held)
				SendTouch("OnMouseDrag");
			if (releasing)
			{
				SendTouch("OnMouseUp");
				pressed = null;
			}
			pressing = releasing = false;

			SendAll("Update");
			foreach (GameObject g in Scene.All().Where(g => g.activeInHierarchy).ToArray())
				foreach (Component c in g.components.ToArray())
					c.Tick(deltaTime);
			SendAll("LateUpdate");
			GUI.labels.Clear();
			Event.current = new Event { type = EventType.Repaint };
			SendAll("OnGUI");
			Event.current = null;
			Input.down = Input.up = false;
		}

		static bool Live(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		static void SendAll(string message)
		{
			for (int i = 0; i < Scene.behaviours.Count; i++)
			{
				MonoBehaviour b = Scene.behaviours[i];
				if (b.started && Live(b))
					Send(b, message);
			}
		}

		// Touch messages reach the pressed object only while it has an enabled collider.
		static void SendTouch(string message)
		{
			if (!pressed || !pressed.activeInHierarchy || !pressed.collider || !pressed.collider.enabled)
				return;
			foreach (MonoBehaviour b in pressed.components.OfType<MonoBehaviour>().ToArray())
				if (Live(b))
					Send(b, message);
		}

		// The most derived declaration of the message, private or public, is the one called.
		static void Send(MonoBehaviour b, string message)
		{
			string key = b.GetType().FullName + ":" + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			try
			{
				method?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
