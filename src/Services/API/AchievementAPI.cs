/*
 * Forwards an achievement id and its progress to a native function that is linked statically into
 * the app, as "__Internal" requires.
 */
using System.Runtime.InteropServices;

using UnityEngine;

namespace Services.API
{
	public class AchievementAPI : MonoBehaviour {
    
		[DllImport("__Internal")]
		private static extern void _UnlockAchievement(string achievementID, float progress);

		public static void UnlockAchievement(string achievementID, float progress)
		{
			_UnlockAchievement(achievementID, progress);
		}
	}
}
