// Stand-in for the game engine's runtime services (UnityEngine): time, input, screen, camera,
// resources, saved preferences, animator, sprites, logging and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum DepthTextureMode { None }
	public enum RenderingPath { Forward }
	public enum CameraClearFlags { Color }

	public static class Time
	{
		static double frameTime, fixedTime;
		static bool inFixed;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Every frame lasts a fixed 1/30 s here, unlike Unity, which measures the real time
		/// between frames.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 30f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)(inFixed ? fixedTime : frameTime); } }

		internal static void Reset() { frameTime = fixedTime = 0; timeScale = 1f; inFixed = false; }

		internal static void BeginFrame()
		{
			deltaTime = unscaledDeltaTime * timeScale;
			frameTime += deltaTime;
		}

		internal static bool NextFixedStep()
		{
			if (fixedTime + fixedDeltaTime > frameTime + 1e-6) return false;
			fixedTime += fixedDeltaTime;
			inFixed = true;
			return true;
		}

		internal static void EndFixed() { inFixed = false; }
	}

	public static class Input
	{
		internal static KeyCode key;
		internal static bool mouseDown;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode k) { return key == k && k != KeyCode.None; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		internal static void Clear() { key = KeyCode.None; mouseDown = false; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;

		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate)
		{
			width = w;
			height = h;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// The platform is always Android here.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void Quit() { Engine.quit = true; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth, fieldOfView, farClipPlane, nearClipPlane;
		public int cullingMask;
		public DepthTextureMode depthTextureMode;
		public Color backgroundColor;
		public RenderingPath renderingPath;
		public CameraClearFlags clearFlags;
		public bool useOcclusionCulling;

		float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Every camera acts as orthographic here and its rotation is ignored, whereas Unity
			// projects with fieldOfView when a camera is not orthographic.
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			float vx = (s.x / Screen.width - rect.x) / rect.width, vy = (s.y / Screen.height - rect.y) / rect.height;
			return new Vector3(c.x + (vx - 0.5f) * 2 * orthographicSize * aspect, c.y + (vy - 0.5f) * 2 * orthographicSize, c.z + s.z);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	// A trigger whose clip ends in an animation event sends that event at the end of the frame. The
	// attack clip swings the part set as swing (a sword's collider): it takes part only while the
	// clip plays.
	public class Animator : Behaviour
	{
		const float attackClipLength = 0.25f;
		static readonly Dictionary<string, string> clipEvents = new Dictionary<string, string> {
			{ "release", "AnimeReleaseEnd" }, { "attack", "SetAttackFlg" }, { "delete", "DestroyMe" }, { "Open", "GachaOpenAnimeEnd" } };
		internal HashSet<string> triggers = new HashSet<string>();
		internal Behaviour swing;
		float swingEnd;

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (name == "attack" && swing != null)
			{
				swing.enabled = true;
				swingEnd = Time.time + attackClipLength;
			}
			string method;
			if (clipEvents.TryGetValue(name, out method))
				Engine.animEvents.Add(new KeyValuePair<GameObject, string>(gameObject, method));
		}

		public void ResetTrigger(string name) { triggers.Remove(name); }

		internal void EndSwing()
		{
			if (swing != null && Time.time >= swingEnd) swing.enabled = false;
		}

		internal override void OnCloned() { triggers = new HashSet<string>(); }
	}

	public static class Resources
	{
		// The player registers the prefabs: by path, or built on demand from the path.
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static Func<string, GameObject> prefabFactory;

		internal static void Reset() { prefabs.Clear(); }

		public static Object Load(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			if (path.StartsWith("Prefab/") && prefabFactory != null)
			{
				bool old = Engine.prefabMode;
				Engine.prefabMode = true;
				prefab = prefabs[path] = prefabFactory(path);
				Engine.prefabMode = old;
				return prefab;
			}
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		/// <summary>
		/// The type is ignored here, unlike Unity, which returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type type) { return Load(path); }
	}

	// Kept in the file that the environment variable GAME_PREFS names (default: playerprefs.txt).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt"; } }

		internal static void Reset() { values = null; }

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int result;
			return Values().TryGetValue(key, out v) && int.TryParse(v, out result) ? result : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }

		public static void SetString(string key, string value) { Values()[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values().Select(p => p.Key + "\t" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// The player registers one builder per scene; it makes the objects the scene files held.
		internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string next;
		static string active = string.Empty;

		internal static void Reset() { next = null; active = string.Empty; }

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		public static void LoadScene(string sceneName) { next = sceneName; }

		// Loads the requested scene at the end of the frame: every root object not kept is destroyed.
		internal static void LoadPending()
		{
			if (next == null) return;
			string name = next;
			next = null;
			foreach (GameObject g in Engine.objects.ToList())
				if (!g.destroyed && g.transform.parent == null && !g.keep) Engine.DestroyNow(g);
			active = name;
			Engine.building = true;
			builders[name]();
			Engine.EndBuild();
		}
	}
}
