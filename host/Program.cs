/*
 * Drives the game from standard input. Start registers every scene builder, loads scene 0 and
 * steps the engine once. Main then passes each line to Run until input ends, Run returns false for
 * quit, or the engine reports it is quitting.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads scene 0, then turns each typed command into input for the engine.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && Run (line)) {
		}
	}

	public static void Start ()
	{
		Scenes.Register ();
		Engine.Load (0);
		Engine.Step ();
	}

	/// <summary>Runs one command; false once the run is over.</summary>
	public static bool Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line falls into the empty case, which does nothing but still checks whether the
		// engine is quitting.
		switch (words.Length == 0 ? "" : words [0]) {
		case "click":
			if (!Engine.Click (words [1]))
				Console.WriteLine ("no button " + words [1]);
			break;
		case "tap":
			Engine.Tap (Number (words [1]), Number (words [2]));
			break;
		case "wait":
			Engine.Wait (Number (words [1]));
			break;
		case "key":
			// Always sends Escape, whatever words follow "key".
			Engine.Key (KeyCode.Escape);
			break;
		case "show":
			Show ();
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command " + line);
			break;
		}
		return !Engine.Quitting;
	}

	/// <summary>
	/// Uses the invariant culture so "0.5" parses the same way under any machine locale.
	/// </summary>
	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	static void Show ()
	{
		Console.WriteLine ("scene " + Engine.SceneName);
		foreach (GameObject g in Engine.Objects) {
			Text text = g.GetComponent<Text> ();
			if (text != null)
				Console.WriteLine (g.name + ": " + text.text);
			if (g.GetComponent<Button> () != null)
				Console.WriteLine ("[" + g.name + "]");
			if (g.GetComponent<Collider2D> () != null)
				Console.WriteLine (g.name + " " + (Vector2)g.transform.position);
		}
		Console.WriteLine ();
	}
}
