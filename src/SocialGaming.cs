using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Everything in this class is static and shared by the whole process. The MonoBehaviour base gives
/// no per-instance state, and callers use the class name directly.
/// </summary>
[System.Serializable]
public class SocialGaming : MonoBehaviour {
	
	// Available state values
	[System.NonSerialized] public static int DISABLED = -1; // Leaderboards and achievements are disabled
	/// <summary>
	/// The state checks below rely on these values. DISABLED (-1) is tested first in every public
	/// entry point, so setting it turns all the other calls into no-ops.
	/// </summary>
	[System.NonSerialized] public static int DISCONNECTED = 0; // Disconnected = player must be authenticated
	[System.NonSerialized] public static int CONNECTING = 1; // Connecting to Game Center / Google+ Play Games in progress
	[System.NonSerialized] public static int CONNECTED = 2; // Connected = player is authenticated and ready to post leaderboard or achievement progression
	/// <summary>
	/// LOCAL is never assigned here, so it keeps the int default of 0, the same value as
	/// DISCONNECTED.
	/// </summary>
	[System.NonSerialized] public static int LOCAL;
	
	// Available social gaming platforms
	[System.NonSerialized] public static int NONE = -1; // No social gaming platform available
	/// <summary>
	/// Game Center is recognised but never acted on. Every method returns early for it before
	/// touching any service.
	/// </summary>
	[System.NonSerialized] public static int GAME_CENTER = 1; // iOS 
	[System.NonSerialized] public static int PLAY_GAMES = 2; // (Google+) Android
	
	// Currently available social gaming platform
	[System.NonSerialized] public static int platform = NONE;
	
	// Currently session state
	[System.NonSerialized] public static int state = DISCONNECTED;
	
	// Player idenfitifier
	[System.NonSerialized] public static string playerIdentifier = string.Empty;
	
	// Stage 01 score waiting to be posted
	[System.NonSerialized] public static int scoreStage01ToPost;
	
	// Leaderboards IDs
	[System.NonSerialized] public static string STAGE_01_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_01"; // 1ST CIRCLE 7 PLAYER
	/// <summary>
	/// Each stage has its own leaderboard key. PostScore compares against these strings to choose
	/// the Play Games leaderboard, so renaming one without updating that chain stops scores for
	/// that stage from being posted.
	/// </summary>
	[System.NonSerialized] public static string STAGE_02_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_02"; // 1ST CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_03_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_03"; // 2ND CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_04_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_04"; // 2ND CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_05_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_05"; // 3RD CIRCLE 7 PLAYER 
	[System.NonSerialized] public static string STAGE_06_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_06"; // 3RD CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_07_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_07"; // 4TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_08_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_08"; // 4TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_09_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_09"; // 5TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_10_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_10"; // 5TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_11_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_11"; // 6TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_12_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_12"; // 6TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_13_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_13"; // 7TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_14_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_14"; // 7TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_15_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_15"; // 8TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_16_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_16"; // 8TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_17_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_17"; // 9TH CIRCLE 7 PLAYER 
	[System.NonSerialized] public static string STAGE_18_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_18"; // 9TH CIRCLE MACHINE
	[System.NonSerialized] public static string STAGE_19_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_19"; // 10TH CIRCLE 7 PLAYER
	[System.NonSerialized] public static string STAGE_20_HIGHSCORES_LB_ID = "devilslayergun_leaderboard_20"; // 10TH CIRCLE MACHINE
	
	// Achievements IDs
	[System.NonSerialized] public static int ACHIEVEMENTS_COUNT = 20;
	
	/// <summary>
	/// These IDs form the local storage keys, combined with the player identifier as
	/// "&lt;playerIdentifier&gt;-&lt;id&gt;". For example, user "42" and stage 01 give the key
	/// "42-devilslayergun_stage_01". Changing an ID orphans progress already saved under the old
	/// key.
	/// </summary>
	[System.NonSerialized] public static string STAGE_PERFECT_01_ACH_ID = "devilslayergun_stage_01"; // 1ST CIRCLE - SUPERB !
	[System.NonSerialized] public static string STAGE_PERFECT_02_ACH_ID = "devilslayergun_stage_02"; // 2ND CIRCLE - AWESOME !
	[System.NonSerialized] public static string STAGE_PERFECT_03_ACH_ID = "devilslayergun_stage_03"; // 3RD CIRCLE - GREAT ROLL !
	[System.NonSerialized] public static string STAGE_PERFECT_04_ACH_ID = "devilslayergun_stage_04"; // 4TH CIRCLE - FABULOUS !
	[System.NonSerialized] public static string STAGE_PERFECT_05_ACH_ID = "devilslayergun_stage_05"; // 5TH CIRCLE - HOT !
	[System.NonSerialized] public static string STAGE_PERFECT_06_ACH_ID = "devilslayergun_stage_06"; // 6TH CIRCLE - WONDERFUL !
	[System.NonSerialized] public static string STAGE_PERFECT_07_ACH_ID = "devilslayergun_stage_07"; // 7TH CIRCLE - 7 AGAIN !
	[System.NonSerialized] public static string STAGE_PERFECT_08_ACH_ID = "devilslayergun_stage_08"; // 8TH CIRCLE - BEAUTIFUL
	[System.NonSerialized] public static string STAGE_PERFECT_09_ACH_ID = "devilslayergun_stage_09"; // 9TH CIRCLE - GREAT JOB !
	[System.NonSerialized] public static string STAGE_PERFECT_10_ACH_ID = "devilslayergun_stage_10"; // 10TH CIRCLE - GREAT JOB !
	[System.NonSerialized] public static string STAGE_PERFECT_11_ACH_ID = "devilslayergun_stage_11"; // 11TH CIRCLE - NICE !
	[System.NonSerialized] public static string STAGE_PERFECT_12_ACH_ID = "devilslayergun_stage_12"; // 12TH CIRCLE - SUPERB !
	[System.NonSerialized] public static string STAGE_PERFECT_13_ACH_ID = "devilslayergun_stage_13"; // 13TH CIRCLE - FUN - GAME !
	[System.NonSerialized] public static string STAGE_PERFECT_14_ACH_ID = "devilslayergun_stage_14"; // 14TH CIRCLE - 3 TIMES A CHARM !
	[System.NonSerialized] public static string STAGE_PERFECT_15_ACH_ID = "devilslayergun_stage_15"; // 15TH CIRCLE - GEAX UP TO 5TH !!
	[System.NonSerialized] public static string STAGE_PERFECT_16_ACH_ID = "devilslayergun_stage_16"; // 16TH CIRCLE GEAX UP TO 10TH !!
	[System.NonSerialized] public static string STAGE_PERFECT_17_ACH_ID = "devilslayergun_stage_17"; // 17TH CIRCLE - FELLOW - YOU DID IT !
	[System.NonSerialized] public static string STAGE_PERFECT_18_ACH_ID = "devilslayergun_stage_18"; // 18TH CIRCLE - FANTASTIC !
	[System.NonSerialized] public static string STAGE_PERFECT_19_ACH_ID = "devilslayergun_stage_19"; // 19TH CIRCLE - FAST FORTUNE !
	[System.NonSerialized] public static string STAGE_PERFECT_20_ACH_ID = "devilslayergun_stage_20"; // 20TH CIRCLE - FAST FORTUNE !
	
	// Achievements states (0 = locked, 1 = unlocked)
	[System.NonSerialized] public static int STAGE_PERFECT_01;
	/// <summary>
	/// Each flag is either 0 (locked) or 1 (unlocked). It is loaded from PlayerPrefs on
	/// authentication and set to 1 only in UpdateSocialGaming.
	/// </summary>
	[System.NonSerialized] public static int STAGE_PERFECT_02;
	[System.NonSerialized] public static int STAGE_PERFECT_03;
	[System.NonSerialized] public static int STAGE_PERFECT_04;
	[System.NonSerialized] public static int STAGE_PERFECT_05;
	[System.NonSerialized] public static int STAGE_PERFECT_06;
	[System.NonSerialized] public static int STAGE_PERFECT_07;
	[System.NonSerialized] public static int STAGE_PERFECT_08;
	[System.NonSerialized] public static int STAGE_PERFECT_09;
	[System.NonSerialized] public static int STAGE_PERFECT_10;
	[System.NonSerialized] public static int STAGE_PERFECT_11;
	[System.NonSerialized] public static int STAGE_PERFECT_12;
	[System.NonSerialized] public static int STAGE_PERFECT_13;
	[System.NonSerialized] public static int STAGE_PERFECT_14;
	[System.NonSerialized] public static int STAGE_PERFECT_15;
	[System.NonSerialized] public static int STAGE_PERFECT_16;
	[System.NonSerialized] public static int STAGE_PERFECT_17;
	[System.NonSerialized] public static int STAGE_PERFECT_18;
	[System.NonSerialized] public static int STAGE_PERFECT_19;
	[System.NonSerialized] public static int STAGE_PERFECT_20;
	
	/// <summary>
	/// The condition has an empty body, so this method has no effect on any platform.
	/// </summary>
	public static void UnloadUnusedGameAssets() {
		if ((platform == GAME_CENTER) && (state == DISABLED)) {
		} // End of if ((platform == GAME_CENTER) && (state == DISABLED)) {...
	} // End of void UnloadUnusedGameAssets() {...
	
	// Init PlayGameServices
	public static void InitGameSession(int ptf) {
		// Clean
		playerIdentifier = string.Empty;
		
		// Game Center ?
		if (ptf == GAME_CENTER) return;
		
		// ANDROID ?
		if (ptf == PLAY_GAMES) {
			
			// Set platform
			platform = ptf;
			
			// Set state
			state = DISCONNECTED;
			
			// Add events handlers
			GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
			// Handlers are attached with +=, so every call of InitGameSession adds one more
			// subscription and each event then runs its handler once per call made.
			GPGManager.userSignedOutEvent += UserSignedOutEvent;
			GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
		    GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
		    GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;
			
			// Init PlayGames
			PlayGameServices.init("YOUR_PLAY_GAMES_CLIENT_ID", true, false, true); // with or without popupsForAchievements
			// Toasts are placed at the top of the screen.
			PlayGameServices.setToastSettings(GPGToastPlacement.Top); // Toasts displayed at the top
			
			// Silent authentication, once the service is initialised
			SilentPlayerAuthentication();
			
			// If necessary
			if (state != CONNECTED) state = CONNECTING;
			
			// Go !
			return;
			
		} // End of if (ptf == PLAY_GAMES) {...

		// System not detected nor supported
		platform = NONE;
		// An unknown platform ends here. Pairing NONE with DISABLED makes every later entry point
		// return immediately.
		state = DISABLED;
		
	} // End of public static void InitGameSession(int ptf) {...
	
	// Called everytime the player has successfully authenticated with GameCenter
	public static void PlayerAuthenticatedEvent() {
		// Set state
		state = CONNECTED;
		// Load achievements in variables
		STAGE_PERFECT_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_01_ACH_ID,0);
		// The loads use whatever playerIdentifier currently holds, because this handler does not
		// set it. With an empty identifier, the keys start with "-".
		STAGE_PERFECT_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_02_ACH_ID,0);
		STAGE_PERFECT_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_03_ACH_ID,0);
		STAGE_PERFECT_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_04_ACH_ID,0);
		STAGE_PERFECT_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_05_ACH_ID,0);
		STAGE_PERFECT_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_06_ACH_ID,0);
		STAGE_PERFECT_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_07_ACH_ID,0);
		STAGE_PERFECT_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_08_ACH_ID,0);
		STAGE_PERFECT_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_09_ACH_ID,0);
		STAGE_PERFECT_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_10_ACH_ID,0);
		STAGE_PERFECT_11 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_11_ACH_ID,0);
		STAGE_PERFECT_12 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_12_ACH_ID,0);
		STAGE_PERFECT_13 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_13_ACH_ID,0);
		STAGE_PERFECT_14 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_14_ACH_ID,0);
		STAGE_PERFECT_15 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_15_ACH_ID,0);
		STAGE_PERFECT_16 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_16_ACH_ID,0);
		STAGE_PERFECT_17 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_17_ACH_ID,0);
		STAGE_PERFECT_18 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_18_ACH_ID,0);
		STAGE_PERFECT_19 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_19_ACH_ID,0);
		STAGE_PERFECT_20 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_20_ACH_ID,0);
	} // End of public static void PlayerAuthenticatedEvent() {...
	
	// Called when no player is logged in
	public static void PlayerLoggedOutEvent() {
		// Clean
		playerIdentifier = string.Empty;
		// Notify state
		state = DISCONNECTED;
	} // End of public static void PlayerLoggedOutEvent() {...
	
	// Called when the local player fails to authenticate with GameCenter
	public static void PlayerFailedToAuthenticateEvent(string error) {
		// Notify state
		state = DISCONNECTED;
	} // End of public static void PlayerFailedToAuthenticateEvent(string error) {...
	
	// Called when the leaderboard score is reported successfully
	public static void ReportScoreFinishedEvent(string leaderBoardId) {
		
		// Only care about stage 01 here
		if (leaderBoardId == STAGE_01_HIGHSCORES_LB_ID) {
		} // End of if (leaderBoardId == STAGE_01_HIGHSCORES_LB_ID) {...

		// Both branches do nothing, so a successful report has no effect on scoreStage01ToPost or
		// the state.
		return; // Done here
	} // End of public static void ReportScoreFinishedEvent(string leaderBoardId) {...
	
	// Called when the leaderboard score failed to be reported
	public static void ReportScoreFailedEvent(string error) {
		// We will try again later
		if (scoreStage01ToPost > 0) {} // OK
	} // End of public static void ReportScoreFailedEvent(string error) {...

	// Called when the achievement is reported successfully
	public static void ReportAchievementFinishedEvent(string id) {} // OK
	
	// Called when the local player successfully authenticates with Play Games Services (Google+ Play Games)
	public static void AuthenticationSucceededEvent(string user_id) {
		// Reset
		state = CONNECTED;
		
		// Set player identsifier
		playerIdentifier = user_id;
		
		// Load achievements in variables
		STAGE_PERFECT_01 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_01_ACH_ID,0);
		// playerIdentifier must be assigned before these loads, since it prefixes every key.
		// Loading first would read another player's, or the empty player's, flags. A key that is
		// missing reads as 0, so a new player starts with everything locked.
		STAGE_PERFECT_02 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_02_ACH_ID,0);
		STAGE_PERFECT_03 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_03_ACH_ID,0);
		STAGE_PERFECT_04 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_04_ACH_ID,0);
		STAGE_PERFECT_05 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_05_ACH_ID,0);
		STAGE_PERFECT_06 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_06_ACH_ID,0);
		STAGE_PERFECT_07 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_07_ACH_ID,0);
		STAGE_PERFECT_08 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_08_ACH_ID,0);
		STAGE_PERFECT_09 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_09_ACH_ID,0);
		STAGE_PERFECT_10 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_10_ACH_ID,0);
		STAGE_PERFECT_11 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_11_ACH_ID,0);
		STAGE_PERFECT_12 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_12_ACH_ID,0);
		STAGE_PERFECT_13 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_13_ACH_ID,0);
		STAGE_PERFECT_14 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_14_ACH_ID,0);
		STAGE_PERFECT_15 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_15_ACH_ID,0);
		STAGE_PERFECT_16 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_16_ACH_ID,0);
		STAGE_PERFECT_17 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_17_ACH_ID,0);
		STAGE_PERFECT_18 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_18_ACH_ID,0);
		STAGE_PERFECT_19 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_19_ACH_ID,0);
		STAGE_PERFECT_20 = PlayerPrefs.GetInt(playerIdentifier + "-" + STAGE_PERFECT_20_ACH_ID,0);

		// Go !
		return;

	} // End of public static void AuthenticationSucceededEvent(string user_id) {...
	
	// Called when the user signed out of Google Play services
	public static void UserSignedOutEvent() {
		// Clean
		playerIdentifier = string.Empty;
		// Notify state
		state = DISCONNECTED;
	} // End of public static void UserSignedOutEvent() {...
	
	// Called when a authentication attempt fails
	public static void AuthenticationFailedEvent(string error) {
		// Notify state
		state = DISCONNECTED;
	} // End of public static void AuthenticationFailedEvent(string error) {...
	
	// Called when a score is successfully submitted to a leaderboard. Includes extra info with the leaderboardId, new high score and if the submitted score
	// is the players last on this leaderboard. newBest value is only valid if score improved according to leaderboard settings or lastScoreOnLeaderboard is true,
	// otherwise it may still contain a value that should be ignored.
	public static void SubmitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> dict) {} // OK
	
	// Called when a score fails to be submitted to a leaderboard
	public static void SubmitScoreFailedEvent(string leaderboardId, string error) {} // OK
	
	///////////////////////
	// USER INTERACTIONS //
	///////////////////////
	
	// Displays the authentication screen
	public static void AuthenticatePlayer() {
		// OK ?
		if (state == DISABLED) return;
		
		// Game Center ?
		if (platform == GAME_CENTER) return;
		
		// Android ?
		if (platform == PLAY_GAMES) {
			// Authenticate player if not yet done
			if (! PlayGameServices.isSignedIn()) {
				// authenticate() returns before sign-in completes. The result arrives through
				// AuthenticationSucceededEvent or AuthenticationFailedEvent, which set CONNECTED
				// or DISCONNECTED.
				PlayGameServices.authenticate();
				// If necessary
				if (state != CONNECTED) state = CONNECTING;
			} // End of if (! PlayGameServices.isSignedIn()) {...
			// If the player is already signed in, nothing is requested and the state is left as it
			// is.
			return;
		} // End of if (platform == PLAY_GAMES) {...

		// Reached only for platform NONE. State DISABLED has already returned above.
		return; // No more OS supported
	} // End of public static void AuthenticatePlayer() {...
	
	// Performs silent authentication to the social gaming platform
	public static void SilentPlayerAuthentication() {
		// OK ?
		if (state == DISABLED) return;
		
		// Game Center ?
		if (platform == GAME_CENTER) return;

		// Android ?
		if (platform == PLAY_GAMES) {
			// Authenticate player if not yet done
			if (! PlayGameServices.isSignedIn()) {
				// Same flow as AuthenticatePlayer, but uses the silent attempt, which is meant not
				// to show the sign-in screen. The outcome still arrives through the same event
				// handlers.
				PlayGameServices.attemptSilentAuthentication();
				// If necessary
				if (state != CONNECTED) state = CONNECTING;
			} // End of if (! PlayGameServices.isSignedIn()) {...
			// Returning here keeps the Play Games branch from falling through to the
			// unsupported-platform return.
			return;
		} // End of if (platform == PLAY_GAMES) {...

		// Reached only for platform NONE.
		return; // No more OS supported
	} // End of public static void SilentPlayerAuthentication() {...
	
	// Displays the leaderboard screen
	public static void ShowLeaderboards() {
		
		// OK ?
		if (state == DISABLED) return;
		
		// Game Center ?
		if (platform == GAME_CENTER) return;
		
		// Android ?
		if (platform == PLAY_GAMES) {
			// Show Leaderboards if authenticated else authenticate
			if (PlayGameServices.isSignedIn()) PlayGameServices.showLeaderboards();
			else {
				// After this call, the isSignedIn check below only shows the leaderboards if
				// sign-in already completed by the time authenticate() returns. Otherwise the
				// player must open the screen again once connected.
				PlayGameServices.authenticate();
				// If necessary
				if (state != CONNECTED) state = CONNECTING;
				// Show
				if (PlayGameServices.isSignedIn()) PlayGameServices.showLeaderboards();
			} // End of if (PlayGameServices.isSignedIn()) {...else {...
			// The state is only raised to CONNECTING and never lowered here. A CONNECTED state
			// stays as it was.
			return;
		} // End of if (platform == PLAY_GAMES) {...

		// Reached only for platform NONE.
		return; // No more OS supported
	} // End of public static void ShowLeaderboards() {...
	
	// Displays the achievements screen
	public static void ShowAchievements() {
		
		// OK ?
		if (state == DISABLED) return;

		// Game Center ?
		if (platform == GAME_CENTER) return;

		// Android ?
		if (platform == PLAY_GAMES) {
			// Show Achievements if authenticated else nothing to do
			if (PlayGameServices.isSignedIn()) PlayGameServices.showAchievements();
			// Unlike ShowLeaderboards, a signed-out player gets no authentication prompt here. The
			// call simply does nothing.
			return;
		} // End of if (platform == PLAY_GAMES) {...
		
		// Reached only for platform NONE.
		return; // No more OS supported
	} // End of public static void ShowAchievements() {...

	////////////////////////////////////////
	// CHECKS PLAYER IS STILL CONNECTED ? //
	////////////////////////////////////////
	
	public static bool IsPlayerAuthenticated() {
		// OK ?
		if (state == DISABLED) return false;
		
		// Game Center ?
		if (platform == GAME_CENTER) return false;
		
		// Android ?
		if (platform == PLAY_GAMES) return PlayGameServices.isSignedIn();
		
		// Game so far so good
		return false;
	} // End of public static bool IsPlayerAuthenticated() {...

	////////////////////////////////
	// CLEARS GAMING SESSION INFO //
	////////////////////////////////
	
	public static void ClearSocialGamingData() {
		
		// OK ?
		if (state == DISABLED) return;

		// Game Center ?
		if (platform == GAME_CENTER) scoreStage01ToPost = 0; else if (platform == PLAY_GAMES) {} // No more unlock achievements on PlayGamePlatform
		
		// Reset achievements officially
		STAGE_PERFECT_01 = 0;
		// Only the in-memory flags are cleared. The PlayerPrefs entries stay, so the next
		// authentication event loads the stored values again, and the online unlocks are
		// untouched.
		STAGE_PERFECT_02 = 0;
		STAGE_PERFECT_03 = 0;
		STAGE_PERFECT_04 = 0;
		STAGE_PERFECT_05 = 0;
		STAGE_PERFECT_06 = 0;
		STAGE_PERFECT_07 = 0;
		STAGE_PERFECT_08 = 0;
		STAGE_PERFECT_09 = 0;
		STAGE_PERFECT_10 = 0;
		STAGE_PERFECT_11 = 0;
		STAGE_PERFECT_12 = 0;
		STAGE_PERFECT_13 = 0;
		STAGE_PERFECT_14 = 0;
		STAGE_PERFECT_15 = 0;
		STAGE_PERFECT_16 = 0;
		STAGE_PERFECT_17 = 0;
		STAGE_PERFECT_18 = 0;
		STAGE_PERFECT_19 = 0;
		STAGE_PERFECT_20 = 0;
	} // End of public static void ClearSocialGamingData() {...

	/////////////////////
	// UPDATING SCORES //
	/////////////////////
	
	// Updates scoreboard if the player is authenticated
	public static void PostScore(int score, string leaderboardID) {

		// OK ?
		if (state == DISABLED) return;
		
		// Game Center ?
		if (platform == GAME_CENTER) return;
		
		// Android ?
		if ((platform == PLAY_GAMES) && (PlayGameServices.isSignedIn())) {
			// The game-side leaderboard key is translated into the Play Games leaderboard ID here.
			// An ID that matches none of the twenty branches submits nothing. Scores go out only
			// while isSignedIn() is true.
			if (leaderboardID == STAGE_01_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQFQ", score, string.Empty); // CIRCLE 1 KING !
			else if (leaderboardID == STAGE_02_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQFg", score, string.Empty); // MY 1 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_03_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQFw", score, string.Empty); // CIRCLE 2 KING !
			else if (leaderboardID == STAGE_04_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQGA", score, string.Empty); // MY 2 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_05_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQGQ", score, string.Empty); // CIRCLE 3 KING !
			else if (leaderboardID == STAGE_06_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQGg", score, string.Empty); // MY 3 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_07_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQGw", score, string.Empty); // CIRCLE 4 KING !
			else if (leaderboardID == STAGE_08_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQHA", score, string.Empty); // MY 4 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_09_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQHQ", score, string.Empty); // CIRCLE 5 KING !
			else if (leaderboardID == STAGE_10_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQHg", score, string.Empty); // MY 5 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_11_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQHw", score, string.Empty); // CIRCLE 6 KING !
			else if (leaderboardID == STAGE_12_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQIA", score, string.Empty); // MY 6 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_13_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQIQ", score, string.Empty); // CIRCLE 7 KING !
			else if (leaderboardID == STAGE_14_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQIg", score, string.Empty); // MY 7 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_15_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQIw", score, string.Empty); // CIRCLE 8 KING !
			else if (leaderboardID == STAGE_16_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQJA", score, string.Empty); // MY 8 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_17_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQJQ", score, string.Empty); // CIRCLE 9 KING !
			else if (leaderboardID == STAGE_18_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQJg", score, string.Empty); // MY 9 CIRCLE CHAMP !
			else if (leaderboardID == STAGE_19_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQJw", score, string.Empty); // CIRCLE 10 KING !
			else if (leaderboardID == STAGE_20_HIGHSCORES_LB_ID) PlayGameServices.submitScore("CgkIjr7wuI8fEAIQKA", score, string.Empty); // MY 10 CIRCLE CHAMP !  
			// Results come back asynchronously through SubmitScoreSucceededEvent or
			// SubmitScoreFailedEvent, and both are empty.
			return;
		} // End of if ((platform == PLAY_GAMES) && (PlayGameServices.isSignedIn())) {...

		// Reached when the platform is NONE or the player is not signed in. The score is not
		// stored for a later retry.
		return; // No more OS supported
	} // End of public static void PostScore(int score, string leaderboardID) {...

	//////////////////////////////
	// UPDATES SCORES & STUFFS  //
	//////////////////////////////
		
	// Flushes all the achievement changes that have been made and sends them to Game Center
	public static void FlushAchievements() {
		
		// OK ?
		if (state == DISABLED) return;

		// Game Center ?
		if (platform == GAME_CENTER) {} // No more ReportAchievement()
		
	} // End of public static void FlushAchievements() {...
	
	// Checks connection to Google Plus Play Games
	public static bool CheckConnectionToGooglePlus() {
		// OK ?
		if (state == DISABLED) return false;
		// Player signed in ?
		if (! PlayGameServices.isSignedIn()) {
			// Player is signed out
			UserSignedOutEvent();
			// This asks the service directly instead of trusting the cached state. A lost session
			// is pushed into the class state through UserSignedOutEvent, which clears the
			// identifier and sets DISCONNECTED. It does not check which platform is active.
			return false;
		} // End of if (! PlayGameServices.isSignedIn()) {...
		// Go !
		return true;
	} // End of public static bool CheckConnectionToGooglePlus() {...

	// Returns achievement count
	public static int GetUnlockedAchievementsCount() {
		// OK ?
		if (state == DISABLED) return 0;
		
		// Local count
		int cc = 0;
		
		// Count achievements
		if (STAGE_PERFECT_01 > 0) cc++;
		// Only values above 0 count, so the result is in the range 0 to ACHIEVEMENTS_COUNT (20).
		// Any positive stored value counts once.
		if (STAGE_PERFECT_02 > 0) cc++;
		if (STAGE_PERFECT_03 > 0) cc++;
		if (STAGE_PERFECT_04 > 0) cc++;
		if (STAGE_PERFECT_05 > 0) cc++;
		if (STAGE_PERFECT_06 > 0) cc++;
		if (STAGE_PERFECT_07 > 0) cc++;
		if (STAGE_PERFECT_08 > 0) cc++;
		if (STAGE_PERFECT_09 > 0) cc++;
		if (STAGE_PERFECT_10 > 0) cc++;
		if (STAGE_PERFECT_11 > 0) cc++;
		if (STAGE_PERFECT_12 > 0) cc++;
		if (STAGE_PERFECT_13 > 0) cc++;
		if (STAGE_PERFECT_14 > 0) cc++;
		if (STAGE_PERFECT_15 > 0) cc++;
		if (STAGE_PERFECT_16 > 0) cc++;
		if (STAGE_PERFECT_17 > 0) cc++;
		if (STAGE_PERFECT_18 > 0) cc++;
		if (STAGE_PERFECT_19 > 0) cc++;
		if (STAGE_PERFECT_20 > 0) cc++;
		
		// Go !
		return cc;
	} // End of public static int GetUnlockedAchievementsCount() {...
	
	// Unlocks achievements for every completed mission not yet rewarded
	public static void UpdateSocialGaming() {
		// OK ?
		if ((state == DISABLED) || (state == DISCONNECTED)) return;
		
		// Stage 01
		if ((STAGE_PERFECT_01 == 0) && (LoopHandler.missionsGlobalStatus[0] == 1)) {
			// The flag is set and saved before the unlock call. A stage whose flag is already 1
			// never enters this block again, so each achievement is sent at most once per stored
			// key. missionsGlobalStatus is indexed by stage number minus one, so it needs at least
			// 20 entries, and the value 1 marks a completed stage.
			STAGE_PERFECT_01 = 1;
			// Saved under the current player's key so progress is kept per account. If
			// playerIdentifier is empty at this point, the flag lands under a key starting with
			// "-".
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_01_ACH_ID, STAGE_PERFECT_01);
			// The local unlock and save happen on every platform. Only the online unlock depends
			// on Play Games.
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQAQ", true);
		} // End of if ((STAGE_PERFECT_01 == 0) && ...
		
		// Stage 02
		if ((STAGE_PERFECT_02 == 0) && (LoopHandler.missionsGlobalStatus[1] == 1)) {
			// Same pattern as stage 01, using index 1, which is stage 02.
			STAGE_PERFECT_02 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_02_ACH_ID, STAGE_PERFECT_02);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQAg", true);
		} // End of if ((STAGE_PERFECT_02 == 0) && ...
		
		// Stage 03
		if ((STAGE_PERFECT_03 == 0) && (LoopHandler.missionsGlobalStatus[2] == 1)) {
			STAGE_PERFECT_03 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_03_ACH_ID, STAGE_PERFECT_03);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQAw", true);
		} // End of if ((STAGE_PERFECT_03 == 0) && ...
		
		// Stage 04
		if ((STAGE_PERFECT_04 == 0) && (LoopHandler.missionsGlobalStatus[3] == 1)) {
			STAGE_PERFECT_04 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_04_ACH_ID, STAGE_PERFECT_04);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQBA", true);
		} // End of if ((STAGE_PERFECT_04 == 0) && ...
		
		// Stage 05
		if ((STAGE_PERFECT_05 == 0) && (LoopHandler.missionsGlobalStatus[4] == 1)) {
			STAGE_PERFECT_05 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_05_ACH_ID, STAGE_PERFECT_05);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQBQ", true);
		} // End of if ((STAGE_PERFECT_05 == 0) && ...
		
		// Stage 06
		if ((STAGE_PERFECT_06 == 0) && (LoopHandler.missionsGlobalStatus[5] == 1)) {
			// Index 5 corresponds to stage 06. The offset of one holds for all twenty blocks.
			STAGE_PERFECT_06 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_06_ACH_ID, STAGE_PERFECT_06);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQBg", true);
		} // End of if ((STAGE_PERFECT_06 == 0) && ...
		
		// Stage 07
		if ((STAGE_PERFECT_07 == 0) && (LoopHandler.missionsGlobalStatus[6] == 1)) {
			STAGE_PERFECT_07 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_07_ACH_ID, STAGE_PERFECT_07);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQBw", true);
		} // End of if ((STAGE_PERFECT_07 == 0) && ...
		
		// Stage 08
		if ((STAGE_PERFECT_08 == 0) && (LoopHandler.missionsGlobalStatus[7] == 1)) {
			STAGE_PERFECT_08 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_08_ACH_ID, STAGE_PERFECT_08);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQCA", true);
		} // End of if ((STAGE_PERFECT_08 == 0) && ...
		
		// Stage 09
		if ((STAGE_PERFECT_09 == 0) && (LoopHandler.missionsGlobalStatus[8] == 1)) {
			STAGE_PERFECT_09 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_09_ACH_ID, STAGE_PERFECT_09);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQCQ", true);
		} // End of if ((STAGE_PERFECT_09 == 0) && ...
		
		// Stage 10
		if ((STAGE_PERFECT_10 == 0) && (LoopHandler.missionsGlobalStatus[9] == 1)) {
			// Index 9 corresponds to stage 10.
			STAGE_PERFECT_10 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_10_ACH_ID, STAGE_PERFECT_10);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQCg", true);
		} // End of if ((STAGE_PERFECT_10 == 0) && ...
		
		// Stage 11
		if ((STAGE_PERFECT_11 == 0) && (LoopHandler.missionsGlobalStatus[10] == 1)) {
			STAGE_PERFECT_11 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_11_ACH_ID, STAGE_PERFECT_11);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQCw", true);
		} // End of if ((STAGE_PERFECT_11 == 0) && ...
		
		// Stage 12
		if ((STAGE_PERFECT_12 == 0) && (LoopHandler.missionsGlobalStatus[11] == 1)) {
			STAGE_PERFECT_12 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_12_ACH_ID, STAGE_PERFECT_12);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQDA", true);
		} // End of if ((STAGE_PERFECT_12 == 0) && ...
		
		// Stage 13
		if ((STAGE_PERFECT_13 == 0) && (LoopHandler.missionsGlobalStatus[12] == 1)) {
			STAGE_PERFECT_13 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_13_ACH_ID, STAGE_PERFECT_13);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQDQ", true);
		} // End of if ((STAGE_PERFECT_13 == 0) && ...
		
		// Stage 14
		if ((STAGE_PERFECT_14 == 0) && (LoopHandler.missionsGlobalStatus[13] == 1)) {
			STAGE_PERFECT_14 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_14_ACH_ID, STAGE_PERFECT_14);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQDg", true);
		} // End of if ((STAGE_PERFECT_14 == 0) && ...
		
		// Stage 15
		if ((STAGE_PERFECT_15 == 0) && (LoopHandler.missionsGlobalStatus[14] == 1)) {
			STAGE_PERFECT_15 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_15_ACH_ID, STAGE_PERFECT_15);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQDw", true);
		} // End of if ((STAGE_PERFECT_15 == 0) && ...
		
		// Stage 16
		if ((STAGE_PERFECT_16 == 0) && (LoopHandler.missionsGlobalStatus[15] == 1)) {
			STAGE_PERFECT_16 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_16_ACH_ID, STAGE_PERFECT_16);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQEA", true);
		} // End of if ((STAGE_PERFECT_16 == 0) && ...
		
		// Stage 17
		if ((STAGE_PERFECT_17 == 0) && (LoopHandler.missionsGlobalStatus[16] == 1)) {
			STAGE_PERFECT_17 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_17_ACH_ID, STAGE_PERFECT_17);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQEQ", true);
		} // End of if ((STAGE_PERFECT_17 == 0) && ...
		
		// Stage 18
		if ((STAGE_PERFECT_18 == 0) && (LoopHandler.missionsGlobalStatus[17] == 1)) {
			STAGE_PERFECT_18 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_18_ACH_ID, STAGE_PERFECT_18);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQEg", true);
		} // End of if ((STAGE_PERFECT_18 == 0) && ...
		
		// Stage 19
		if ((STAGE_PERFECT_19 == 0) && (LoopHandler.missionsGlobalStatus[18] == 1)) {
			STAGE_PERFECT_19 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_19_ACH_ID, STAGE_PERFECT_19);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQEw", true);
		} // End of if ((STAGE_PERFECT_19 == 0) && ...
		
		// Stage 20
		if ((STAGE_PERFECT_20 == 0) && (LoopHandler.missionsGlobalStatus[19] == 1)) {
			// Index 19 corresponds to stage 20, the last entry that is read from
			// missionsGlobalStatus.
			STAGE_PERFECT_20 = 1;
			PlayerPrefs.SetInt(playerIdentifier + "-" + STAGE_PERFECT_20_ACH_ID, STAGE_PERFECT_20);
			if (platform == PLAY_GAMES) PlayGameServices.unlockAchievement("CgkIjr7wuI8fEAIQFA", true);
		} // End of if ((STAGE_PERFECT_20 == 0) && ...
		
	} // End of public static void UpdateSocialGaming() {...
	
} // End of public class SocialGaming : MonoBehaviour {...
