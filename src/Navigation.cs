/*
 * Handles scene changes with a fade, using the loadingPanel image's alpha. Update moves the alpha
 * each frame in the direction fadeDir holds. Loading first fades to opaque, waits fadeSpeed
 * seconds and then starts the async load, and OnLevelWasLoaded fades back to clear. Escape goes
 * back to the main menu, or quits from scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Navigation : MonoBehaviour
{
	public static Navigation Instance;
	public Image loadingPanel;

	/// <summary>
	/// Also the wait in seconds before a load, because BeginFade returns it.
	/// </summary>
	public float fadeSpeed = 0.8f;
	private float alpha = 1f;
	/// <summary>
	/// -1 fades toward clear and 2 toward opaque, and alpha starts at 1, so the first scene fades
	/// in from black.
	/// </summary>
	private int fadeDir = -1;

	/// <summary>
	/// LoadLevel(LEVEL) casts these to build indices, so the order must match the scene build
	/// order, with MainMenu at 0.
	/// </summary>
	public enum LEVEL
	{
		MainMenu,
		GamePlay,
		Purchase,
        Stats,
        Language,
        MoreGames,
        Tutorial
	}

	void Awake ()
	{
		if (Instance == null)
			Init ();
	}

	void Init ()
	{
		Instance = this;
	}

	//Load goal scene
	public void LoadLevel(string levelName)
	{
		StartCoroutine (Load (levelName));
	}

	public void LoadLevel (LEVEL levelNo)
	{
		StartCoroutine (Load ((int)levelNo));
	}

	void Update ()
	{
		//Fade animation
		alpha += 2 * fadeDir * fadeSpeed * Time.deltaTime;
		// Example: with fadeDir 2 and the default 0.8, alpha rises 3.2 per second and reaches 1
		// from 0 in about 0.31 s, well within the 0.8 s wait.
		alpha = Mathf.Clamp01 (alpha);	
		loadingPanel.color = new Color (loadingPanel.color.r, loadingPanel.color.g, loadingPanel.color.b, alpha);
	
        if (Input.GetKeyUp (KeyCode.Escape))
        {
			Back ();
		}
	}

	public void Back ()
	{
		// Scene 0 is MainMenu by the enum order, so Escape there quits and elsewhere returns to
		// it.
		if (Application.loadedLevel == 0)
		{
			Application.Quit ();
		} 
        
        else
        {
			LoadLevel (LEVEL.MainMenu);
		}
	}

	IEnumerator Load (string levelName)
	{
		//Wait
		yield return new WaitForSeconds (BeginFade(2));
		//Load level
		Application.LoadLevelAsync (levelName);
	}

	IEnumerator Load (int levelNo)
	{
		//Wait
		yield return new WaitForSeconds(BeginFade(2));
		//Load level
		Application.LoadLevelAsync (levelNo);
	}

	//Fading the scene
	public float BeginFade(int direction)
	{
        // The return value is used as the wait, so the load starts fadeSpeed seconds after the
        // fade begins.
        fadeDir = direction;
		return fadeSpeed;
	}

	void OnLevelWasLoaded ()
	{
		//Make sure scene black in the beginning
		BeginFade (-1);
	}
}
