// Stand-in for the game engine's player on the phone: it sets up the project settings, builds the
// scenes in code, runs frames and turns typed commands into touches, keys and waits.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Run(Console.In, Console.Out);
		}

		public static void Run(TextReader input, TextWriter output)
		{
			Engine.Reset();
			Engine.Out = output;
			UniPasteBoard.SetClipBoardString(string.Empty);
			Settings();
			Scenes.Register();
			SceneManager.LoadScene("Init");
			Settle();
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length > 0) Command(line.Trim());
			}
		}

		// Project settings: layer names and the pairs of layers that collide.
		static void Settings()
		{
			LayerMask.layers = new System.Collections.Generic.Dictionary<string, int> {
				{ "Default", 0 }, { "UI", 5 }, { "Ground", 8 }, { "Shield", 9 }, { "Unit", 10 }, { "Enemy", 11 }, { "Attack", 12 } };
			Physics2D.IgnoreLayerCollision(0, 0, false);
			Physics2D.IgnoreLayerCollision(8, 12, false);
			Physics2D.IgnoreLayerCollision(10, 11, false);
			Physics2D.IgnoreLayerCollision(9, 11, false);
			Physics2D.IgnoreLayerCollision(12, 11, false);
			Resources.prefabFactory = Prefabs.Build;
		}

		// Runs frames until no fade, scene change or Invoke is waiting.
		static void Settle()
		{
			int frames = 0;
			do
			{
				Engine.Frame();
			} while (++frames < 600 && !Engine.quit && (Engine.invokes.Count > 0 || SceneChanging()
				|| Engine.objects.Any(g => g.activeInHierarchy && g.components.OfType<TweenAlpha>().Any(t => t.enabled))));
		}

		static bool SceneChanging()
		{
			return ApplicationManager.instance != null && ApplicationManager.instance.SceneChangeStartFlg;
		}

		static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 30) && !Engine.quit; i++) Engine.Frame();
		}

		// An active object by name (or NAME/child/path) that a touch can reach.
		static GameObject Target(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			GameObject go = GameObject.Find(parts[0]);
			if (go != null && parts.Length > 1) go = go.transform.Find(parts[1])?.gameObject;
			if (go == null || !go.activeInHierarchy) return null;
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			return box != null && !box.enabled ? null : go;
		}

		static void Send(GameObject go, object arg, params string[] messages)
		{
			foreach (string m in messages) go.SendMessage(m, arg, SendMessageOptions.DontRequireReceiver);
		}

		static void Press(GameObject go)
		{
			Send(go, true, "OnPress");
			Send(go, null, "ButtonOnPress", "UnitOnPress");
		}

		static void Release(GameObject go)
		{
			Send(go, false, "OnPress");
			Send(go, null, "ButtonOnRelease", "UnitOnRelease", "OnClick");
		}

		static void Command(string line)
		{
			string[] words = line.Split(' ');
			string rest = line.Substring(words[0].Length).Trim();
			switch (words[0])
			{
			case "tap":
			{
				GameObject go = Target(rest);
				if (go == null) { Engine.Out.WriteLine("no target: " + rest); return; }
				Engine.Frame(() => Press(go));
				Engine.Frame(() => Release(go));
				break;
			}
			case "hold":
			{
				GameObject go = Target(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				if (go == null) { Engine.Out.WriteLine("no target: " + rest); return; }
				Engine.Frame(() => Press(go));
				Wait(float.Parse(words.Last()));
				Engine.Frame(() => Release(go));
				break;
			}
			case "drag":
			{
				GameObject from = null, to = null;
				for (int k = 2; k < words.Length && to == null; k++)
				{
					from = Target(string.Join(" ", words.Skip(1).Take(k - 1)));
					to = from == null ? null : Target(string.Join(" ", words.Skip(k)));
				}
				if (to == null) { Engine.Out.WriteLine("no target: " + rest); return; }
				Engine.Frame(() =>
				{
					Send(from, true, "OnPress");
					Send(from, null, "OnDragStart");
					Send(to, from, "OnDragOver", "UnitDragOver", "UnitOnDragOver");
				});
				Engine.Frame(() =>
				{
					Send(to, from, "OnDragOut", "UnitDragOut", "UnitOnDragOut");
					Send(from, null, "OnDragEnd");
					Send(from, false, "OnPress");
					Send(to, from, "OnDrop");
				});
				break;
			}
			case "touch":
			{
				Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
				Vector3 vp = cam.WorldToViewportPoint(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
				Engine.Frame(() =>
				{
					// Input.mousePosition is written here, which this stub allows; in Unity it is
					// read-only and comes from the device.
					Input.mousePosition = new Vector3((vp.x * cam.rect.width + cam.rect.x) * Screen.width, (vp.y * cam.rect.height + cam.rect.y) * Screen.height, 0);
					Input.mouseDown = true;
				});
				break;
			}
			case "type":
			{
				for (int k = words.Length; k > 1; k--)
				{
					GameObject go = Target(string.Join(" ", words.Skip(1).Take(k - 1)));
					if (go != null && go.GetComponent<UIInput>() != null)
					{
						go.GetComponent<UIInput>().value = string.Join(" ", words.Skip(k));
						return;
					}
				}
				Engine.Out.WriteLine("no target: " + rest);
				return;
			}
			case "clip":
				if (rest.Length == 0) Engine.Out.WriteLine("clip: " + UniPasteBoard.GetClipBoardString());
				else UniPasteBoard.SetClipBoardString(rest);
				return;
			case "back":
				Engine.Frame(() => Input.key = KeyCode.Escape);
				break;
			case "wait":
				Wait(float.Parse(rest));
				return;
			case "show":
				Show();
				return;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Engine.Out.WriteLine("unknown command: " + line);
				return;
			}
			Settle();
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		static void Show()
		{
			Engine.Out.WriteLine("scene: " + SceneManager.GetActiveScene().name);
			foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy).ToList())
			{
				UIInput field = go.GetComponent<UIInput>();
				UILabel label = go.GetComponent<UILabel>();
				if (field != null || label != null)
					Engine.Out.WriteLine(PathOf(go.transform) + ": " + (field != null ? field.value : label.text));
			}
			foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy && (g.tag == "Unit" || g.tag == "Enemy")).ToList())
			{
				Vector3 p = go.transform.position;
				Engine.Out.WriteLine(go.tag + " " + go.name + " " + p.x.ToString("0.00") + "," + p.y.ToString("0.00"));
			}
		}
	}
}
