using System.Linq;
using UnityEngine;
using Xunit;

// The play jobs, run from the start as a player runs them. A blank stage has no enemies: its one
// empty station ends two input frames after play begins, so the play commands land there.
public class PlayTests : InProcess
{
	// Tips off (each tip pauses play), stage 1 from the stage select, then Play.
	const string Play = MenuTests.Menu + "; tap buttonCreditsRenderer; wait 1; tap buttonHowToOnRenderer; wait 1; tap buttonBack01Renderer; wait 2; tap buttonStartRenderer; wait 1; tap buttonStagesBlock01Renderer[0]; wait 2; tap buttonPlayRenderer";
	// Up to the first frame in which the stage runs.
	const string Running = Play + "; wait 2.5667";

	[Fact]
	public void StageOneIsPlayedToTheEndAndSaved()
	{
		Run run = new Run(Play + "; wait 6");
		string played = run.From("tap buttonPlayRenderer");
		Assert.Contains("admob banner YOUR_ADMOB_BANNER_ID_ANDROID phone_320x50 BottomCenter", played);
		Assert.Contains("admob interstitial YOUR_ADMOB_INTERSTITIAL_ID_ANDROID", played);
		Assert.Contains("text textStartStage: Stage 01", played);
		Assert.Contains("music Audio/", played);
		Assert.Contains("text textStatTotalScore: Total Score: 0 pts", played);
		Assert.Contains("text textGameOver: Stage Completed!", played);
		Assert.Equal("screen GAMEOVER_STATE coins 0 score 0", run.Screen);
		Assert.Equal(1, run.Pref("stage0State"));
		Assert.Equal(0, run.Pref("stage1State"));
		Assert.Equal(0, run.Pref("availableCoins"));
	}

	// The sight prefab, whose SightHandler carries out shots, reloads and switches, is the scene's
	// (the rules tests build one); the blank one has none, so here the HUD keys reach the loop,
	// which hands the requests to PlayerHandler.
	[Fact]
	public void HudKeysAreTakenDuringPlay()
	{
		Run run = new Run(Running + "; key W; key M; wait 1");
		Assert.Contains("sound Audio/SFX/ui_wpn_switch", run.From("key W", "key M"));
		Assert.Contains("sound Audio/SFX/ui_button_special_pressed", run.From("key M"));
	}

	[Fact]
	public void PauseStopsPlayUntilResumeOrMenu()
	{
		Run resumed = new Run(Running + "; tap buttonPauseRenderer; wait 2; tap buttonResume01Renderer; wait 3");
		Assert.Contains("screen PAUSE_STATE", resumed.From("tap buttonPauseRenderer", "tap buttonResume01Renderer"));
		Assert.Contains("music Audio/", resumed.From("tap buttonResume01Renderer"));
		Assert.Contains("text textGameOver: Stage Completed!", resumed.From("tap buttonResume01Renderer"));

		Run left = new Run(Running + "; background; wait 2; tap buttonMenu01Renderer; wait 3");
		Assert.Contains("screen PAUSE_STATE", left.From("background", "tap buttonMenu01Renderer"));
		Assert.Contains("music Audio/sweet_elixir_60_loop", left.From("tap buttonMenu01Renderer"));
		Assert.Equal("screen MAIN_STATE coins 0 score 0", left.Screen);
	}

	[Fact]
	public void GameOverLeadsToRetryNextStageOrMenu()
	{
		Run run = new Run(Play + "; wait 6; tap buttonRetryRenderer; wait 3; tap buttonPlayRenderer; wait 6; tap buttonNextRenderer; wait 3; tap buttonPlayRenderer; wait 6; tap buttonMenu02Renderer; wait 3");
		Assert.Contains("screen SHOP_ITEMS_STATE", run.From("tap buttonRetryRenderer", "tap buttonNextRenderer"));
		Assert.Contains("text textStartStage: Stage 02", run.From("tap buttonNextRenderer"));
		Assert.Contains("screen GAMEOVER_STATE", run.From("tap buttonNextRenderer", "tap buttonMenu02Renderer"));
		Assert.Equal("screen MAIN_STATE coins 0 score 0", run.Screen);
		Assert.Equal(1, run.Pref("stage1State"));
		Assert.Equal(0, run.Pref("stage2State"));
	}

	// A new user's first Play: tips are on, and the stage's first seven tips pause it one at a
	// time; each Resume closes one, and the stage runs on once the last is seen.
	[Fact]
	public void TipsPausePlayOneByOneOnANewUsersFirstPlay()
	{
		string resume = "; tap buttonResume02Renderer; wait 1";
		Run run = new Run(MenuTests.Menu + "; tap buttonStartRenderer; wait 1; tap buttonStagesBlock01Renderer[0]; wait 2; tap buttonPlayRenderer; wait 4" + string.Concat(Enumerable.Repeat(resume, 6)) + "; tap buttonResume02Renderer; wait 6");
		Assert.DoesNotContain("Stage Completed!", run.From("tap buttonPlayRenderer", "wait 6"));
		Assert.Contains("text textGameOver: Stage Completed!", run.From("wait 6"));
		for (int tip = 0; tip < 7; tip++) Assert.Equal(2, run.Pref("howTo" + tip + "-show"));
	}
}
