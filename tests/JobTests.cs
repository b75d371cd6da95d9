/*
 * Drives whole game sessions through GameRun and checks what the player sees, hears and keeps.
 * Each test builds a GameRun, sometimes seeded with saved preferences through Pref tuples. It
 * sends scripted steps with Do, then searches the returned text for scene, sound, ad, store and
 * pop-up lines or reads labels from it with Label. Saved state is read back through Pref and
 * Stars, and a second GameRun over the same Data folder shows what survives a restart.
 * RoundWithHits is shared by the tests that need a finished round with a non-zero score.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests
{
	[Fact]
	public void PlayingARoundScoresHitsCountsStarsAndEndsOnAMiss ()
	{
		GameRun game = new GameRun ();
		game.Do ("click Play", "wait 1");
		// Play(800) returns the text of that stretch of play, so the star sound and the on-screen
		// Score and Stars labels are read from it.
		string played = game.Play (800);
		Assert.Contains ("sound starSound", played);
		int score = int.Parse (GameRun.Label (played, "Score")), stars = int.Parse (GameRun.Label (played, "Stars"));
		Assert.True (score > 0 && stars > 0);
		// The Stars label shown in play must match the saved balance read through Stars.
		Assert.Equal (stars, game.Stars);

		// Three idle seconds let a ball fall, which ends the round.
		string over = game.Do ("wait 3", "show");
		Assert.Contains ("sound GameOver", over);
		Assert.Equal ("GAME OVER", GameRun.Label (over, "PopUpTitle"));
		// After one round from empty preferences, the best score, games played and total score all
		// come from that round: a score of 12 gives HighScore 12, gamePlayed 1 and totalScore 12.
		Assert.Equal (score.ToString (), game.Pref ("HighScore"));
		Assert.Equal ("1", game.Pref ("gamePlayed"));
		Assert.Equal (score.ToString (), game.Pref ("totalScore"));
	}

	/// <summary>
	/// Builds a preference seed pair. Values carry a type prefix as written in the seeds below,
	/// such as i: for integers, f: for floats and s: for strings.
	/// </summary>
	internal static (string, string) Pref (string key, string value) => (key, value);
	/// <summary>
	/// Marks the session as not the first play; most tests that look at the menu or its pop-ups
	/// seed it.
	/// </summary>
	internal static readonly (string, string) NotFirstLaunch = Pref ("firstTimePlay", "i:0");

	/// <summary>Plays a round with some hits, then lets a ball fall: the revival pop-up opens.</summary>
	static string RoundWithHits (GameRun game)
	{
		// No Ad button is shown during play; the revival offer appears only on the game-over
		// pop-up.
		Assert.DoesNotContain ("[Ad]", game.Do ("click Play", "wait 1", "show"));
		game.Play (300);
		string over = game.Do ("wait 3", "show");
		Assert.Equal ("GAME OVER", GameRun.Label (over, "PopUpTitle"));
		Assert.True (int.Parse (GameRun.Label (over, "Score")) > 0);
		return over;
	}

	[Fact]
	public void ResumingThroughTheVideoReloadsTheRoundWithTheScoreKept ()
	{
		GameRun game = new GameRun ();
		string over = RoundWithHits (game);
		// The game-over pop-up carries the Ad button that starts the revival video.
		Assert.Contains ("[Ad]", over);
		string score = GameRun.Label (over, "Score");
		string paused = game.Do ("click Ad", "wait 1", "show");
		Assert.Contains ("ad video", paused);
		Assert.Equal ("PAUSED", GameRun.Label (paused, "PopUpDescription"));
		// Confirming the pause restarts play as a revival that keeps the score from before.
		string revived = game.Do ("click Ok", "wait 1.5", "show");
		Assert.Contains ("Revival Game Play", revived);
		Assert.Equal (score, GameRun.Label (revived, "Score"));
		// The background colour is sampled as the revived round begins and compared again after it
		// ends four seconds later.
		float[] theme = game.Background ();
		Assert.Equal ("GAME OVER", GameRun.Label (game.Do ("wait 4", "show"), "PopUpTitle"));
		// The flash stops a sixth of the way short of the round's colour.
		Assert.All (game.Background ().Zip (theme), c => Assert.Equal (c.Second, c.First, 0.05));
	}

	[Fact]
	public void TheMenuShowsTheLastAndBestScoresAndCelebratesANewBest ()
	{
		// With one game already counted and no saved HighScore, the next round's score is a new
		// best, so the menu plays the high-score sound.
		GameRun game = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("gamePlayed", "i:1") });
		string score = GameRun.Label (RoundWithHits (game), "Score");
		// Six seconds after game over, the menu has returned with the last and best scores.
		string menu = game.Do ("wait 6", "show");
		Assert.Contains ("scene MainMenu", menu);
		Assert.Contains ("sound highScoreSound", menu);
		Assert.Equal ("Score " + score, GameRun.Label (menu, "LastScore"));
		Assert.Equal ("Best Score " + score, GameRun.Label (menu, "BestScore"));
	}

	[Fact]
	public void TheBonusIconsGiveTwentyFiveStars ()
	{
		// SavedTime(7) stores a time seven hours back, past the six-hour wait, so the daily offer
		// shows.
		GameRun daily = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("DAILY_OFFER_TIME", "s:" + GameRun.SavedTime (7)) });
		Assert.Contains ("[FreeOffer]", daily.Do ("show"));
		string claimed = daily.Do ("click FreeOffer", "show");
		Assert.Contains ("sound bonusSound", claimed);
		Assert.Contains ("[Bonus]", claimed);
		Assert.Equal (25, daily.Stars);
		// A fresh GameRun over the same data no longer offers it, because the claim was saved.
		Assert.DoesNotContain ("[FreeOffer]", new GameRun (daily.Data).Do ("show"));

		// With three games played and no IsBonusFirstTime flag, the same button gives the
		// first-time bonus and sets the flag to 1.
		GameRun first = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("gamePlayed", "i:3") });
		Assert.Contains ("[Bonus80]", first.Do ("click FreeOffer", "show"));
		Assert.Equal (25, first.Stars);
		Assert.Equal ("1", first.Pref ("IsBonusFirstTime"));

		// Once that flag is set, the bonus comes from watching a video instead, still for 25
		// stars.
		GameRun video = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("gamePlayed", "i:4"), Pref ("IsBonusFirstTime", "i:1") });
		string watched = video.Do ("click WatchAd", "show");
		Assert.Contains ("ad video", watched);
		Assert.Contains ("[Bonus]", watched);
		Assert.Equal (25, video.Stars);
	}

	[Fact]
	public void StatsShowsTheSavedFiguresOnEveryVisit ()
	{
		// timeSpent of 125.7 seconds is shown as 2M 5S: the 125 whole seconds make two minutes and
		// five seconds, and the fraction is dropped.
		GameRun game = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("HighScore", "i:7"), Pref ("gamePlayed", "i:2"), Pref ("totalScore", "i:10"),
			Pref ("averageScore", "i:5"), Pref ("timeSpent", "f:125.7") });
		// Two visits check that the figures appear again after going back, not only on the first
		// load.
		for (int visit = 0; visit < 2; visit++) {
			string stats = game.Do ("click Stats", "wait 1", "show");
			Assert.Equal ("7", GameRun.Label (stats, "BestScore"));
			Assert.Equal ("2", GameRun.Label (stats, "GamePlayed"));
			Assert.Equal ("10", GameRun.Label (stats, "TotalScore"));
			Assert.Equal ("5", GameRun.Label (stats, "AverageScore"));
			Assert.Equal ("2M 5S", GameRun.Label (stats, "TimeSpent"));
			game.Do ("click Back", "wait 1");
		}
	}

	[Fact]
	public void ACharacterIsBoughtForAHundredStarsSelectedAndTheShopShakesWhenShort ()
	{
		// Starting from 150 stars, one purchase leaves 50, so a character costs 100.
		GameRun game = new GameRun (prefs: Pref ("soomla.balance.vc", "i:150"));
		game.Do ("click Purchase", "wait 1");
		// Buying a character also selects it, as keyPlayer shows.
		Assert.Contains ("store bought char5", game.Do ("click char5"));
		Assert.Equal ("50", GameRun.Label (game.Do ("wait 0.1", "show"), "StarBalance"));
		Assert.Equal ("char5", game.Pref ("keyPlayer"));
		// Clicking a character that is already owned only selects it.
		game.Do ("click char1");
		Assert.Equal ("char1", game.Pref ("keyPlayer"));

		// With 50 stars char6 cannot be bought: there is no store line, the selection and balance
		// are unchanged, and the card stays deselected.
		Assert.DoesNotContain ("store", game.Do ("click char6", "wait 0.1"));
		Assert.Equal ("Selected", game.Card ("char1"));
		Assert.Equal ("Deselected", game.Card ("char6"));
		// The Items row is displaced while it shakes and is back at x 0 a second later.
		Assert.NotEqual (0, game.X ("Items"));
		Assert.Equal ("char1", game.Pref ("keyPlayer"));
		Assert.Equal (50, game.Stars);
		game.Do ("wait 1");
		Assert.Equal (0, game.X ("Items"));
	}

	[Fact]
	public void ARandomCharacterIsUnlockedAndItsRoundStartsAtZero ()
	{
		// Exactly 100 stars is enough for the unlock button to appear on the menu after the round.
		GameRun game = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("soomla.balance.vc", "i:100") });
		RoundWithHits (game);
		string menu = game.Do ("wait 6", "show");
		Assert.Contains ("[UnlockRandomCharacter]", menu);
		string unlocked = game.Do ("click UnlockRandomCharacter", "show");
		// The store line names the unlocked character. It is never the starting char1, and it
		// becomes the selected player.
		string id = Regex.Match (unlocked, "store bought (char[0-9]+)").Groups [1].Value;
		Assert.NotEqual ("char1", id);
		Assert.Equal (id, game.Pref ("keyPlayer"));
		Assert.Contains ("[PlayWithUnlockedCharecter]", unlocked);
		string round = game.Do ("click PlayWithUnlockedCharecter", "wait 1", "show");
		Assert.Contains ("scene GamePlay", round);
		// A round played with the new character starts from zero score and zero stars.
		Assert.Equal ("0", GameRun.Label (round, "Score"));
		Assert.Equal ("0", GameRun.Label (round, "Stars"));
	}

	[Fact]
	public void RemovingAdsIsAnsweredUnpaidAndARestoreAnswers ()
	{
		GameRun game = new GameRun ();
		game.Do ("click Purchase", "wait 1");
		// With the store's default answer the purchase is cancelled, an error pop-up shows and the
		// RemoveAds button stays.
		string bought = game.Do ("click RemoveAds", "wait 1", "show");
		Assert.Contains ("store cancelled .removead", bought);
		Assert.Equal ("There was a problem during purchase! Please try again.", GameRun.Label (bought, "PopUpDescription"));
		Assert.Contains ("[RemoveAds]", bought);
		// A restore reports success, and closing it leaves no Ok pop-up behind.
		string restored = game.Do ("click Ok", "wait 1", "click RestorePurchase", "wait 1", "show");
		Assert.Equal ("Restored all items!", GameRun.Label (restored, "PopUpDescription"));
		Assert.DoesNotContain ("[Ok]", game.Do ("click Ok", "wait 1", "show"));
	}

	[Fact]
	public void AnInterstitialFollowsARoundUnlessAdsAreRemoved ()
	{
		GameRun game = new GameRun ();
		// Four seconds after Play the round has ended on its pop-up; declining with No leads to an
		// interstitial and then the menu.
		game.Do ("click Play", "wait 4");
		string menu = game.Do ("click No", "wait 1.5", "show");
		Assert.Contains ("ad interstitial", menu);
		Assert.Contains ("scene MainMenu", menu);

		GameRun paid = new GameRun ();
		// Set flips a flag on the named type so that the store answers purchases as paid.
		paid.Set ("Soomla.Store.SoomlaStore", "MarketAnswersPaid", true);
		string bought = paid.Do ("click Purchase", "wait 1", "click RemoveAds", "wait 1", "show");
		Assert.Equal ("Removed all ADS!!", GameRun.Label (bought, "PopUpDescription"));
		Assert.DoesNotContain ("[RemoveAds]", bought);
		// After ads are removed, a full round returns to the menu with no line starting "ad ",
		// which covers both the video and the interstitial lines.
		string after = paid.Do ("click Ok", "wait 1", "click Back", "wait 1", "click Play", "wait 6", "show");
		Assert.Contains ("scene MainMenu", after);
		Assert.DoesNotContain ("ad ", after);
	}

	[Fact]
	public void AChosenLanguageChangesTheLabelsAndSurvivesARestart ()
	{
		GameRun game = new GameRun ();
		// French labels appear both on the language screen and back on the menu.
		Assert.Equal ("LANGUE", GameRun.Label (game.Do ("click Language", "wait 1", "click French", "show"), "language"));
		Assert.Equal ("STATISTIQUES", GameRun.Label (game.Do ("click Back", "wait 1", "show"), "stats"));
		// A new GameRun over the same data is still in French.
		Assert.Equal ("STATISTIQUES", GameRun.Label (new GameRun (game.Data).Do ("show"), "stats"));
	}

	[Fact]
	public void MoreGamesListsTheBundledGamesThenTheServersList ()
	{
		GameRun game = new GameRun ();
		string list = game.Do ("click MoreGames", "wait 1", "show");
		// Splitting on the cell name and subtracting one counts the GameCell(Clone) entries: three
		// bundled games on the first open.
		Assert.Equal (3, list.Split ("[GameCell(Clone)]").Length - 1);
		Assert.Contains ("open https://example.com/skyhopper", game.Do ("click GameCell(Clone)"));
		// Opening the list stores a bundled game's image under _MoreGames/_ActiveDir.
		Assert.True (File.Exists (Path.Combine (game.Data, "_MoreGames/_ActiveDir/blockstack.png")));

		// A restart over the same data lists four games: the server list fetched earlier adds one,
		// and its image is saved too.
		GameRun later = new GameRun (game.Data);
		Assert.Equal (4, later.Do ("click MoreGames", "wait 1", "show").Split ("[GameCell(Clone)]").Length - 1);
		Assert.True (File.Exists (Path.Combine (game.Data, "_MoreGames/_ActiveDir/tinyfarm.png")));
	}

	[Fact]
	public void TheLeaderboardAndAchievementsShowWhatWasReportedOrAnErrorWhenSignInFails ()
	{
		GameRun game = new GameRun ();
		game.Do ("click Play", "wait 1");
		// The score reported to the leaderboard is the round's final score, read from the
		// game-over pop-up.
		game.Play (600);
		string score = GameRun.Label (game.Do ("wait 3", "show"), "Score");
		string menu = game.Do ("wait 6", "click Leaderboard", "click Achievements");
		Assert.Contains ("leaderboard LEADERBOARD_ID " + score, menu);
		// One played game already shows ACHIEVEMENT_ID_5 at 100%.
		Assert.Contains ("achievements ACHIEVEMENT_ID_5 100%", menu);

		GameRun offline = new GameRun ();
		// When sign-in fails, nothing is reported and the network error pop-up shows instead.
		offline.Set ("GooglePlayGames.PlayGamesPlatform", "SignInFails", true);
		string failed = offline.Do ("click Leaderboard", "wait 0.5", "show");
		Assert.DoesNotContain ("leaderboard", failed);
		Assert.Equal ("There was a problem connecting to the network! Try again.", GameRun.Label (failed, "PopUpDescription"));
	}

	[Fact]
	public void EachFacebookRewardIsGivenOnce ()
	{
		GameRun game = new GameRun ();
		string options = game.Do ("click Facebook", "wait 0.3", "show");
		Assert.Contains ("[InviteOnFB]", options);
		// Each of the three buttons pays 25 stars once: 3 × 25 = 75.
		string rewarded = game.Do ("click LikeOnFB", "click ShareOnFB", "click InviteOnFB");
		Assert.Contains ("open https://social.example/", rewarded);
		Assert.Contains ("facebook share", rewarded);
		Assert.Contains ("facebook invite", rewarded);
		Assert.Equal (75, game.Stars);
		// Clicking them again produces no social action and no more stars, and the total of 75
		// survives a restart.
		string again = game.Do ("click LikeOnFB", "click ShareOnFB", "click InviteOnFB");
		Assert.DoesNotContain ("facebook", again);
		Assert.Equal (75, new GameRun (game.Data).Stars);
	}

	[Fact]
	public void SharingHandsAScreenshotToTheShareSheet ()
	{
		GameRun game = new GameRun ();
		string shared = game.Do ("click Share", "wait 0.1");
		// The screenshot is written as share.png in the data folder and handed to the share sheet
		// with the localized title and message.
		string image = Path.Combine (game.Data, "share.png");
		Assert.Contains ("share " + Messages.shared_title + " | " + Messages.download_this_amazing_game + " | " + image, shared);
		byte[] png = File.ReadAllBytes (image);
		// The first four bytes are the start of the PNG signature. Bytes 16 to 23 are the width
		// and height fields of the PNG header, four big-endian bytes each.
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, png [..4]);
		Assert.Equal (new byte[] { 0, 0, 2, 208, 0, 0, 5, 0 }, png [16..24]);
	}

	[Fact]
	public void TheTwentiethRoundGoesStraightToTheMenuAndAsksForARating ()
	{
		// With gamePlayed at 19, the next round is the twentieth.
		GameRun game = new GameRun (prefs: new[] { NotFirstLaunch, Pref ("gamePlayed", "i:19") });
		string menu = game.Do ("click Play", "wait 5", "show");
		Assert.Contains ("scene MainMenu", menu);
		// That round skips any ad and lands on the menu with the review request.
		Assert.DoesNotContain ("ad ", menu);
		Assert.Equal ("If you like the game, would you please leave a review?", GameRun.Label (menu, "PopUpDescription"));
		Assert.Contains ("open " + CONSTANT.RATE_URL, game.Do ("click Submit", "wait 1"));
		// After Submit, a restart shows no pop-up, so the request is not repeated.
		Assert.Null (GameRun.Label (new GameRun (game.Data).Do ("wait 1", "show"), "PopUpTitle"));
	}

	[Fact]
	public void MusicTurnsTheSoundsOffAndOn ()
	{
		GameRun game = new GameRun ();
		// Two clicks on Stats in one step give a single button sound, while two Leaderboard clicks
		// give two.
		Assert.Single (Regex.Matches (game.Do ("click Stats", "click Stats", "wait 1"), "sound buttonSound"));
		Assert.Single (Regex.Matches (game.Do ("click Back", "wait 1"), "sound buttonSound"));
		Assert.Equal (2, Regex.Matches (game.Do ("click Leaderboard", "click Leaderboard"), "sound buttonSound").Count);
		// Turning music off silences everything, gameplay included, and it stays off across a
		// restart until Music is clicked again.
		Assert.DoesNotContain ("sound", game.Do ("click Music", "click Play", "wait 4"));
		GameRun later = new GameRun (game.Data);
		Assert.DoesNotContain ("sound", later.Do ("click Facebook", "wait 0.3", "click LikeOnFB"));
		Assert.Contains ("sound buttonSound", later.Do ("click Music"));
	}

	[Fact]
	public void EscapeAndBackReturnToTheMenuAndEscapeThereQuits ()
	{
		GameRun game = new GameRun ();
		// Escape on the Stats screen and Back on the Language screen both return to the menu.
		Assert.Contains ("scene MainMenu", game.Do ("click Stats", "wait 1", "key escape", "wait 1", "show"));
		Assert.Contains ("scene MainMenu", game.Do ("click Language", "wait 1", "click Back", "wait 1", "show"));
		Assert.True (game.Running);
		// Escape on the menu itself stops the run.
		game.Do ("key escape");
		Assert.False (game.Running);
	}
}
