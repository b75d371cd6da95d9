/*
 * Holds the sprite that CharacterManager loads for a character.
 */
using UnityEngine;

public class Character
{
	public Sprite Sprite;
}
