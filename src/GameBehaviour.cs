using System.Collections.Generic;

public class GameBehaviour
{
	/// <summary>
	/// A random index below count that is not yet in used, and adds it there; once every index
	/// has been used, used starts over.
	/// </summary>
	public static int UniqueRandomNumber (int count, List<int> used)
	{
		if (used.Count >= count)
			used.Clear ();
		int number;
		do {
			number = UnityEngine.Random.Range (0, count);
		} while (used.Contains (number));
		used.Add (number);
		return number;
	}
}
