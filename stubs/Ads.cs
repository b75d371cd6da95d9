// Stand-in for the ad network: a rewarded video, watched to the end unless a test says otherwise, and an interstitial.
using System;

namespace Ads
{
	public enum ShowResult { Finished, Skipped, Failed }

	public static class RewardedVideo
	{
		/// <summary>Set only by a test: how the next videos end.</summary>
		public static ShowResult Answer = ShowResult.Finished;

		public static bool IsReady () => true;

		public static void Show (Action<ShowResult> callback)
		{
			Console.WriteLine ("ad video");
			callback (Answer);
		}
	}

	public class Interstitial
	{
		bool destroyed;

		public void Show ()
		{
			if (!destroyed)
				Console.WriteLine ("ad interstitial");
		}

		public void Destroy () => destroyed = true;
	}
}
