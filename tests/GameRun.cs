using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One start of the program as the host starts it (on the first command), in a load context of its own so that no
/// static state of the engine, the game or the stand-ins carries over from another test.
/// </summary>
sealed class GameRun
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load (AssemblyName name) => name.Name is "Game" or "Stubs" or "Host"
			? LoadFromAssemblyPath (Path.Combine (AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	public static readonly string Server = "file://" + Path.GetFullPath (Path.Combine (AppContext.BaseDirectory, "../../../../stubs/gamestudio")) + "/";
	readonly Context context = new Context ();
	readonly StringWriter output = new StringWriter ();
	readonly Func<string, bool> run;
	public readonly string Data;
	public bool Running = true;
	bool started;

	public GameRun (string data = null, string server = null, params (string key, string value)[] prefs)
	{
		Data = Directory.CreateDirectory (data ?? Directory.CreateTempSubdirectory ().FullName).FullName;
		if (prefs.Length > 0)
			File.WriteAllText (Path.Combine (Data, "PlayerPrefs.json"), JsonSerializer.Serialize (prefs.ToDictionary (p => p.key, p => p.value)));
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Data);
		Environment.SetEnvironmentVariable ("RANDOM_SEED", "1");
		Environment.SetEnvironmentVariable ("WWW_REDIRECT", "https://www.gamestudio.example/=" + (server ?? Server));
		Console.SetOut (output);
		Type program = context.LoadFromAssemblyPath (Path.Combine (AppContext.BaseDirectory, "Host.dll")).GetType ("Program");
		start = program.GetMethod ("Start").CreateDelegate<System.Action> ();
		run = program.GetMethod ("Run").CreateDelegate<Func<string, bool>> ();
	}

	readonly System.Action start;

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		if (!started) {
			started = true;
			start ();
		}
		foreach (string command in commands)
			Running = run (command);
		return output.ToString ().Substring (from);
	}

	/// <summary>Sets a stand-in's switch that only a test may set.</summary>
	public void Set (string type, string field, object value)
	{
		FieldInfo f = Type ("Stubs", type).GetField (field);
		f.SetValue (null, f.FieldType.IsEnum ? Enum.Parse (f.FieldType, (string)value) : value);
	}

	/// <summary>A saved preference, as the stand-in keeps it ("" when absent).</summary>
	public string Pref (string key) => JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (Path.Combine (Data, "PlayerPrefs.json")))
		.TryGetValue (key, out string v) ? v.Substring (2) : "";

	Type Type (string assembly, string name) => context.LoadFromAssemblyName (new AssemblyName (assembly)).GetType (name);

	object Find (string name) => ((IEnumerable<object>)Type ("Stubs", "UnityEngine.Engine").GetProperty ("Objects").GetValue (null))
		.First (o => (string)o.GetType ().GetProperty ("name").GetValue (o) == name);

	/// <summary>Where an object is drawn now, along x.</summary>
	public float X (string name) => ((dynamic)Find (name)).transform.position.x;

	/// <summary>The sprite a shop card's background shows now.</summary>
	public string Card (string name)
	{
		object card = Find (name);
		dynamic info = card.GetType ().GetMethod ("GetComponent").MakeGenericMethod (Type ("Game", "PlayerInfo")).Invoke (card, null);
		return info.bg.sprite?.name;
	}

	/// <summary>The colour the main camera clears to now: red, green, blue and alpha.</summary>
	public float[] Background ()
	{
		dynamic c = ((dynamic)Type ("Stubs", "UnityEngine.Camera").GetProperty ("main").GetValue (null)).backgroundColor;
		return new float[] { c.r, c.g, c.b, c.a };
	}

	public int Stars => int.Parse ("0" + Pref ("soomla.balance.vc"));

	/// <summary>A time as the game saves it, the given hours ago.</summary>
	public static string SavedTime (double hoursAgo)
	{
		DateTime t = DateTime.Now.AddHours (-hoursAgo);
		return t.Year + "_" + t.Month + "_" + t.Day + "_" + t.Hour + "_" + t.Minute + "_" + t.Second;
	}

	/// <summary>The last text that `show` printed for a label.</summary>
	public static string Label (string shown, string name) =>
		Regex.Matches (shown, "^" + Regex.Escape (name) + ": (.*)$", RegexOptions.Multiline).Select (m => m.Groups [1].Value).LastOrDefault ();

	/// <summary>
	/// Plays frame by frame as a player would: taps under each falling ball once it is low, and
	/// under a star when one shows; stops when a pop-up opens or after the given frames.
	/// </summary>
	public string Play (int frames, bool stars = true)
	{
		string all = "";
		int nextBall = 0, nextStar = 0;
		for (int i = 0; i < frames; i++) {
			string shown = Do ("wait 0.0167", "show");
			all += shown;
			if (Label (shown, "PopUpTitle") != null)
				break;
			foreach (Match m in Regex.Matches (shown, @"^(AntiMatter\(Clone\)|Star) \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline)) {
				float x = float.Parse (m.Groups [2].Value, CultureInfo.InvariantCulture), y = float.Parse (m.Groups [3].Value, CultureInfo.InvariantCulture);
				bool star = m.Groups [1].Value == "Star";
				if (star ? stars && i >= nextStar : y < -20 && i >= nextBall) {
					all += Do (string.Format (CultureInfo.InvariantCulture, "tap {0} 300", x / 40.5f * 360 + 360));
					nextBall = i + 10;
					if (star)
						nextStar = i + 180;
					break;
				}
			}
		}
		return all;
	}
}
