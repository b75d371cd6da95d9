/// <summary>
/// Holds string constants: PlayerPrefs key names, such as those for the high score, revive flag,
/// anti-matter count and last game time, plus link, image, rate and leaderboard identifiers.
/// Renaming a key stops earlier saved values being found, so reads fall back to defaults.
/// </summary>
public class CONSTANT {
	
	
	public const string FB_APP_LINK = "https://fb.me/YOUR_FB_APP_LINK_ID";
	public const string FB_IMAGE = "https://images.example/vanish-logo.png";
	public const string FB_PAGE_LINK = "https://www.facebook.com/YOUR_FB_PAGE_ID/";
	public const string KEY_HS = "HighScore";
	
	
	
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.ralvetro.vanish";
	public const string TAG_MENU_UI = "UIMenu";
	public const string KEY_FIRST_AD_SERVED = "FirstAdServed";
	public const string KEY_REVIVE = "isRevived";
	public const string KEY_INTERSTITIAL = "showInterstitial";
	public const string KEY_LAST_SCORE = "lastScore";
	public const string KEY_LAST_STAR = "lastStar";
	public const string KEY_NUMBER_OF_ANTI_MATTER = "numberOfAntiMatter";
	public const string KEY_GAME_PLAYED = "gamePlayed";
	public const string KEY_LAST_GAME_TIME = "lastGameTime";
}
