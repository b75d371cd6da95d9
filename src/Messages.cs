/*
 * Holds the default English text for every UI string. Each field name doubles as its localization
 * key: Localize.GetMemberName turns a field reference into its name, and SaveDefaultLanguage
 * exports every public static field here as a name,value row. Renaming a field therefore changes
 * its key, and language files that still use the old name no longer match it.
 */
using UnityEngine;

/// <summary>
/// Fields must stay public static. Reflection reads them with GetValue(null), which works only on
/// static fields, and GetFields() without flags skips non-public ones.
/// </summary>
public class Messages {

	public static string avg = "AVERAGE";
	public static string best_score = "Best Score";
	public static string best = "BEST";
	public static string cancel = "CANCEL";
	public static string congratulation = "CONGRATULATION!";
	public static string download_this_amazing_game = "#Vanish is so much FUN!!!Download this amazing game! https://download.example/vanish";
	public static string game_over = "GAME OVER";
	public static string game_played = "GAME PLAYED";
	public static string if_you_like_this_game = "If you like the game, would you please leave a review?";
	public static string language = "LANGUAGE";
	public static string more_games = "MORE GAMES";
	public static string no = "NO";
	public static string oops = "OOPS!";
	public static string ok = "OK";
	public static string paused = "PAUSED";
	public static string purchase = "PURCHASE";
	public static string rate = "RATE";
	public static string resume = "RESUME";
	public static string resume_game = "RESUME GAME?";
	public static string removed_all_ad = "Removed all ADS!!";
	public static string restored_all_items = "Restored all items!";
	public static string shared_title = "#Vanish";
	public static string successfully_purchased = "Successfully Purchased";
	public static string score = "Score";
	public static string stats = "STATS";
	public static string settings = "SETTINGS";
	public static string total_score = "TOTAL SCORE";
	public static string time_spent = "TIME SPENT";
	public static string tutorial = "TUTORIAL";
	public static string there_was_a_problem_connection_to_the_network = "There was a problem connecting to the network! Try again.";
	public static string there_was_a_problem_during_purchase = "There was a problem during purchase! Please try again.";
	public static string there_was_a_problem_during_restore_purchase = "There was a problem during restore purchase! Please try again.";
	/// <summary>
	/// Shown when a rewarded video is cancelled; the next field is the variant for the incentive
	/// bonus screen.
	/// </summary>
	public static string video_stopped_by_user = "Video cancelled - No bonus life acquired";
	public static string video_stopped_by_user_in_incentive_bonus = "Video cancelled - No stars acquired!";
	public static string yes = "YES";



}
