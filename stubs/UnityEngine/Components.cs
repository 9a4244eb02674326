// Stand-in for the Unity engine: the components that the project's scripts use. They draw and
// sound nothing; they keep what the scripts set, and the timed ones move on with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	// Looks along +z from its position; the view is fieldOfView degrees high at the screen's aspect.
	public class Camera : Behaviour
	{
		public static Camera current { get; private set; }
		public float fieldOfView = 60f;
		public TransparencySortMode transparencySortMode;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static void SetupCurrent(Camera cam) { current = cam; }

		float HalfHeight(float depth) { return depth * (float)Math.Tan(fieldOfView * Math.PI / 360); }

		/// <summary>
		/// Uses only the camera's position, unlike Unity, which also applies its rotation;
		/// WorldToScreenPoint does the same.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			return transform.position + new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }

		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			float h = HalfHeight(d.z);
			return new Vector3((d.x / (2 * h * aspect) + 0.5f) * Screen.width, (d.y / (2 * h) + 0.5f) * Screen.height, d.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.ownMaterial = ownMaterial == null ? null : (Material)ownMaterial.MemberwiseCopy();
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		/// <summary>
		/// Computes nothing in this stub, unlike Unity, which derives the normals from the
		/// triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name, unlike Unity, which gives null when no shader of that
		/// name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		readonly int width;
		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>
		/// Empty in this stub; Unity uploads the set pixels to the GPU here.
		/// </summary>
		public void Apply() { }
	}

	public class Font : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) { return state == name; }
	}

	// Each state lasts one second at speed 1.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		string state = "";
		float normalizedTime;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void Play(string stateName) { Play(stateName, -1, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; this.normalizedTime = normalizedTime; }
		/// <summary>
		/// The hash is ignored: only the time restarts and the state stays as it was, unlike Unity,
		/// which switches to the state with that hash.
		/// </summary>
		public void Play(int stateNameHash) { normalizedTime = 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
		}

		internal override void Tick(float deltaTime)
		{
			if (enabled)
				normalizedTime += deltaTime * speed;
		}
	}

	public class Animation : Behaviour
	{
		public float length = 1f;
		float played;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; played = 0; }
		public void Stop() { isPlaying = false; }
		public void Rewind() { played = 0; }

		internal override void Tick(float deltaTime)
		{
			if (isPlaying && (played += deltaTime) >= length)
				isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public float pitch = 1f;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		float played;
		bool paused;
		public bool isPlaying { get; private set; }

		// A paused sound goes on from where it stopped; a source with no clip plays nothing.
		public void Play()
		{
			if (!paused)
				played = 0;
			paused = false;
			isPlaying = clip;
		}
		public void Pause() { paused = isPlaying; isPlaying = false; }
		public void Stop() { isPlaying = paused = false; }

		internal override void Tick(float deltaTime)
		{
			if (!isPlaying || (played += deltaTime * pitch) < clip.length)
				return;
			if (loop)
				played = 0;
			else
				isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public void WakeUp() { }
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }

		/// <summary>
		/// No gravity acts here, unlike Unity, where a non-kinematic body with gravity on, the
		/// default, also falls.
		/// </summary>
		internal override void Tick(float deltaTime)
		{
			if (!isKinematic)
				transform.position = transform.position + velocity * deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}
}
