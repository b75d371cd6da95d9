/// <summary>
/// Forwards each screen name to the analytics instance to be logged.
/// </summary>
public static class AnalyticsService
{
	public static void Report (string screen)
	{
		GoogleAnalyticsV3.instance.LogScreen (screen);
	}
}
