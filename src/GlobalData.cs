/*
 * Static flags for the current game phase and the last unlocked player, readable from any script.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GlobalData : MonoBehaviour {
	
	
	public static bool isInGamePlay;
	public static bool isInPause;
	public static bool isGameOver;
	public static bool isInTutorial;

	public static PlayerInfo lastUnlockedPlayerInfo;
}
