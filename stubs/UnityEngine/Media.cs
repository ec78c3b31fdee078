// Stand-in for the Unity engine: cameras, and look, sound and motion that hold state only (nothing
// is drawn or heard).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Perspective with Unity's default field of view, 60 degrees, or orthographic.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic;

		public static Camera main { get { return Host.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = 2 * p.x / Screen.width - 1, ny = 2 * p.y / Screen.height - 1;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), transform.forward);
			float h = (float)Math.Tan(30 * Mathf.Deg2Rad);
			// Unity starts a perspective ray on the camera's near clip plane, but this stub starts
			// it at the camera's own position.
			return new Ray(transform.position, transform.rotation * new Vector3(nx * h * aspect, ny * h, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float sx, sy;
			if (orthographic) { sx = l.x / (orthographicSize * aspect); sy = l.y / orthographicSize; }
			else { float h = (float)Math.Tan(30 * Mathf.Deg2Rad); sx = l.x / (l.z * h * aspect); sy = l.y / (l.z * h); }
			return new Vector3((sx + 1) / 2 * Screen.width, (sy + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Texture : Object
	{
		public int width = 256, height = 256;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
		public int renderQueue = 2000;

		public Material(string shaderOrName) { name = shaderOrName; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color; mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; renderQueue = source.renderQueue;
		}

		/// <summary>
		/// The property name is ignored, so any name moves the main texture offset, while Unity
		/// sets the offset of the named texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		/// <summary>
		/// Nothing is set up for drawing and true is always returned, while Unity activates the
		/// shader pass and can return false.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _shared = new Material[0];
		bool _instanced;

		public Material[] sharedMaterials { get { return (Material[])_shared.Clone(); } set { _shared = (Material[])value.Clone(); _instanced = false; } }
		public Material sharedMaterial { get { return _shared.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }

		// Reading material or materials gives this renderer its own copies, as Unity does.
		public Material[] materials
		{
			get
			{
				if (!_instanced) { _shared = _shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); _instanced = true; }
				return (Material[])_shared.Clone();
			}
			set { _shared = (Material[])value.Clone(); _instanced = true; }
		}

		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { var m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices, normals;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class GUIElement : Behaviour
	{
		/// <summary>From the transform's position in screen fractions and its scale.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width - s.x * Screen.width / 2, p.y * Screen.height - s.y * Screen.height / 2, s.x * Screen.width, s.y * Screen.height);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public enum WrapMode { Once, Loop }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, ITimed
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return _states[name]; } }
		public bool isPlaying { get { return _states.Values.Any(s => s.enabled); } }

		public void AddClip(AnimationClip added, string newName) { _states[newName] = new AnimationState { name = newName, clip = added }; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState state;
			if (!_states.TryGetValue(name, out state)) return false;
			foreach (var s in _states.Values) s.enabled = false;
			state.enabled = true;
			state.time = 0;
			return true;
		}

		void ITimed.Advance(float dt)
		{
			foreach (var s in _states.Values.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				if (s.time >= s.length && s.clip.wrapMode != WrapMode.Loop) s.enabled = false;
			}
		}

		internal override void OnCloned()
		{
			_states = _states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed });
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour, ITimed
	{
		public AudioClip clip;
		public float volume = 1;
		public int priority = 128;
		public bool loop, playOnAwake = true;
		float _time;
		bool _playing;

		public bool isPlaying { get { return _playing; } }
		public void Play() { _playing = clip != null; _time = 0; }
		public void Stop() { _playing = false; }

		void ITimed.Advance(float dt)
		{
			if (_playing && !loop && (_time += dt) >= clip.length) _playing = false;
		}
	}

	public static class GL
	{
		public const int LINES = 1, QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class Graphics
	{
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
	}
}
