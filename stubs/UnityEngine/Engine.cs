// Stand-in for the game engine's player loop (UnityEngine): Awake / Start / Update / FixedUpdate,
// Invoke, animation events, deferred Destroy, cloning and message dispatch by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		public class Pending { public MonoBehaviour target; public string method; public float due; }

		public static List<GameObject> objects = new List<GameObject>();
		public static List<GameObject> toDestroy = new List<GameObject>();
		public static List<Pending> invokes = new List<Pending>();
		public static List<KeyValuePair<GameObject, string>> animEvents = new List<KeyValuePair<GameObject, string>>();
		public static bool prefabMode;
		public static bool building;
		public static bool quit;
		public static TextWriter Out = Console.Out;
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); invokes.Clear(); animEvents.Clear(); pending.Clear();
			prefabMode = building = quit = false;
			// Each reset fixes the screen at 720 by 1280, where Unity reads the device's own size.
			Time.Reset(); Screen.width = 720; Screen.height = 1280;
			Input.Clear(); PlayerPrefs.Reset(); Physics2D.Reset(); Resources.Reset();
			SceneManagement.SceneManager.Reset();
		}

		// Runs Awake on the active, not yet awoken behaviours under go; while a scene is being built
		// they wait for the whole scene.
		internal static void Awaken(GameObject go)
		{
			if (!go.live || !go.activeInHierarchy) return;
			var list = go.transform.Subtree().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.awoken).ToList();
			if (building)
			{
				pending.AddRange(list.Where(m => !pending.Contains(m)));
				return;
			}
			foreach (MonoBehaviour m in list) RunAwake(m);
		}

		static void RunAwake(MonoBehaviour m)
		{
			if (m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
			m.awoken = true;
			Call(m, "Awake", null);
		}

		public static void EndBuild()
		{
			building = false;
			var list = pending;
			pending = new List<MonoBehaviour>();
			foreach (MonoBehaviour m in list) RunAwake(m);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		// Calls the method of that name, private or public; a method without parameters is called
		// even when an argument is given. An exception is logged, as the engine does, and play goes on.
		public static void Call(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || c.destroyed) return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Out.WriteLine("Exception: " + e.InnerException);
			}
		}

		public static Object Clone(Object original, Action<Transform> place)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool old = prefabMode;
			prefabMode = true;
			GameObject copy = CopyTree(src, null, map);
			prefabMode = old;
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) FixReferences(c, map);
			copy.name = src.name + "(Clone)";
			place?.Invoke(copy.transform);
			foreach (GameObject g in copy.transform.Subtree())
			{
				g.live = true;
				objects.Add(g);
			}
			Awaken(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.activeSelf = src.activeSelf;
			Transform st = src.transform, gt = go.transform;
			map[src] = go;
			map[st] = gt;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			if (parent != null)
			{
				gt.parent = parent;
				parent.children.Add(gt);
			}
			foreach (Component c in src.components.Skip(1))
			{
				// MemberwiseClone shares lists, arrays and other reference fields with the
				// original and copies private unserialized fields too, unlike Unity's Instantiate,
				// which copies through serialization.
				var cc = (Component)memberwiseClone.Invoke(c, null);
				if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
				go.Attach(cc);
				cc.OnCloned();
				map[c] = cc;
			}
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, gt, map);
			return go;
		}

		// Fields that point into the copied hierarchy are pointed at the copies.
		static void FixReferences(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object o;
					if (f.GetValue(c) is Object v && map.TryGetValue(v, out o)) f.SetValue(c, o);
				}
		}

		static void ForEach(Action<MonoBehaviour> act)
		{
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					if (m.enabled && m.awoken && !m.destroyed && g.activeInHierarchy) act(m);
		}

		static void StartAll()
		{
			ForEach(m => { if (!m.started) { m.started = true; Call(m, "Start", null); } });
		}

		// One frame: input, fixed steps with physics, Start and Update, Invoke, animation events,
		// then the destroys and scene load of the frame.
		public static void Frame(Action input = null)
		{
			Time.BeginFrame();
			input?.Invoke();
			while (Time.NextFixedStep())
			{
				StartAll();
				ForEach(m => { if (m.started) Call(m, "FixedUpdate", null); });
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.EndFixed();
			StartAll();
			ForEach(m => Call(m, "Update", null));
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
			{
				invokes.Remove(p);
				if (!p.target.destroyed) Call(p.target, p.method, null);
			}
			for (int loop = 0; animEvents.Count > 0 && loop < 100; loop++)
			{
				var events = animEvents.ToList();
				animEvents.Clear();
				foreach (var e in events)
					if (!e.Key.destroyed && e.Key.activeInHierarchy) e.Key.SendMessage(e.Value, null, SendMessageOptions.DontRequireReceiver);
			}
			foreach (GameObject g in toDestroy.ToList()) DestroyNow(g);
			toDestroy.Clear();
			Input.Clear();
			SceneManagement.SceneManager.LoadPending();
		}

		public static void DestroyNow(GameObject go)
		{
			go.transform.parent?.children.Remove(go.transform);
			foreach (GameObject g in go.transform.Subtree().ToList())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}
	}
}
