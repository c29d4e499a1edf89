/*
 * Drives the stage select, the item shop and the coins shop from the app's start, as a player
 * would. Most tests hand a command script to Run, which plays the example program against a fresh
 * prefs file; they then check the printed lines between two commands with From, the last screen
 * line with Screen, and the saved prefs with Pref. One test instead loads the scene in this
 * process, sets the costs and coins itself, and steps frames with Tap and Wait. From finds a
 * command by its first use in the script, so which command starts a slice matters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Stage select, the shop and the coins shop, run from the start as a player runs them.
public class ShopTests : InProcess
{
	const string Menu = MenuTests.Menu;

	[Fact]
	public void StageSelectSlidesBetweenBlocksAndOpensStageOne()
	{
		// The first tap on block 2's stage comes before the right arrow has slid that block in, so
		// it is reported as not on screen. After the arrow and a two-second wait, the same tap
		// opens the locked-stage alert, and "alert Ok" answers it. The same thing happens for
		// block 1's second stage. Escape at the end leaves the stage select, so the run ends on
		// the main menu.
		Run run = new Run(Menu + "; tap buttonStartRenderer; wait 1; tap buttonStagesBlock02Renderer[0]; tap buttonStageArrowRxRenderer; wait 2; tap buttonStagesBlock02Renderer[0]; wait 1; alert Ok; tap buttonStageArrowLxRenderer; wait 2; tap buttonStagesBlock01Renderer[1]; wait 1; alert Ok; tap buttonStagesBlock01Renderer[0]; wait 2; tap buttonBack03Renderer; wait 2; tap buttonBack02Renderer; wait 2; tap buttonStartRenderer; wait 1; key Escape; wait 1");
		Assert.Contains("screen STAGE_STATE", run.From("tap buttonStartRenderer"));
		// The until command is looked for only after the start command, so this slice holds just
		// the one early tap.
		Assert.Contains("buttonStagesBlock02Renderer[0] is not on screen", run.From("tap buttonStagesBlock02Renderer[0]", "tap buttonStageArrowRxRenderer"));
		Assert.Contains("sound Audio/SFX/ui_button_arrow_pressed", run.From("tap buttonStageArrowRxRenderer", "wait 2"));
		Assert.Contains("alert Stage locked!: You need to complete the previous Stage first! [Ok]", run.From("wait 2", "alert Ok"));
		Assert.Contains("sound Audio/SFX/ui_button_arrow_pressed", run.From("tap buttonStageArrowLxRenderer", "wait 2"));
		Assert.Contains("alert Stage locked!", run.From("tap buttonStagesBlock01Renderer[1]", "tap buttonStagesBlock01Renderer[0]"));
		Assert.Contains("screen SHOP_ITEMS_STATE", run.From("tap buttonStagesBlock01Renderer[0]", "tap buttonBack03Renderer"));
		Assert.Contains("screen STAGE_STATE", run.From("tap buttonBack03Renderer", "tap buttonBack02Renderer"));
		Assert.Contains("screen MAIN_STATE", run.From("tap buttonBack02Renderer", "key Escape"));
		Assert.Equal("screen MAIN_STATE coins 0 score 0", run.Screen);
	}

	/// <summary>
	/// The first Watch Video tap opens the stage select, so only the second tap, made there, plays
	/// a video.
	/// </summary>
	[Fact]
	public void WatchingAVideoEarnsCoins()
	{
		Run run = new Run(Menu + "; tap buttonStartRenderer; wait 1; tap buttonWatchVideoRenderer; wait 1; tap buttonWatchVideoRenderer; wait 1");
		// This slice runs from the script's first "wait 1" to the end, so it takes in both taps.
		string watched = run.From("wait 1", null);
		Assert.Contains("chartboost rewarded video Default\n", watched);
		Assert.Contains("alert Extra Cash!: You earned 100 $! [Ok]", watched);
		Assert.Contains("text textCoinsAvailable01: 100 $", watched);
		Assert.Equal(100, run.Pref("availableCoins"));
	}

	[Fact]
	public void ShopShowsEachCategoryItemAndWeaponInfo()
	{
		// Each category tap changes the item description printed, and the hold commands keep the
		// shop arrows pressed for a second to scroll the list.
		Run run = new Run(Menu + "; tap buttonShopRenderer; wait 2; tap buttonShopWpnInfoRenderer; wait 1; tap buttonCategoryPowersRenderer; wait 1; tap buttonItemsPowersPurchaseRenderer[2]; wait 1; tap buttonCategoryKitRenderer; wait 1; tap buttonItemsKitPurchaseRenderer[5]; wait 1; hold buttonShopArrowDwRenderer 1; hold buttonShopArrowUpRenderer 1; tap buttonCategorySecondaryWpnRenderer; wait 1");
		Assert.Contains("text textItemCost: 0 $", run.From("tap buttonShopRenderer"));
		Assert.Contains("text eWpnInfoTransform: accuracy: ", run.From("tap buttonShopWpnInfoRenderer"));
		Assert.Contains("text textItemDescr: Lv.0", run.From("tap buttonCategoryPowersRenderer"));
		Assert.Contains("text textItemDescr: Life points x 3", run.From("tap buttonCategoryKitRenderer"));
		Assert.Contains("text textItemDescr: Earn +10 $", run.From("tap buttonItemsKitPurchaseRenderer[5]"));
		Assert.Contains("sound Audio/SFX/ui_button_arrow_pressed", run.From("hold buttonShopArrowDwRenderer 1"));
		Assert.Contains("sound Audio/SFX/ui_button_arrow_pressed", run.From("hold buttonShopArrowUpRenderer 1"));
		Assert.Equal("screen SHOP_ITEMS_STATE coins 0 score 0", run.Screen);
	}

	// The scene's costs are 0, so buying and upgrading cost nothing here.
	[Fact]
	public void BuyAndUpgradeSaveTheLevelsAndAWeaponNeedsTheOneBefore()
	{
		// Weapon 2 is tried before weapon 1, which brings the needs-the-previous-gun alert. Weapon
		// 1 is then bought and upgraded, which saves its level as 2. The powers, kit and kit item
		// 3 upgrades save the other three levels.
		Run run = new Run(Menu + "; tap buttonShopRenderer; wait 2; tap buttonItemsWeaponsPurchaseRenderer[2]; wait 1; alert Ok; tap buttonItemsWeaponsPurchaseRenderer[1]; wait 1; tap buttonShopBuyRenderer; wait 1; tap buttonShopUpgradeRenderer; wait 1; tap buttonCategoryPowersRenderer; wait 1; tap buttonShopUpgradeRenderer; wait 1; tap buttonCategoryKitRenderer; wait 1; tap buttonShopUpgradeRenderer; wait 1; tap buttonItemsKitPurchaseRenderer[3]; wait 1; tap buttonShopUpgradeRenderer; wait 1");
		Assert.Contains("alert Unavailable!: You have to buy the previous Gun first! [Ok]", run.From("tap buttonItemsWeaponsPurchaseRenderer[2]"));
		Assert.Equal(2, run.Pref("weapon1Level"));
		Assert.Equal(1, run.Pref("power0Level"));
		Assert.Equal(1, run.Pref("stat0Level"));
		Assert.Equal(1, run.Pref("kit0Level"));
	}

	// The costs are the scene's inspector data; this test sets them itself.
	[Fact]
	public void BuyingSpendsTheCostAndShortCoinsOfferTheCoinsShop()
	{
		LoopHandler loop = LoadGame();
		// These costs are set before the first frame runs, so the shop finds them when it opens.
		loop.weaponsCosts[1] = 300;
		loop.powersCosts[0] = 100;
		Wait(5);
		Tap("buttonShopRenderer");
		Wait(2);
		// The coins are set after the shop opens. Buying weapon 1 for 300 then leaves 500 - 300 =
		// 200.
		LoopHandler.availableCoins = 500;
		Tap("buttonItemsWeaponsPurchaseRenderer[1]");
		Wait(1);
		Tap("buttonShopBuyRenderer");
		Wait(1);
		Assert.Equal(200, LoopHandler.availableCoins);
		Tap("buttonShopUpgradeRenderer");
		Wait(1);
		// The upgrade takes 150 more from 200. The saved coins pref matches the in-memory 50.
		Assert.Equal(50, LoopHandler.availableCoins);
		Assert.Equal(2, PlayerPrefs.GetInt("weapon1Level", 0));
		Assert.Equal(50, PlayerPrefs.GetInt("availableCoins", 0));
		Tap("buttonCategoryPowersRenderer");
		Wait(1);
		Tap("buttonShopUpgradeRenderer");
		Wait(1);
		// The power costs 100 against 50 coins, so nothing is spent. An alert offers the coins
		// shop instead.
		Assert.Equal(50, LoopHandler.availableCoins);
		Assert.Contains("alert Need more Cash?: Earn 100 $ to upgrade. [Ok] [Get $$$!]", printed.ToString());
		// Pressing "Get $$$!" has to succeed, and it moves the loop to the coins shop within two
		// seconds.
		Assert.True(Prime31.EtceteraAndroid.pressAlertButton("Get $$$!"));
		Wait(2);
		Assert.Equal(LoopHandler.SHOP_COINS_STATE, LoopHandler.loopMainState);
	}

	[Fact]
	public void EquippedWeaponsAreSavedOnPlay()
	{
		// The weapon bought and equipped from the secondary category is saved when Play is tapped,
		// even though it is index 1.
		Run run = new Run(Menu + "; tap buttonStartRenderer; wait 1; tap buttonStagesBlock01Renderer[0]; wait 2; tap buttonCategorySecondaryWpnRenderer; wait 1; tap buttonItemsWeaponsPurchaseRenderer[1]; wait 1; tap buttonShopBuyRenderer; wait 1; tap buttonShopEquipRenderer; wait 1; tap buttonPlayRenderer; wait 2");
		Assert.Equal("screen PLAY_STATE coins 0 score 0", run.Screen);
		Assert.Equal(1, run.Pref("secondaryWeaponEquipped"));
		Assert.Equal(0, run.Pref("primaryWeaponEquipped"));
	}

	[Fact]
	public void CoinsPurchaseIsAnsweredUnpaid()
	{
		Run run = new Run(Menu + "; tap buttonShopRenderer; wait 2; tap buttonBuyCoinsRenderer; wait 2; tap buttonCoinsPurchase03Renderer; wait 1; alert Ok; tap buttonBack04Renderer; wait 2");
		Assert.Contains("screen SHOP_COINS_STATE", run.From("tap buttonBuyCoinsRenderer"));
		Assert.Contains("alert Purchase Failed: Your recent purchase has failed! Please try later. [Ok]", run.From("tap buttonCoinsPurchase03Renderer"));
		Assert.Equal("screen SHOP_ITEMS_STATE coins 0 score 0", run.Screen);
		// Pref gives -99 for a missing key. Because the purchase failed, the purchased amount was
		// never saved.
		Assert.Equal(-99, run.Pref("purchasedCoinsAmount"));
	}

	// Only this test's own call makes the billing stand-in pay. Ads removed, quitting asks first.
	[Fact]
	public void PaidCoinsPackAddsTheCoinsAndRemovesTheAds()
	{
		// The billing call runs inside the game's own load context before its entry point starts,
		// so only this purchase is paid.
		Run run = new Run(Menu + "; tap buttonShopRenderer; wait 2; tap buttonBuyCoinsRenderer; wait 2; tap buttonCoinsPurchase02Renderer; wait 1; tap buttonBack04Renderer; wait 2; tap buttonBack03Renderer; wait 2; tap buttonQuitRenderer; wait 1; alert Quit; wait 1; wait 1",
			before: game => game.Call("Prime31.GoogleIAB", "payNextPurchase"));
		string paid = run.From("tap buttonCoinsPurchase02Renderer");
		Assert.Contains("text textAdsRemoved01: *Ads removed!", paid);
		Assert.Equal(15000, run.Pref("availableCoins"));
		Assert.Equal(15000, run.Pref("purchasedCoinsAmount"));
		// The no-ads key is found by its ending, and it must hold 1.
		Assert.Equal(1, run.Prefs[run.Prefs.Keys.First(k => k.EndsWith("_no.ads"))]);
		Assert.Contains("alert Quit Game: Do you really want to quit? [Quit] [Cancel]", run.From("tap buttonQuitRenderer"));
		// With the ads removed, quitting shows no interstitial, only the confirmation alert.
		Assert.DoesNotContain("appbrain interstitial", run.From("tap buttonQuitRenderer"));
		Assert.Contains("quit\n", run.From("alert Quit"));
		Assert.Equal("screen MAIN_STATE coins 15000 score 0", run.Screen);
	}
}
