/*
 * Checks single rules of the game in isolation: daily and first-time bonus timing, stats
 * arithmetic, localization coverage, where More Games images may be written, the revived round,
 * the unlock button and failed videos. Some tests call the game's classes directly against
 * PlayerPrefs, while others drive a GameRun. The constructor runs before each test and gives it a
 * fresh data folder and empty preferences.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	public RuleTests ()
	{
		// xUnit builds a new instance for each test, so every test gets its own temporary
		// PERSISTENT_DATA_PATH and cleared PlayerPrefs.
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory ().FullName);
		PlayerPrefs.DeleteAll ();
	}

	[Fact]
	public void TheDailyOfferWaitsSixHoursAndTheFirstBonusMoreThanTwoGames ()
	{
		// The first check finds no saved time and returns false, and it stores a time, which
		// starts the wait.
		Assert.False (BonusCurrency.CheckToShowDailyOffer ());
		Assert.NotEqual ("", PlayerPrefs.GetString (BonusCurrency.DAILY_OFFER_TIME));
		// 5.9 hours back is just short of six and 6.01 is just past it.
		PlayerPrefs.SetString (BonusCurrency.DAILY_OFFER_TIME, GameRun.SavedTime (5.9));
		Assert.False (BonusCurrency.CheckToShowDailyOffer ());
		PlayerPrefs.SetString (BonusCurrency.DAILY_OFFER_TIME, GameRun.SavedTime (6.01));
		Assert.True (BonusCurrency.CheckToShowDailyOffer ());

		// The first bonus needs more than two games played and no IsBonusFirstTime flag.
		PlayerPrefs.SetInt ("gamePlayed", 2);
		Assert.False (BonusCurrency.IsBonusFirstTime ());
		PlayerPrefs.SetInt ("gamePlayed", 3);
		Assert.True (BonusCurrency.IsBonusFirstTime ());
		PlayerPrefs.SetInt ("IsBonusFirstTime", 1);
		Assert.False (BonusCurrency.IsBonusFirstTime ());
	}

	[Fact]
	public void StatsCountGamesAddScoresAndTimeAndAverageInWholeNumbers ()
	{
		StatsManager stats = new GameObject ("Stats").AddComponent<StatsManager> ();
		// The second arguments sum to 4+3+3 = 10 over 3 games, and 10/3 is kept as 3. The times
		// 1.5+2+0.5 sum to 4, and the last call's 0.5 is kept as the last game time.
		stats.UpdateStats (4, 4, 1.5f);
		stats.UpdateStats (4, 3, 2f);
		stats.UpdateStats (4, 3, 0.5f);
		Assert.Equal (4, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal (3, PlayerPrefs.GetInt ("gamePlayed"));
		Assert.Equal (10, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (3, PlayerPrefs.GetInt ("averageScore"));
		Assert.Equal (4f, PlayerPrefs.GetFloat ("timeSpent"));
		Assert.Equal (0.5f, PlayerPrefs.GetFloat (CONSTANT.KEY_LAST_GAME_TIME));
	}

	[Fact]
	public void EveryLanguageHasEveryTextAndALineSplitsAtItsFirstComma ()
	{
		Localize localize = new GameObject ("Localize").AddComponent<Localize> ();
		// Every Messages field name must have a non-empty text in every language.
		foreach (string language in Enum.GetNames (typeof (Localize.Languages))) {
			localize.ChangeLanguage (language);
			foreach (var field in typeof (Messages).GetFields ())
				Assert.NotEqual ("", localize.GetTextValue (field.Name));
		}
		// The loop leaves the component on the enum's last language, and this French text relies
		// on that. The expected line holds a comma, so only the first comma of a line may split
		// the key from its text.
		Assert.Equal ("Si vous aimez le jeu, pourriez-vous laisser un avis ?", localize.GetTextValue ("if_you_like_this_game"));
		// An unknown key gives an empty string.
		Assert.Equal ("", localize.GetTextValue ("no_such_key"));
		localize.ChangeLanguage ("English");
		Assert.Equal (Messages.if_you_like_this_game, localize.GetTextValue ("if_you_like_this_game"));
		Assert.Equal (Messages.stats, localize.GetTextWithVariableKey ("stats"));
	}

	[Fact]
	public void MoreGamesImagesStayInsideTheirFolder ()
	{
		// A path that leads out of the images folder is rejected.
		Assert.Throws<ArgumentException> (() => JSONService.LoadImage ("../../PlayerPrefs.json"));

		string root = Directory.CreateTempSubdirectory ().FullName;
		Directory.CreateDirectory (root + "/server/common/images");
		// The server list names an image path that climbs two folders up.
		File.WriteAllText (root + "/server/common/more.php", "{\"moreGames\": [[\"Evil\", \"com.example.evil\", \"../../evil\", \"https://example.com/evil\"]]}");
		File.Copy (Path.Combine (AppContext.BaseDirectory, "Resources/Characters/char1.png"), root + "/server/evil.png");
		// The server is a local folder reached through a file URL.
		GameRun game = new GameRun (root + "/data", "file://" + root + "/server/", ("FirstTimeMoreGames", "i:1"));
		game.Do ("wait 0.1");
		// The raw entry is saved in games.json, but no image lands outside the folder.
		Assert.Contains ("../../evil", File.ReadAllText (root + "/data/_MoreGames/games.json"));
		Assert.False (File.Exists (root + "/data/evil.png"));
	}

	[Fact]
	public void ARevivedRoundReplaysThePreviousBallsOncePerSecondThenWaits ()
	{
		// Starts a revived round with three recorded balls and a last game time of 20 seconds;
		// after six seconds the saved count is still 3.
		GameRun game = new GameRun (prefs: new[] { ("isRevived", "i:1"), ("numberOfAntiMatter", "i:3"), ("lastGameTime", "f:20") });
		game.Do ("click Play", "wait 6");
		Assert.Equal ("3", game.Pref ("numberOfAntiMatter"));
	}

	[Fact]
	public void TheUnlockButtonNeedsAHundredStarsAndALockedCharacter ()
	{
		Assert.DoesNotContain ("[UnlockRandomCharacter]", new GameRun (prefs: ("soomla.balance.vc", "i:99")).Do ("show"));
		Assert.Contains ("[UnlockRandomCharacter]", new GameRun (prefs: ("soomla.balance.vc", "i:100")).Do ("show"));
		// Owning char1 through char21 leaves nothing to unlock, so 100 stars no longer shows the
		// button.
		var allOwned = Enumerable.Range (1, 21).Select (i => ("soomla.balance.char" + i, "i:1")).Append (("soomla.balance.vc", "i:100"));
		Assert.DoesNotContain ("[UnlockRandomCharacter]", new GameRun (prefs: allOwned.ToArray ()).Do ("show"));
	}

	[Fact]
	public void ASkippedOrFailedVideoGivesNothingAndSaysWhy ()
	{
		GameRun game = new GameRun (prefs: new[] { JobTests.NotFirstLaunch, ("gamePlayed", "i:4"), ("IsBonusFirstTime", "i:1") });
		// Set makes the rewarded video answer Skipped here and Failed further down.
		game.Set ("Ads.RewardedVideo", "Answer", "Skipped");
		game.Do ("click Play", "wait 4");
		// After the round, Submit starts the video; skipping it brings a message saying no life
		// was given.
		string skipped = game.Do ("click Submit", "wait 1", "show");
		Assert.Equal ("Video cancelled - No bonus life acquired", GameRun.Label (skipped, "PopUpDescription"));
		Assert.Contains ("scene MainMenu", game.Do ("click Ok", "wait 1.5", "show"));

		game.Set ("Ads.RewardedVideo", "Answer", "Failed");
		// A failed video gives the network error and no stars.
		string failed = game.Do ("click WatchAd", "show");
		Assert.Equal ("There was a problem connecting to the network! Try again.", GameRun.Label (failed, "PopUpDescription"));
		Assert.Equal (0, game.Stars);
	}
}
