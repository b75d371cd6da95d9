using Xunit;

public class JobTests
{
	[Fact]
	public void PlayingARoundScoresHitsCountsStarsAndEndsOnAMiss ()
	{
		GameRun game = new GameRun ();
		game.Do ("click Play", "wait 1");
		string played = game.Play (800);
		Assert.Contains ("sound starSound", played);
		int score = int.Parse (GameRun.Label (played, "Score")), stars = int.Parse (GameRun.Label (played, "Stars"));
		Assert.True (score > 0 && stars > 0);
		Assert.Equal (stars, game.Stars);

		string over = game.Do ("wait 3", "show");
		Assert.Contains ("sound GameOver", over);
		Assert.Equal ("GAME OVER", GameRun.Label (over, "PopUpTitle"));
		Assert.Equal (score.ToString (), game.Pref ("HighScore"));
		Assert.Equal ("1", game.Pref ("gamePlayed"));
		Assert.Equal (score.ToString (), game.Pref ("totalScore"));
	}
}
