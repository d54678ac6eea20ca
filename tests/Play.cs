using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through its player, with saved data in a temporary file; a check between the
/// commands runs at that point of the game.
/// </summary>
static class Play
{
	const string Alphabet = "Z1rc4532Tb6io9jegDOqRUIJnVQ8sACxwNtazfKYBMGHdvmLFElk0h7PypuXWS";

	class Steps : TextReader
	{
		readonly Queue<object> steps;

		public Steps(object[] steps) { this.steps = new Queue<object>(steps); }

		public override string ReadLine()
		{
			while (steps.Count > 0)
			{
				object step = steps.Dequeue();
				if (step is Action check) check();
				else return (string)step;
			}
			return null;
		}
	}

	public static ApplicationManager App { get { return ApplicationManager.instance; } }

	// A new save file holding the pairs key, value.
	public static void Start(params object[] prefs)
	{
		string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
		var lines = new List<string>();
		for (int i = 0; i < prefs.Length; i += 2) lines.Add(prefs[i] + "\t" + prefs[i + 1]);
		File.WriteAllLines(file, lines);
		Environment.SetEnvironmentVariable("GAME_PREFS", file);
		UnityEngine.Random.InitState(7);
	}

	public static StringWriter Log;

	public static string Run(params object[] steps)
	{
		Log = new StringWriter();
		Player.Program.Run(new Steps(steps), Log);
		Assert.DoesNotContain("Exception", Log.ToString());
		return Log.ToString();
	}

	// How many times the log so far holds the line.
	public static int Count(string line)
	{
		return Log.ToString().Split('\n').Count(l => l.Trim() == line);
	}

	public static Action Is(Func<bool> condition, string what = "", [CallerLineNumber] int line = 0)
	{
		return () => Assert.True(condition(), "line " + line + " " + what);
	}

	public static string Saved(string key)
	{
		return File.ReadAllLines(Environment.GetEnvironmentVariable("GAME_PREFS"))
			.Select(l => l.Split('\t')).Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault();
	}

	public static GameObject Find(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject go = GameObject.Find(parts[0]);
		return go != null && parts.Length > 1 ? go.transform.Find(parts[1])?.gameObject : go;
	}

	public static bool Active(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

	// A button of the widget kit is on when its BG is opaque.
	public static bool On(string path) { return Find(path + "/UnitButtonGraphics/BG").GetComponent<UI2DSprite>().alpha == 1f; }

	public static List<GameObject> All(string name)
	{
		return Engine.objects.Where(g => g.name == name && g.activeInHierarchy).ToList();
	}

	// One slot entry: enemy id and count as two characters of the code's alphabet.
	public static string Pair(int id, int count)
	{
		int value = id * 200 + count;
		return "" + Alphabet[value / 62] + Alphabet[value % 62];
	}

	public static string Code(string stage) { return new ApplicationManager().ZipString(stage); }
}
