// Stand-in for the Prime31 Play Game Services plug-in's event manager: the sign-in, score and
// sharing results the game subscribes to.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GPGManager
	{
		// The signed-in player's id.
		public static event Action<string> authenticationSucceededEvent;
		// An error message.
		public static event Action<string> authenticationFailedEvent;
#pragma warning disable CS0067 // never raised
		// Nothing raises it: the player never signs out here.
		public static event Action userSignedOutEvent;
#pragma warning restore CS0067
		// The leaderboard id and what was submitted ("leaderboardId", "score").
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		// The leaderboard id and an error message.
		public static event Action<string, string> submitScoreFailedEvent;
		// null when the post was shared, else an error message.
		public static event Action<string> finishedSharingEvent;

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			var handler = authenticationSucceededEvent;
			if (handler != null) handler(playerId);
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			var handler = authenticationFailedEvent;
			if (handler != null) handler(error);
		}

		internal static void RaiseSubmitScoreSucceeded(string leaderboardId, Dictionary<string, object> result)
		{
			var handler = submitScoreSucceededEvent;
			if (handler != null) handler(leaderboardId, result);
		}

		internal static void RaiseSubmitScoreFailed(string leaderboardId, string error)
		{
			var handler = submitScoreFailedEvent;
			if (handler != null) handler(leaderboardId, error);
		}

		internal static void RaiseFinishedSharing(string errorOrNull)
		{
			var handler = finishedSharingEvent;
			if (handler != null) handler(errorOrNull);
		}
	}
}
