using UnityEngine;

public static class CharacterManager
{
	/// <summary>
	/// An empty id means no character has been chosen yet, which shows the first one.
	/// </summary>
	public static Character Get (string id)
	{
		return new Character { Sprite = Resources.Load<Sprite> ("Characters/" + (id == string.Empty ? IStoreIDS.CHARACTER_1 : id)) };
	}
}
