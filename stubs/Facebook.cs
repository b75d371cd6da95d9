// Stand-in for the Facebook SDK: prints what would be shared or sent, and answers done unless a test says cancelled.
using System;

namespace Facebook.Unity
{
	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
	}

	public interface IAppInviteResult
	{
		bool Cancelled { get; }
		string Error { get; }
	}

	class Result : IShareResult, IAppInviteResult
	{
		public bool Cancelled => FB.AnswerCancelled;
		public string Error => null;
	}

	public static class FB
	{
		/// <summary>Set only by a test: the dialogs then answer cancelled.</summary>
		public static bool AnswerCancelled;

		public static bool IsInitialized { get; private set; }

		public static void Init (Action onInitComplete, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp () { }

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
		{
			Console.WriteLine ("facebook share " + contentURL + " | " + contentTitle + " | " + contentDescription);
			callback (new Result ());
		}

		public static class Mobile
		{
			public static void AppInvite (Uri appLinkUrl, Uri previewImageUrl, Action<IAppInviteResult> callback)
			{
				Console.WriteLine ("facebook invite " + appLinkUrl);
				callback (new Result ());
			}
		}
	}
}
