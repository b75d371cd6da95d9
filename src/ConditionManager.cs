/*
 * Static tuning values and per-run state shared by the spawners, movers and effects.
 */
using UnityEngine;

public class ConditionManager : MonoBehaviour {

	
	public static int playerScore = 0;
	public static int playerStar = 0;
	public static int highScore = 0;
	
	
	
	
	public static float fixedPointYForMatter = -50f;
	public static float fixedPointYForAntiMatter = 100f+10f;
	
	
	public static float antiMatterFirstAppear = 0.1f;
	public static float antiMatterTimeInterval = 3.5f;
	/// <summary>
	/// Fixed at class initialisation: 0.1 + 3 × 3.5 = 10.6 s; changing the interval later leaves it
	/// unchanged.
	/// </summary>
	public static float antiMatterStopInvoke = antiMatterFirstAppear + (3f * antiMatterTimeInterval);
	
	
	public static float colorLerpTime = 0.1f;
	
	
	public static Vector3 matterPosition = new Vector3(0f, -130f);
	/// <summary>
	/// Parking spots that the movers' OnDisable sends pooled objects to.
	/// </summary>
	public static Vector3 antiMatterPosition = new Vector3(0f, 130f);
	
	
	/// <summary>
	/// When true, GameOverTask does nothing.
	/// </summary>
	public static bool immortal = false;
	
	
	public static Vector3 blastStartScale = new Vector3(1f,1f,1f);
	public static Vector3 blastEndScale = new Vector3(5f,5f,1f);
	public static float blastTime = 0.5f;
	
	
	
}
