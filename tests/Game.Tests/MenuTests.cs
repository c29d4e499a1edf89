/*
 * Each test hands a Run a semicolon-separated script of player commands (wait, tap, key, alert,
 * quit), then checks what the run printed, its last screen line and the saved prefs. Menu waits
 * out the splash, so most scripts start with it. The options test feeds the first run's prefs file
 * to a second run, so it can see the settings survive a restart. The social test instead drives
 * the game step by step through the InProcess base, so it can read the loop's button material
 * between taps.
 */
using Xunit;

// The start and the menu jobs, run from the start as a player runs them.
public class MenuTests : InProcess
{
	// The splash is over and the main menu has faded in.
	public const string Menu = "wait 5";

	[Fact]
	public void SplashEndsInTheMainMenu()
	{
		Run run = new Run("wait 10; quit");
		// Init must print before the silent sign-in; the check compares where each first appears
		// in the output.
		Assert.True(run.Output.IndexOf("play games init") < run.Output.IndexOf("play games silent sign-in"));
		Assert.Contains("music Audio/sweet_elixir_60_loop", run.Output);
		Assert.Equal("screen MAIN_STATE coins 0 score 0", run.Screen);
		Assert.Equal(1, run.Pref("first_launch"));
	}

	[Fact]
	public void OptionsAreSavedAndKeptForTheNextRun()
	{
		// The toggles are tapped on the credits screen, which the first tap opens; Escape then
		// returns to the main menu.
		Run run = new Run(Menu + "; tap buttonCreditsRenderer; wait 1; tap buttonMusicOnRenderer; wait 1; tap buttonSoundOnRenderer; wait 1; tap buttonHowToOnRenderer; wait 1; key Escape; wait 1");
		Assert.Contains("screen CREDITS_STATE", run.From("tap buttonCreditsRenderer", "tap buttonMusicOnRenderer"));
		// The tips toggle is the last tap, and sound was switched off before it, so no sound line
		// may follow it.
		Assert.DoesNotContain("sound ", run.From("tap buttonHowToOnRenderer"));
		Assert.Equal("screen MAIN_STATE coins 0 score 0", run.Screen);
		Assert.Equal(0, run.Pref("musicOn"));
		Assert.Equal(0, run.Pref("soundOn"));
		Assert.Equal(0, run.Pref("howToOn"));
		Assert.Equal(2, run.Pref("howTo15-show"));

		// The second run starts from the prefs the first run saved, so music stays silent until
		// its toggle is tapped back on.
		Run next = new Run(Menu + "; tap buttonCreditsRenderer; wait 1; tap buttonMusicOnRenderer; wait 1; tap buttonBack01Renderer; wait 1", run.PrefsFile);
		Assert.DoesNotContain("music ", next.From(Menu, "tap buttonMusicOnRenderer"));
		Assert.DoesNotContain("sound ", next.Output);
		Assert.Contains("music Audio/sweet_elixir_60_loop", next.From("tap buttonMusicOnRenderer"));
		Assert.Equal(1, next.Pref("musicOn"));
		Assert.Equal("screen MAIN_STATE coins 0 score 0", next.Screen);
	}

	[Fact]
	public void ClearDataAsksFirstThenResetsTheSettings()
	{
		// The first Clear Data is answered No and the second Clear, so the checks can tell a
		// refusal from a reset.
		Run run = new Run(Menu + "; tap buttonCreditsRenderer; wait 1; tap buttonMusicOnRenderer; wait 1; tap buttonClearDataRenderer; wait 1; alert No; wait 1; tap buttonClearDataRenderer; wait 1; alert Clear; wait 1");
		Assert.Contains("alert Clear Data: Do you really want to clear all the game's data? [Clear] [No]", run.From("tap buttonClearDataRenderer"));
		Assert.DoesNotContain("sound Audio/SFX/ui_show_title", run.From("alert No", "alert Clear"));
		string cleared = run.From("alert Clear");
		Assert.Contains("sound Audio/SFX/ui_show_title", cleared);
		Assert.Contains("music Audio/sweet_elixir_60_loop", cleared);
		Assert.Equal(-99, run.Pref("musicOn"));
		Assert.Equal(1, run.Pref("weapon0Level"));
		Assert.Equal(0, run.Pref("stage0State"));
		Assert.Equal(-1, run.Pref("stage1State"));
	}

	[Fact]
	public void QuitWithAdsOnShowsTheInterstitial()
	{
		Run run = new Run(Menu + "; tap buttonQuitRenderer; wait 1; key Escape; wait 1");
		// The interstitial shows for the quit button and again for Escape, and no quit alert
		// appears either time.
		Assert.Contains("appbrain interstitial", run.From("tap buttonQuitRenderer", "key Escape"));
		Assert.Contains("appbrain interstitial", run.From("key Escape"));
		Assert.DoesNotContain("alert Quit Game", run.Output);
		Assert.Equal("screen MAIN_STATE coins 0 score 0", run.Screen);
	}

	[Fact]
	public void MoreGamesShowsTheMoreAppsPage()
	{
		Run run = new Run(Menu + "; tap buttonMoreGamesRenderer; wait 1");
		Assert.Contains("chartboost more apps Default", run.From("tap buttonMoreGamesRenderer"));
	}

	// The social button's texture follows the signed-in state on the next main-menu entry.
	[Fact]
	public void SocialSignsInThenShowsTheBoards()
	{
		LoopHandler loop = LoadGame();
		Wait(5);
		Assert.Contains("review ", printed.ToString());
		Assert.Equal("UI/UserInterface_Menu/ui_ButtonSmall_G+", loop.buttonSocialGamingRenderer.sharedMaterial.mainTexture.name);
		// The first tap only signs in; the second, once signed in, opens the leaderboards and then
		// the achievements.
		Tap("buttonSocialGamingRenderer");
		Wait(1);
		Assert.Contains("play games sign-in local", printed.ToString());
		Assert.DoesNotContain("play games leaderboards", printed.ToString());
		Tap("buttonSocialGamingRenderer");
		Wait(1);
		Assert.Contains("play games leaderboards\nplay games achievements", printed.ToString());
		// Going to credits and back re-enters the main menu, and that is when the button texture
		// is swapped.
		Tap("buttonCreditsRenderer");
		Wait(1);
		Tap("buttonBack01Renderer");
		Wait(2);
		Assert.Equal("UI/UserInterface_Menu/ui_ButtonSmall_PlayGames", loop.buttonSocialGamingRenderer.sharedMaterial.mainTexture.name);
	}
}
