/// <summary>
/// Each value's position indexes the matching clip in AudioManager.clips.
/// </summary>
public enum AudioType
{
	GameOver,
	bonusSound,
	buttonSound,
	BallSound,
	starSound,
	highScoreSound
}
