/*
 * Picks one of the first five themes at random on Start. It applies that theme's sprites to the
 * wave renderers and its color to the camera background.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {

	public static ThemeManager current;

	[System.Serializable]
	public class Theme {
		public Color backgroundColor;
		public Sprite mainWave;
		public Sprite mainWaveOffset;
		public Sprite splash;
		public Sprite smallWaveLeft;
		public Sprite smallWaveRight;
	}

	public SpriteRenderer mainWaveRend;
	public SpriteRenderer mainWaveOffsetRend;
	public SpriteRenderer smallWaveLeftRend;
	public SpriteRenderer smallWaveRightRend;

	public Theme[] theme;

	private Camera mainCamera;
			
	public void SetTheme () {
		// The integer Random.Range excludes 5, so theme needs at least five entries.
		int themeNo	= Random.Range (0, 5);
		mainWaveRend.sprite = theme[themeNo].mainWave;
		mainWaveOffsetRend.sprite = theme[themeNo].mainWaveOffset;
		smallWaveLeftRend.sprite = theme[themeNo].smallWaveLeft;
		smallWaveRightRend.sprite = theme[themeNo].smallWaveRight;
		mainCamera.backgroundColor = theme[themeNo].backgroundColor;

		// set particle color
		ParticleSystemManager.current.psUnderLeft.startColor =
			new Color (theme[themeNo].backgroundColor.r + 0.156f,
		                    theme[themeNo].backgroundColor.g + 0.156f,
		                    theme[themeNo].backgroundColor.b + 0.156f);
		// This system and the left one above get the background color with 0.156 added to each
		// channel. Example: r 0.5 becomes 0.656.
		ParticleSystemManager.current.psUnderRight.startColor =
			new Color (theme[themeNo].backgroundColor.r + 0.156f,
			           theme[themeNo].backgroundColor.g + 0.156f,
			           theme[themeNo].backgroundColor.b + 0.156f);
	}

	private void Start () {
		mainCamera = Camera.main;
		SetTheme ();
	}
}
