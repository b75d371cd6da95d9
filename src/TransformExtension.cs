using UnityEngine;
using UnityEngine.UI;

public static class TransformExtension
{
	
	/// <summary>
	/// Logs the object's name; it does not search.
	/// </summary>
	public static void FindName (this GameObject t)
	{
		Debug.Log (t.name);
	}
	
}
