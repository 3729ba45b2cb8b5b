// Stand-in for the Unity engine (services and plain components): Time, Input, Application,
// PlayerPrefs (in memory for the process), Debug, Resources, audio, camera, quality, materials and
// renderers, animator, colliders and rigidbody as plain state, and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		/// <summary>The device tilt; set by the host.</summary>
		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Tap(KeyCode key) { tapped.Add(key); }
		internal static void NextFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(tapped);
			tapped.Clear();
		}
		internal static void Clear() { tapped.Clear(); down.Clear(); up.Clear(); acceleration = Vector3.zero; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
		public static void Quit() { Engine.Print("[quit]"); Engine.QuitRequested = true; }
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>Not Unity's: what is saved, for the host's `prefs` command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToList(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogError(object message)
		{
			Engine.Errors.Add(message == null ? "null" : message.ToString());
			Engine.Print("[error] " + message);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Not Unity's: the host registers the prefabs that scripts load by path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>A registered asset, or for a Sprite the image Resources/&lt;path&gt;.png shipped with the game.</summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
			if (type == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return new Sprite { name = Path.GetFileName(path) };
			return null;
		}
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public static class AudioListener { public static bool pause; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Engine.Print("[sound] " + name + ": " + (clip ? clip.name : "(no clip)")); }
		public void Stop() { }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
	}

	public static class QualitySettings
	{
		static int level = 1;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public class Texture : Object { public Texture(string name) { this.name = name; } }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			foreach (var c in source.colors) colors[c.Key] = c.Value;
			foreach (var t in source.textures) textures[t.Key] = t.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.black; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		Material instance;
		public bool enabled = true;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instance = null; } }

		/// <summary>As Unity: reading it gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (m_Material == null) return null;
				if (instance == null)
				{
					instance = new Material(m_Material);
					if (!instance.name.EndsWith(" (Instance)")) instance.name += " (Instance)";
					m_Material = instance;
				}
				return instance;
			}
			set { sharedMaterial = value; }
		}

		/// <summary>Nothing is drawn, so no camera loses sight of it.</summary>
		public bool isVisible { get { return true; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class RuntimeAnimatorController : Object { public RuntimeAnimatorController(string name) { this.name = name; } }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	/// <summary>Scene data: radius is how near another collider must come to touch it.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 1f;
	}

	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
	}
}

namespace UnityEngine.SceneManagement
{
	// Only the namespace is named (a using line); levels load through Application.LoadLevel.
	public static class SceneManager { }
}
