using UnityEngine;
using UnityEngine.UI;

public static class TransformExtension
{
	
	/// <summary>
	/// Logs the object's name.
	/// </summary>
	public static void LogName (this GameObject t)
	{
		Debug.Log (t.name);
	}
	
}
