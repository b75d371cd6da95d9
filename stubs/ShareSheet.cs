// Stand-in for the phone's share sheet: prints what would be shared.
using System;

public static class ShareSheet
{
	public static void Share (string title, string message, string imagePath) => Console.WriteLine ("share " + title + " | " + message + " | " + imagePath);
}
