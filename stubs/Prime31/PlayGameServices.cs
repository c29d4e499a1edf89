// Stand-in for the Prime31 Play Game Services plug-in (sign-in, leaderboards, achievements,
// sharing). A silent sign-in fails; the player's own sign-in (authenticate) signs in a local
// player. Prints one line for what would be sent or shown; results arrive at the start of the
// next frame, as the plug-in calls back.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		// The id of the player the stand-in signs in.
		const string LOCAL_PLAYER_ID = "local";

		static bool signedIn;

		public static void init(string clientId, bool option1, bool option2, bool option3)
		{
			Host.Print("play games init " + clientId);
		}

		// Where the service's toasts would show: nothing to show here.
		public static void setToastSettings(GPGToastPlacement placement)
		{
		}

		// Silent sign-in (no sign-in screen): it only keeps a player already signed in.
		public static void attemptSilentAuthentication()
		{
			Host.Print("play games silent sign-in");
			Host.NextFrame(() =>
			{
				if (signedIn) GPGManager.RaiseAuthenticationSucceeded(LOCAL_PLAYER_ID);
				else GPGManager.RaiseAuthenticationFailed("silent sign-in failed: no player signed in");
			});
		}

		// The player's sign-in screen: the local player signs in by the next frame.
		public static void authenticate()
		{
			Host.Print("play games sign-in " + LOCAL_PLAYER_ID);
			Host.NextFrame(() =>
			{
				signedIn = true;
				GPGManager.RaiseAuthenticationSucceeded(LOCAL_PLAYER_ID);
			});
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			string sent = "play games score " + leaderboardId + " " + score
				+ (string.IsNullOrEmpty(scoreTag) ? "" : " " + scoreTag);
			if (!signedIn)
			{
				Host.Print(sent + " not sent: not signed in");
				Host.NextFrame(() => GPGManager.RaiseSubmitScoreFailed(leaderboardId, "not signed in"));
				return;
			}
			Host.Print(sent);
			var result = new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", score } };
			Host.NextFrame(() => GPGManager.RaiseSubmitScoreSucceeded(leaderboardId, result));
		}

		public static void unlockAchievement(string achievementId, bool option)
		{
			string sent = "play games achievement " + achievementId;
			Host.Print(signedIn ? sent : sent + " not sent: not signed in");
		}

		public static void showLeaderboards()
		{
			Host.Print("play games leaderboards");
		}

		public static void showAchievements()
		{
			Host.Print("play games achievements");
		}

		// The share dialog, filled with the game's text and link; the post is shared by the next
		// frame (finishedSharingEvent with no error).
		public static void showShareDialog(string prefillText, string urlToShare)
		{
			Host.Print("play games share " + prefillText + " " + urlToShare);
			Host.NextFrame(() => GPGManager.RaiseFinishedSharing(null));
		}
	}
}
