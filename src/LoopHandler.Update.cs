/*
 * Runs every game screen as one state machine held in fields. loopMainState picks the screen,
 * loopSubState steps it through ENTER, UPDATE and EXIT, loopNewState holds the target chosen in
 * UPDATE, and loopPrevState records where ENTER came from. Each frame Update clamps the time step
 * and turns this frame's touches or clicks into local flags by raycasting the current screen's
 * button colliders. Only then does it run the current state's branch, which reads those flags.
 * Exits mostly wait for the pressed button to report RELEASED, run a fade-out, and switch state
 * when it reports DONE, while a shared black overlay's alpha bridges loading fades.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Unity calls this once per frame. All input is read before any state branch runs. The click
	/// flags are locals, so the state logic sees a tap only in the frame it began. Held flags are
	/// rebuilt on each frame the press continues. Only one main-state branch runs per frame, so a
	/// state switch written at the end of a branch takes effect on the next call, when the new
	/// ENTER sub-state runs.
	/// </summary>
	public void Update()
	{
		// Length of every button ray in world units. A collider more than 20 units from the camera
		// along the ray is missed even when it is drawn under the pointer.
		const float MAX_DISTANCE = 20f;
		//Clamped deltaTime
		float actDeltaTime;
		// The frame step is capped at 1/16 s (0.0625). At 60 fps Time.deltaTime ≈ 0.0167 passes
		// unchanged, while a 0.3 s hitch counts as 0.0625. Overlay fades, list slides, pulse
		// angles and the save-me bar therefore advance by at most that much in one frame instead
		// of jumping.
		if(Time.deltaTime <= 1f/16f) actDeltaTime = Time.deltaTime; else actDeltaTime = 1f/16f;
		// The interstitial timer runs only while it is zero or above, so a negative value keeps it
		// parked. While running it grows with the clamped step, at most 0.0625 s per frame.
		if(interstitialTimer >= 0) interstitialTimer += actDeltaTime;
		//Temp values to use releases on Android and iOS devices
		var rayOrigin = new Ray();
		// Reused by every raycast in the input blocks. rayOrigin is recomputed for each touch, and
		// for the mouse, before its chain of collider tests.
		var hitinfo = new RaycastHit();
		// Each flag below starts false on every call and is set only by the input blocks that
		// follow, so the state branches see a press as a one-frame event. Two touches in the same
		// frame can still raise two different flags.
		var bClicked = false;
		var bTouchHeld = false;
		// The splash-screen pair is tested without any button-state check, unlike the menu
		// buttons, so they react even while another animation is running.
		var bGplusClose = false;
		var bGplusSignIn = false;
		var bStartClicked = false;
		var bMoreGamesClicked = false;
		var bSocialGamingClicked = false;
		var bCreditsClicked = false;
		var bQuitClicked = false;
		var bShopClicked = false;
		var bClearDataClicked = false;
		var bHowToOnClicked = false;
		var bMusicOnClicked = false;
		var bSoundOnClicked = false;
		var bBackBtn01Clicked = false;
		// Stage-list arrows. The stage screen acts on them only when its slide speed
		// (acceleration) is zero, which stops a second tap from firing mid-slide.
		var bStageArrowRxClicked = false;
		var bStageArrowLxClicked = false;
		// Twenty stage flags. Block01 indices 0–9 stand for stages 1–10 and Block02 indices 0–9
		// for stages 11–20. The stage branch maps each flag to its stagesUnlockedState index and
		// stage number.
		var bStageBlockFirst01Clicked = false;
		var bStageBlockFirst02Clicked = false;
		var bStageBlockFirst03Clicked = false;
		var bStageBlockFirst04Clicked = false;
		var bStageBlockFirst05Clicked = false;
		var bStageBlockFirst06Clicked = false;
		var bStageBlockFirst07Clicked = false;
		var bStageBlockFirst08Clicked = false;
		var bStageBlockFirst09Clicked = false;
		var bStageBlockFirst10Clicked = false;
		var bStageBlockSecond01Clicked = false;
		var bStageBlockSecond02Clicked = false;
		var bStageBlockSecond03Clicked = false;
		var bStageBlockSecond04Clicked = false;
		var bStageBlockSecond05Clicked = false;
		var bStageBlockSecond06Clicked = false;
		var bStageBlockSecond07Clicked = false;
		var bStageBlockSecond08Clicked = false;
		var bStageBlockSecond09Clicked = false;
		var bStageBlockSecond10Clicked = false;
		// Raised by the stage screen's video button. The stage branch either shows a cached
		// rewarded video or asks for one to be cached.
		var bOpenVideoAd = false;
		// These are set for every frame a press is held over the shop's up or down arrow, not only
		// when it begins, so the item list keeps scrolling while the press lasts.
		var bUpLabelPressed = false;
		var bDownLabelPressed = false;
		// Sized to match the shop's item buttons: 12 weapon slots, 4 powers and 7 kit entries. The
		// shop branch loops only over the array of the category currently selected.
		var bPurchaseWpolist = new bool[12];
		var bPurchasePowerslist = new bool[4];
		var bPurchaseKitlist = new bool[7];
		// Category tabs of the item shop. Each tab resets the selected item and switches which
		// list is visible.
		var bCategoryPrimaryWpnClicked = false;
		var bCategorySecondaryWpnClicked = false;
		var bCategoryPowersClicked = false;
		var bCategoryKitClicked = false;
		// Opens the coin shop from the item shop.
		var bBuyIapCoinsClicked = false;
		var bBuyButtonClicked = false;
		var bUpgradeButtonClicked = false;
		var bEquipButtonClicked = false;
		var bShopWpnInfoClicked = false;
		var bPlayButtonClicked = false;
		// One flag per coin pack, 00 to 04. On Android they match PURCHASE_ID_01 to _05, and on
		// desktop they match fixed coin amounts.
		var bBuyIapClick00 = false;
		var bBuyIapClick01 = false;
		var bBuyIapClick02 = false;
		var bBuyIapClick03 = false;
		var bBuyIapClick04 = false;
		// In-game HUD flags. Several in-game buttons are gated by whether their GameObject is
		// active rather than by a press animation.
		var bPauseButtonClicked = false;
		var bResume02ButtonClicked = false;
		// Raised when the in-game power-up, reload and shoot buttons are hit. The play branch
		// turns them into PlayerHandler action requests.
		var bShowPowerUpActionButton = false;
		var bShowReloadActionButton = false;
		var bShowShootActionButton = false;
		var bPrimaryWpnBtnClicked = false;
		var bSecondaryWpnBtnClicked = false;
		var bResume01ButtonClicked = false;
		var bResume03ButtonClicked = false;
		var bMenuButton01Clicked = false;
		var bMenuButton02Clicked = false;
		var bRetryButtonClicked = false;
		var bNextButtonClicked = false;
		// Raised by the game-over save-me button, which is tested by its GameObject being active
		// rather than by a button state.
		var bSaveMeButtonClicked = false;
		//Temp values to use touches on Android and iOS devices
		var phase = TouchPhase.Canceled; //Begin, Moved, Ended, Canceled, Stationary
		// Loops over all touches currently reported, each handled on its own. Within one screen
		// the collider tests form an else-if chain that stops at the first hit, so a single touch
		// raises at most one flag and earlier buttons win where colliders overlap.
		for(int j = 0, len = Input.touches.Length; j < len; j++)
		{
			// Touches count only on iOS and Android builds. On desktop this loop does nothing, and
			// the mouse block below supplies the same flags.
			if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
			{
				// Builds a world ray from the touch's screen position. Each Collider.Raycast then
				// tests only that one collider against the ray, ignoring every other object in the
				// scene.
				rayOrigin = mainCamera.ScreenPointToRay(Input.touches[j].position);
				// Began marks a tap, while Moved and Stationary mark a held finger. Ended and
				// Canceled touches raise nothing.
				phase = Input.touches[j].phase;
				// A touch in its first frame acts as a click on whatever the current screen
				// offers.
				if(phase == TouchPhase.Began)
				{
				    bClicked = true;
					// Only the current screen's buttons are tested, so colliders belonging to
					// other screens cannot raise flags even if they lie under the finger.
					if(loopMainState == SPLASH_STATE)
					{
						// Close is tested before sign-in, so a touch over both raises only
						// bGplusClose.
						if(buttonGPlusCloseCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bGplusClose = true;
						else if(buttonGPlusSignInCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bGplusSignIn = true;
					}
					else if(loopMainState == MAIN_STATE)
					{
					    // Each main-menu button also needs its ButtonStandardHandler state to be
					    // RELEASED. A button still playing its press animation therefore ignores
					    // repeated taps until the animation completes.
					    if(buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStartClicked = true;
					    else if(buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMoreGamesClicked = true;
					    else if(buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSocialGamingClicked = true;
					    else if(buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCreditsClicked = true;
					    else if(buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bQuitClicked = true;
						else if(buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShopClicked = true;
					}
					else if(loopMainState == CREDITS_STATE)
					{						
					    // Settings-screen buttons. The Back button here raises the shared
					    // bBackBtn01Clicked, which the stage, item shop and coin shop screens also
					    // raise from their own Back buttons.
					    if(buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bClearDataClicked = true;
					    else if(buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bHowToOnClicked = true;
					    else if(buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMusicOnClicked = true;
					    else if(buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSoundOnClicked = true;
					    else if(buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
					}
					else if(loopMainState == STAGE_STATE)
					{
					    // The arrows are hit-tested before the stage buttons and without a
					    // RELEASED check, so a touch on an arrow never reaches the stage buttons.
					    // The Back button at the end of this chain also raises bBackBtn01Clicked.
					    if(buttonStageArrowRxCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageArrowRxClicked = true;
						else if(buttonStageArrowLxCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageArrowLxClicked = true;
						else if(buttonStagesBlock01Script[0].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst01Clicked = true;
						else if(buttonStagesBlock01Script[1].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst02Clicked = true;
						else if(buttonStagesBlock01Script[2].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst03Clicked = true;
						else if(buttonStagesBlock01Script[3].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst04Clicked = true;
						else if(buttonStagesBlock01Script[4].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst05Clicked = true;
						else if(buttonStagesBlock01Script[5].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst06Clicked = true;
						else if(buttonStagesBlock01Script[6].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst07Clicked = true;
						else if(buttonStagesBlock01Script[7].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst08Clicked = true;
						else if(buttonStagesBlock01Script[8].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst09Clicked = true;
						else if(buttonStagesBlock01Script[9].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst10Clicked = true;
						else if(buttonStagesBlock02Script[0].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond01Clicked = true;
						else if(buttonStagesBlock02Script[1].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond02Clicked = true;
						else if(buttonStagesBlock02Script[2].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond03Clicked = true;
						else if(buttonStagesBlock02Script[3].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond04Clicked = true;
						else if(buttonStagesBlock02Script[4].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond05Clicked = true;
						else if(buttonStagesBlock02Script[5].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond06Clicked = true;
						else if(buttonStagesBlock02Script[6].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond07Clicked = true;
						else if(buttonStagesBlock02Script[7].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond08Clicked = true;
						else if(buttonStagesBlock02Script[8].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond09Clicked = true;
						else if(buttonStagesBlock02Script[9].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond10Clicked = true;
					    else if(buttonWatchVideoScript.state == ButtonStandardHandler.RELEASED && buttonWatchVideoCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bOpenVideoAd = true;
					    else if(buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
					}
					else if(loopMainState == SHOP_ITEMS_STATE)
					{
					    // Item-shop chain in priority order: 12 weapon slots, 4 powers, 7 kit
					    // entries, then Buy, Upgrade, Equip, weapon info, the four category tabs,
					    // buy coins, Play and Back.
					    if(buttonItemsWeaponsPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[0] = true;
						else if(buttonItemsWeaponsPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[1] = true;
						else if(buttonItemsWeaponsPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[2] = true;
						else if(buttonItemsWeaponsPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[3] = true;
						else if(buttonItemsWeaponsPurchaseScript[4].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[4] = true;
						else if(buttonItemsWeaponsPurchaseScript[5].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[5] = true;
						else if(buttonItemsWeaponsPurchaseScript[6].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[6] = true;
						else if(buttonItemsWeaponsPurchaseScript[7].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[7] = true;
						else if(buttonItemsWeaponsPurchaseScript[8].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[8] = true;
						else if(buttonItemsWeaponsPurchaseScript[9].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[9] = true;
						else if(buttonItemsWeaponsPurchaseScript[10].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[10].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[10] = true;
						else if(buttonItemsWeaponsPurchaseScript[11].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[11].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[11] = true;
						else if(buttonItemsPowersPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[0] = true;
						else if(buttonItemsPowersPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[1] = true;
						else if(buttonItemsPowersPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[2] = true;
						else if(buttonItemsPowersPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[3] = true;
						else if(buttonItemsKitPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[0] = true;
						else if(buttonItemsKitPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[1] = true;
						else if(buttonItemsKitPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[2] = true;
						else if(buttonItemsKitPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[3] = true;
						else if(buttonItemsKitPurchaseScript[4].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[4] = true;
						else if(buttonItemsKitPurchaseScript[5].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[5] = true;
						else if(buttonItemsKitPurchaseScript[6].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[6] = true;
						else if(buttonShopBuyScript.state == ButtonStandardHandler.RELEASED && buttonShopBuyCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyButtonClicked = true;
						else if(buttonShopUpgradeScript.state == ButtonStandardHandler.RELEASED && buttonShopUpgradeCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bUpgradeButtonClicked = true;
						else if(buttonShopEquipScript.state == ButtonStandardHandler.RELEASED && buttonShopEquipCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bEquipButtonClicked = true;
						else if(buttonShopWpnInfoScript.state == ButtonStandardHandler.RELEASED && buttonShopWpnInfoCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShopWpnInfoClicked = true;
						else if(buttonCategoryPrimaryWpnScript.state == ButtonStandardHandler.RELEASED && buttonCategoryPrimaryWpnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryPrimaryWpnClicked = true;
						else if(buttonCategorySecondaryWpnScript.state == ButtonStandardHandler.RELEASED && buttonCategorySecondaryWpnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategorySecondaryWpnClicked = true;
						else if(buttonCategoryPowersScript.state == ButtonStandardHandler.RELEASED && buttonCategoryPowersCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryPowersClicked = true;
						else if(buttonCategoryKitScript.state == ButtonStandardHandler.RELEASED && buttonCategoryKitCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryKitClicked = true;
						else if(buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapCoinsClicked = true;
					    else if(buttonPlayScript.state == ButtonStandardHandler.RELEASED && buttonPlayCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPlayButtonClicked = true;
						else if(buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
					}
					else if(loopMainState == SHOP_COINS_STATE)
					{
					    // Coin packs 01–05 raise bBuyIapClick00–04, numbered one lower. Back here
					    // also raises bBackBtn01Clicked.
					    if(buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick00 = true;
					    else if(buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick01 = true;
					    else if(buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick02 = true;
					    else if(buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick03 = true;
					    else if(buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick04 = true;
						else if(buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
					}
					else if(loopMainState == PLAY_STATE)
					{
					    // In play, Pause is tested first. Resume02, which the how-to overlay
					    // shows, counts only while its renderer's GameObject is active. The
					    // remaining HUD buttons count only while their collider's GameObject is
					    // active, so hidden buttons cannot be hit.
					    if(buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPauseButtonClicked = true;
						else if(buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume02ButtonClicked = true;
						else if(buttonPowerUpCollider.gameObject.activeSelf && buttonPowerUpCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowPowerUpActionButton = true;
						else if(buttonActionReloadCollider.gameObject.activeSelf && buttonActionReloadCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowReloadActionButton = true;
						else if(buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowShootActionButton = true;
						else if(buttonWpnPrimaryCollider.gameObject.activeSelf && buttonWpnPrimaryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPrimaryWpnBtnClicked = true;
						else if(buttonWpnSecondaryCollider.gameObject.activeSelf && buttonWpnSecondaryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSecondaryWpnBtnClicked = true;
					}
					else if(loopMainState == PAUSE_STATE)
					{
					    // Pause screen: Menu wins over Resume when both would be hit.
					    if(buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMenuButton01Clicked = true;
					    else if(buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume01ButtonClicked = true;
					}
					else if(loopMainState == GAMEOVER_STATE)
					{
					    // Game-over chain in priority order: Menu, Retry, Next, then save-me.
					    // Save-me counts only while its GameObject is active, which the continue
					    // offer controls.
					    if(buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMenuButton02Clicked = true;
					    else if(buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bRetryButtonClicked = true;
						else if(buttonNextScript.state == ButtonStandardHandler.RELEASED && buttonNextCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bNextButtonClicked = true;
						else if(buttonSaveMeCollider.gameObject.activeSelf && buttonSaveMeCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSaveMeButtonClicked = true;
					}
					else if(loopMainState == MISSIONS_STATE)
					{
					    // The missions screen has a single button, Resume03, which leads on to
					    // game over.
					    if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume03ButtonClicked = true;
					}
				} 
				else if(phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
				{
					// A finger resting or sliding on the screen, used for continuous fire and for
					// scrolling the shop list.
					bTouchHeld = true;
				    // While playing, a held finger over the shoot button keeps requesting shots
				    // only for a machine gun that has ammo left and while holyArrowActive is
				    // false. Other cases need a fresh tap per shot.
				    if(loopMainState == PLAY_STATE)
					{
						// Ammo of whichever weapon is active: the primary when primaryEnabled is
						// set, otherwise the secondary.
						var actWeaponShots = 0;
						if(PlayerHandler.primaryEnabled) actWeaponShots = PlayerHandler.primaryCurrentShots; else actWeaponShots = PlayerHandler.secondaryCurrentShots;
						if(PlayerHandler.machinegunEnabled && actWeaponShots > 0 && !PlayerHandler.holyArrowActive && buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowShootActionButton = true;
					}
					else if(loopMainState == SHOP_ITEMS_STATE)
					{
						// Holding either shop arrow raises its flag every frame, so the shop
						// branch scrolls the list while the press lasts. Up is tested first.
						if(buttonShopArrowUpCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bUpLabelPressed = true;
						else if(buttonShopArrowDwCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bDownLabelPressed = true;
					}
				}
			}
		}
		//Temp values to use clicks on Windows and Mac
		if(devicePlatform == PLATFORM_DESKTOP)
		{
			// On desktop, either mouse button pressed this frame acts like a touch Began at the
			// cursor. The right button also fires in play even when the cursor is not over the
			// shoot button.
			if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
			{
				// The cursor position replaces the touch position.
				rayOrigin = mainCamera.ScreenPointToRay(Input.mousePosition);
				// The splash, menu, settings, stage, shop, coin, pause, game-over and mission
				// chains below mirror the touch chains screen by screen.
				if(loopMainState == SPLASH_STATE)
				{
					if(buttonGPlusCloseCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bGplusClose = true;
					else if(buttonGPlusSignInCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bGplusSignIn = true;
				}
				else if(loopMainState == MAIN_STATE)
				{
				    if(buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStartClicked = true;
				    else if(buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMoreGamesClicked = true;
				    else if(buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSocialGamingClicked = true;
				    else if(buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCreditsClicked = true;
				    else if(buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bQuitClicked = true;
					else if(buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShopClicked = true;
				}
				else if(loopMainState == CREDITS_STATE)
				{						
				    if(buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bClearDataClicked = true;
				    else if(buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bHowToOnClicked = true;
				    else if(buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMusicOnClicked = true;
				    else if(buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSoundOnClicked = true;
				    else if(buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
				}
				else if(loopMainState == STAGE_STATE)
				{
				    if(buttonStageArrowRxCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageArrowRxClicked = true;
					else if(buttonStageArrowLxCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageArrowLxClicked = true;
					else if(buttonStagesBlock01Script[0].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst01Clicked = true;
					else if(buttonStagesBlock01Script[1].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst02Clicked = true;
					else if(buttonStagesBlock01Script[2].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst03Clicked = true;
					else if(buttonStagesBlock01Script[3].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst04Clicked = true;
					else if(buttonStagesBlock01Script[4].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst05Clicked = true;
					else if(buttonStagesBlock01Script[5].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst06Clicked = true;
					else if(buttonStagesBlock01Script[6].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst07Clicked = true;
					else if(buttonStagesBlock01Script[7].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst08Clicked = true;
					else if(buttonStagesBlock01Script[8].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst09Clicked = true;
					else if(buttonStagesBlock01Script[9].state == ButtonStandardHandler.RELEASED && buttonStagesBlock01Collider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockFirst10Clicked = true;
					else if(buttonStagesBlock02Script[0].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond01Clicked = true;
					else if(buttonStagesBlock02Script[1].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond02Clicked = true;
					else if(buttonStagesBlock02Script[2].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond03Clicked = true;
					else if(buttonStagesBlock02Script[3].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond04Clicked = true;
					else if(buttonStagesBlock02Script[4].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond05Clicked = true;
					else if(buttonStagesBlock02Script[5].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond06Clicked = true;
					else if(buttonStagesBlock02Script[6].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond07Clicked = true;
					else if(buttonStagesBlock02Script[7].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond08Clicked = true;
					else if(buttonStagesBlock02Script[8].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond09Clicked = true;
					else if(buttonStagesBlock02Script[9].state == ButtonStandardHandler.RELEASED && buttonStagesBlock02Collider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bStageBlockSecond10Clicked = true;
				    else if(buttonWatchVideoScript.state == ButtonStandardHandler.RELEASED && buttonWatchVideoCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bOpenVideoAd = true;
				    else if(buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
				}
				else if(loopMainState == SHOP_ITEMS_STATE)
				{
				    if(buttonItemsWeaponsPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[0] = true;
					else if(buttonItemsWeaponsPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[1] = true;
					else if(buttonItemsWeaponsPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[2] = true;
					else if(buttonItemsWeaponsPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[3] = true;
					else if(buttonItemsWeaponsPurchaseScript[4].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[4] = true;
					else if(buttonItemsWeaponsPurchaseScript[5].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[5] = true;
					else if(buttonItemsWeaponsPurchaseScript[6].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[6] = true;
					else if(buttonItemsWeaponsPurchaseScript[7].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[7].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[7] = true;
					else if(buttonItemsWeaponsPurchaseScript[8].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[8].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[8] = true;
					else if(buttonItemsWeaponsPurchaseScript[9].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[9].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[9] = true;
					else if(buttonItemsWeaponsPurchaseScript[10].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[10].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[10] = true;
					else if(buttonItemsWeaponsPurchaseScript[11].state == ButtonStandardHandler.RELEASED && buttonItemsWeaponsPurchaseCollider[11].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseWpolist[11] = true;
					else if(buttonItemsPowersPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[0] = true;
					else if(buttonItemsPowersPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[1] = true;
					else if(buttonItemsPowersPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[2] = true;
					else if(buttonItemsPowersPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsPowersPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchasePowerslist[3] = true;
					else if(buttonItemsKitPurchaseScript[0].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[0].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[0] = true;
					else if(buttonItemsKitPurchaseScript[1].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[1].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[1] = true;
					else if(buttonItemsKitPurchaseScript[2].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[2].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[2] = true;
					else if(buttonItemsKitPurchaseScript[3].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[3].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[3] = true;
					else if(buttonItemsKitPurchaseScript[4].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[4].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[4] = true;
					else if(buttonItemsKitPurchaseScript[5].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[5].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[5] = true;
					else if(buttonItemsKitPurchaseScript[6].state == ButtonStandardHandler.RELEASED && buttonItemsKitPurchaseCollider[6].Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPurchaseKitlist[6] = true;
					else if(buttonShopBuyScript.state == ButtonStandardHandler.RELEASED && buttonShopBuyCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyButtonClicked = true;
					else if(buttonShopUpgradeScript.state == ButtonStandardHandler.RELEASED && buttonShopUpgradeCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bUpgradeButtonClicked = true;
					else if(buttonShopEquipScript.state == ButtonStandardHandler.RELEASED && buttonShopEquipCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bEquipButtonClicked = true;
					else if(buttonShopWpnInfoScript.state == ButtonStandardHandler.RELEASED && buttonShopWpnInfoCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShopWpnInfoClicked = true;
					else if(buttonCategoryPrimaryWpnScript.state == ButtonStandardHandler.RELEASED && buttonCategoryPrimaryWpnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryPrimaryWpnClicked = true;
					else if(buttonCategorySecondaryWpnScript.state == ButtonStandardHandler.RELEASED && buttonCategorySecondaryWpnCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategorySecondaryWpnClicked = true;
					else if(buttonCategoryPowersScript.state == ButtonStandardHandler.RELEASED && buttonCategoryPowersCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryPowersClicked = true;
					else if(buttonCategoryKitScript.state == ButtonStandardHandler.RELEASED && buttonCategoryKitCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bCategoryKitClicked = true;
					else if(buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapCoinsClicked = true;
				    else if(buttonPlayScript.state == ButtonStandardHandler.RELEASED && buttonPlayCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPlayButtonClicked = true;
					else if(buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
				}
				else if(loopMainState == SHOP_COINS_STATE)
				{
				    if(buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick00 = true;
				    else if(buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick01 = true;
				    else if(buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick02 = true;
				    else if(buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick03 = true;
				    else if(buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBuyIapClick04 = true;
					else if(buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bBackBtn01Clicked = true;
				}
				else if(loopMainState == PLAY_STATE)
				{
				    // Same play chain as for touches, except that a right-button press raises the
				    // shoot flag whenever the shoot button is active, wherever the cursor is.
				    // Being part of an else-if chain, that happens only when Pause, Resume02,
				    // power-up and reload were not hit first.
				    if(buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPauseButtonClicked = true;
					else if(buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume02ButtonClicked = true;
					else if(buttonPowerUpCollider.gameObject.activeSelf && buttonPowerUpCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowPowerUpActionButton = true;
					else if(buttonActionReloadCollider.gameObject.activeSelf && buttonActionReloadCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bShowReloadActionButton = true;
					else if(buttonActionShootCollider.gameObject.activeSelf && (buttonActionShootCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE) || Input.GetMouseButtonDown(1))) bShowShootActionButton = true;
					else if(buttonWpnPrimaryCollider.gameObject.activeSelf && buttonWpnPrimaryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bPrimaryWpnBtnClicked = true;
					else if(buttonWpnSecondaryCollider.gameObject.activeSelf && buttonWpnSecondaryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSecondaryWpnBtnClicked = true;
				}
				else if(loopMainState == PAUSE_STATE)
				{
				    if(buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMenuButton01Clicked = true;
				    else if(buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume01ButtonClicked = true;
				}
				else if(loopMainState == GAMEOVER_STATE)
				{
				    if(buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bMenuButton02Clicked = true;
				    else if(buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bRetryButtonClicked = true;
					else if(buttonNextScript.state == ButtonStandardHandler.RELEASED && buttonNextCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bNextButtonClicked = true;
					else if(buttonSaveMeCollider.gameObject.activeSelf && buttonSaveMeCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bSaveMeButtonClicked = true;
				}
				else if(loopMainState == MISSIONS_STATE)
				{
				    if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bResume03ButtonClicked = true;
				}
			}
			else if(Input.GetMouseButton(0) || Input.GetMouseButton(1))
			{
				// A left or right button still down after its press frame keeps the
				// continuous-fire and shop-scroll paths alive, like Moved or Stationary touches.
				rayOrigin = mainCamera.ScreenPointToRay(Input.mousePosition);
				if(loopMainState == PLAY_STATE)
				{
					var actWeaponShots = 0;
					if(PlayerHandler.primaryEnabled) actWeaponShots = PlayerHandler.primaryCurrentShots; else actWeaponShots = PlayerHandler.secondaryCurrentShots;
					// Continuous fire needs the machine gun, ammo, no Holy Arrow and an active
					// shoot button. After that, either the cursor over the shoot button or the
					// right button held down is enough.
					if(PlayerHandler.machinegunEnabled && actWeaponShots > 0 && !PlayerHandler.holyArrowActive && buttonActionShootCollider.gameObject.activeSelf)
						if(buttonActionShootCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE) || Input.GetMouseButton(1)) bShowShootActionButton = true;
				}
				else if(loopMainState == SHOP_ITEMS_STATE)
				{
					// Holding the mouse over a shop arrow scrolls like a held touch.
					if(buttonShopArrowUpCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bUpLabelPressed = true;
					else if(buttonShopArrowDwCollider.Raycast(rayOrigin, out hitinfo, MAX_DISTANCE)) bDownLabelPressed = true;
				}
			}
		}

//##################################################################### SPLASH_STATE

		if(loopMainState == SPLASH_STATE)
		{
			// Splash ENTER lasts one frame: menu assets load and the logo effect starts, then
			// UPDATE polls the effect.
			if(loopSubState == ENTER_STATE)
			{
				// Passed true here and on the pause and game-over returns to the main menu. Only
				// the game-over return to the shop passes false.
				LoadMenuAssets(true);
				logoEffectScript.Init();
				//
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Waits for the logo effect to finish before starting menu music and moving to
				// EXIT.
				if(logoEffectScript.state == LogoEffectHandler.DONE)
				{
					// On Android the "Default" more-apps location is cached through
					// ChartboostAndroid here, so the main menu's More Games button can show it
					// without a wait.
					AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					//Load MoreApps on Android devices (Chartboost)
					if(devicePlatform == PLATFORM_ANDROID) ChartboostAndroid.cacheMoreApps("Default");
					else if(devicePlatform == PLATFORM_IOS) { /* iOS CACHE! */ }
					//
					loopSubState = EXIT_STATE;
					// loopNewState is recorded, but the splash EXIT branch always leads to
					// MAIN_STATE regardless of it.
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				//Continue only if the app is licensed
				var isPublishedVersion = false;
				// EXIT repeats every frame until isAppLicensed is true on Android, iOS or desktop.
				// On any other platform value, or while unlicensed, the game stays on the splash
				// screen.
				if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_DESKTOP)
					if(isAppLicensed) isPublishedVersion = true;
				// The black overlay is forced fully opaque first, so MAIN's ENTER sees alpha == 1
				// and runs its one-time setup while fading the overlay out.
				if(isPublishedVersion)
				{
					//
					{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
					//
					logoEffectScript.Clear();
					AudioManager.PlaySoundFX(AudioManager.UI_SHOW_TITLE);
					// CleanUp runs before the switch, as on the other transitions in this method
					// that swap screens or assets.
					CleanUp();
					// Each state switch in this method writes all four fields together: the new
					// main state, ENTER, the screen being left as the previous state, and NONE for
					// the pending target.
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SPLASH_STATE;
					loopNewState = NONE;
				}
			}
		}

//##################################################################### MAIN_STATE
		
		else if(loopMainState == MAIN_STATE)
		{
			// MAIN ENTER is not a one-frame step. It repeats each frame while the black overlay
			// fades out, and moves to UPDATE only when alpha reaches 0.
			if(loopSubState == ENTER_STATE)
			{
				// An exact alpha of 1 identifies the first ENTER frame after a screen that left
				// the overlay opaque (splash, pause or game over). The subtraction below drops
				// alpha under 1 on that same frame, so this block runs once.
				if(bgBlackRenderer.material.color.a == 1)
				{
					// On return from a run: hide the loading text, restart menu music, let a
					// mobile device sleep again, and call ShowBannerAd(false, 0) unless ads were
					// removed.
					if(loopPrevState == PAUSE_STATE || loopPrevState == GAMEOVER_STATE)
					{
						textLoading.gameObject.SetActive(false);
						textLoading.renderer.enabled = false;
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.SystemSetting;
						if(!adsRemoved) StartCoroutine(ShowBannerAd(false, 0));
					}
					// After any return setup, the interstitial is pre-cached and the UI fade-in
					// starts, so the menu appears under the fading black.
					if(!adsRemoved) PreCacheInterstitialAd();
					ActivateUI();
					// Init(START_FADE_IN, 5f, 1.1f) is the call every screen here uses for its
					// fade-in, while exits use Init(START_FADE_OUT, 4f, 0).
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				}
				// Reset on every ENTER frame so that, when UPDATE begins, the title starts its
				// pulse from defaultTitleScale with an angle of 0.
				angleRot1 = 0;
				eGameTitleTransform.localScale = defaultTitleScale;
				//
				{ var c = bgBlackRenderer.material.color; c.a -= actDeltaTime; bgBlackRenderer.material.color = c; }
				// The overlay loses one unit of alpha per second of clamped time, about one second
				// from opaque. From settings, stage select or the shop the alpha is already 0, so
				// the first frame goes negative and lands here at once.
				if(bgBlackRenderer.material.color.a <= 0)
				{
					//
					{ var c = bgBlackRenderer.material.color; c.a = 0; bgBlackRenderer.material.color = c; }
					//
					if(loopPrevState == CREDITS_STATE || loopPrevState == STAGE_STATE || loopPrevState == SHOP_ITEMS_STATE)
					{
						// Those screens arrive with alpha already at 0, so the UI activation and
						// fade-in skipped above happen here instead.
						ActivateUI();
						mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
					}
					//Show Rate game pop up if the user is connected to Internet
					if(devicePlatform == PLATFORM_ANDROID && Application.internetReachability != NetworkReachability.NotReachable)
						EtceteraAndroid.askForReview(2, 0, 1, "Rate Devil Slayer!", "Support this game and rate it on Google Play! Thank You!", false);
					else if(devicePlatform == PLATFORM_IOS && Application.internetReachability != NetworkReachability.NotReachable)
					{ }
					//Check only if the user is connected to Internet when the game starts up
					if(devicePlatform == PLATFORM_ANDROID) SocialGaming.CheckConnectionToGooglePlus();
					// On Android the social button shows the controller texture when the player is
					// authenticated, otherwise the sign-in texture. Each is applied only if that
					// texture is loaded.
					if(devicePlatform == PLATFORM_ANDROID && SocialGaming.IsPlayerAuthenticated() && gplayControllerTex != null)
						buttonSocialGamingRenderer.sharedMaterial.mainTexture = gplayControllerTex;
					else if(devicePlatform == PLATFORM_ANDROID && gplaySignInTex != null)
						buttonSocialGamingRenderer.sharedMaterial.mainTexture = gplaySignInTex;
					//
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// The title pulses by sin(4t)·0.2 on x and y, a peak of ±0.2 over a period of 2π/4
				// ≈ 1.57 s. For example, at t = 0.39 s the sine is about 1 and the title is 0.2
				// larger than defaultTitleScale.
				angleRot1 += actDeltaTime;
				scaleValue = Mathf.Sin(angleRot1 * 4) * 0.2f;
				eGameTitleTransform.localScale = defaultTitleScale + new Vector3(scaleValue, scaleValue, 0);
				// Each menu action waits for the fade-in to finish (transition state NONE), so
				// taps during the fade are dropped, not queued.
				if(bStartClicked && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// SCALE_DOWN starts the press animation. EXIT waits for this same button to
					// report RELEASED before fading out, which is why the target screen is kept in
					// loopNewState.
					buttonStartScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = STAGE_STATE;
				}
				else if(bShopClicked && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// Marks the shop as opened from the main menu, so its Back returns here rather
					// than to stage select. The flag is cleared when the shop's Back exit
					// completes.
					isMainMenuShopping = true;
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				}
				else if(bMoreGamesClicked && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonMoreGamesScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// requestMoreApps stays true only when the Android cache was empty and a cache
					// request has just been made. When a cached page exists it is shown and
					// re-cached for next time, and the flag is cleared.
					requestMoreApps = true;
					//Show MoreApps on Android devices (Chartboost)
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!ChartboostAndroid.hasCachedMoreApps("Default")) ChartboostAndroid.cacheMoreApps("Default");  
						else
						{
							requestMoreApps = false;
							ChartboostAndroid.showMoreApps("Default");
							ChartboostAndroid.cacheMoreApps("Default");
						}
					}
					else if(devicePlatform == PLATFORM_IOS)
					{ /* iOS CACHE MOREAPPS! */ }
				}
				else if(bSocialGamingClicked && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// There is no state change here: Android opens both leaderboards and
					// achievements, iOS opens only leaderboards, and the menu stays in UPDATE.
					buttonSocialGamingScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//SHOW LEADERBOARDS & ACHIEVEMENTS IF NEEDED
					if(devicePlatform == PLATFORM_ANDROID)
					{
						SocialGaming.ShowLeaderboards();
						SocialGaming.ShowAchievements();
					}
					else if(devicePlatform == PLATFORM_IOS) SocialGaming.ShowLeaderboards();
				}
				else if(bCreditsClicked && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCreditsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = CREDITS_STATE;
				}
				else if((bQuitClicked || Input.GetKeyDown(KeyCode.Escape)) && mainScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Escape triggers the same quit path. On Android an interstitial is shown when
					// ads are on and the device is online, otherwise a quit confirmation alert
					// appears. Desktop quits at once, and other platforms only animate the button.
					buttonQuitScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//Show interstitial or confirmation pop up on Android
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!adsRemoved && Application.internetReachability != NetworkReachability.NotReachable) AppBrainSdk.AppBrain.GetAds().ShowInterstitial(true);
						else EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
					} 
					else if(devicePlatform == PLATFORM_DESKTOP) Application.Quit();
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Each exit branch waits for its own button to report RELEASED. It starts the
				// fade-out on the first frame the transition is NONE, and switches screen once the
				// fade reports DONE, clearing the transition so it can run again later.
				if(loopNewState == STAGE_STATE && buttonStartScript.state == ButtonStandardHandler.RELEASED)
				{
					if(mainScreenTransitionScript.state == ScreenTransition.NONE) mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(mainScreenTransitionScript.state == ScreenTransition.DONE)
					{
						mainScreenTransitionScript.Clear();
						loopMainState = STAGE_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == CREDITS_STATE && buttonCreditsScript.state == ButtonStandardHandler.RELEASED)
				{
					if(mainScreenTransitionScript.state == ScreenTransition.NONE) mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(mainScreenTransitionScript.state == ScreenTransition.DONE)
					{
						mainScreenTransitionScript.Clear();
						loopMainState = CREDITS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == SHOP_ITEMS_STATE && buttonShopScript.state == ButtonStandardHandler.RELEASED)
				{
					if(mainScreenTransitionScript.state == ScreenTransition.NONE) mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(mainScreenTransitionScript.state == ScreenTransition.DONE)
					{
						mainScreenTransitionScript.Clear();
						loopMainState = SHOP_ITEMS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
			}
		}

//##################################################################### CREDITS_STATE

		else if(loopMainState == CREDITS_STATE)
		{
			// Settings ENTER lasts one frame: the UI is activated, the fade-in starts and the
			// pulse angle resets.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// The thanks text pulses only after the fade-in, by sin(6t)·0.05, which is ±5%
				// over about 1.05 s.
				if(creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					angleRot1 += actDeltaTime;
					scaleValue = Mathf.Sin(angleRot1 * 6) * 0.05f;
					textSpecialThanks.transform.localScale = new Vector3(1, 1, 1) + new Vector3(scaleValue, scaleValue, 0);
				}
				// Back or Escape returns to the main menu. As in the menu, every action here waits
				// for the fade-in to finish.
				if((bBackBtn01Clicked || Input.GetKeyDown(KeyCode.Escape)) && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if(bHowToOnClicked && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonHowToOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// enableHowToPlay is a 0/1 int. Turning tutorials off writes 2 into every
					// howToTextsNeededList entry, and turning them on writes 0. In play an entry
					// must be 0 for its tutorial to trigger, after which it becomes 1. Each entry
					// is persisted under "howTo<i>-show", for example "howTo3-show" for index 3.
					if(enableHowToPlay == 1)
					{
						enableHowToPlay = 0;
						// Activating the Off renderer marks the setting as disabled. It is hidden
						// again when the setting is turned back on.
						buttonHowToOffRenderer.gameObject.SetActive(true);
						for(var i = 0; i < howToTextsNeededList.Length; i++)
						{
							howToTextsNeededList[i] = 2;
							PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
						}
					}
					else
					{
						enableHowToPlay = 1;
						buttonHowToOffRenderer.gameObject.SetActive(false);
						for(var i = 0; i < howToTextsNeededList.Length; i++)
						{
							howToTextsNeededList[i] = 0;
							PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
						}
					}
					// Saved after the loop, so the global switch and the per-tip states are stored
					// in the same frame.
					PlayerPrefs.SetInt("howToOn", enableHowToPlay);
				}
				else if(bMusicOnClicked && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonMusicOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// Music off stops playback at once. Music on restarts the menu track, since
					// this screen is entered from the main menu.
					if(enableMusic == 1)
					{
						enableMusic = 0;
						buttonMusicOffRenderer.gameObject.SetActive(true);
						AudioManager.StopMusic();
					}
					else
					{
						enableMusic = 1;
						buttonMusicOffRenderer.gameObject.SetActive(false);
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					}
					PlayerPrefs.SetInt("musicOn", enableMusic);
				}
				else if(bSoundOnClicked && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonSoundOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// The sound toggle only flips and saves enableSound and shows or hides the Off
					// icon. No audio call happens here.
					if(enableSound == 1)
					{
						enableSound = 0;
						buttonSoundOffRenderer.gameObject.SetActive(true);
					}
					else
					{
						enableSound = 1;
						buttonSoundOffRenderer.gameObject.SetActive(false);
					}
					PlayerPrefs.SetInt("soundOn", enableSound);
				}
				else if(bClearDataClicked && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Android asks for confirmation through an alert, desktop clears the data at
					// once via ClearUserData, and iOS does nothing.
					buttonClearDataScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//Show confirmation pop up on Android
					if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Clear Data", "Do you really want to clear all the game's data?", "Clear", "No");
					else if(devicePlatform == PLATFORM_IOS) { }
					else if(devicePlatform == PLATFORM_DESKTOP) ClearUserData();
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Back is the only way out of settings, so EXIT just waits for that button and the
				// fade.
				if(buttonBack01Script.state == ButtonStandardHandler.RELEASED)
				{
					if(creditsScreenTransitionScript.state == ScreenTransition.NONE) creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(creditsScreenTransitionScript.state == ScreenTransition.DONE)
					{
						creditsScreenTransitionScript.Clear();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = CREDITS_STATE;
						loopNewState = NONE;
					}
				}
			}
		}

//##################################################################### STAGE_STATE

		else if(loopMainState == STAGE_STATE)
		{
			// Stage ENTER runs once. It refreshes cloud data and the stage buttons, starts the
			// fade-in, shows block 1 only and places the list at x = 0. It leaves the right arrow
			// active and the left arrow cleared, because page 0 is the leftmost.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				SyncCloudData();
				UpdateStagesUI();
				stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				buttonStagesBlock01Script[0].transform.parent.gameObject.SetActive(true);
				buttonStagesBlock02Script[0].transform.parent.gameObject.SetActive(false);
				buttonStagesBlock03.gameObject.SetActive(false);
				buttonStageArrowRxScript.Init();
				buttonStageArrowLxScript.Clear();
				{ var v = stageListTransform.localPosition; v.x = 0; stageListTransform.localPosition = v; }
				// currentStageBlockId is the page index 0..2. The rest position equals the page
				// index, so page 1 rests at x = 1 and page 2 at x = 2.
				currentStageBlockId = 0;
				// acceleration is the slide speed. Zero means the list is at rest, which the
				// arrows, Back and video buttons require before they act.
				acceleration = 0;
				loopSubState = UPDATE_STATE;
				
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// The title pulses ±5% once the fade-in is done, as on the settings screen.
				if(stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					angleRot1 += actDeltaTime;
					scaleValue = Mathf.Sin(angleRot1 * 6) * 0.05f;
					textStageSelect.transform.localScale = new Vector3(1, 1, 1) + new Vector3(scaleValue, scaleValue, 0);
				}
				// The coin display is refreshed every frame on this screen.
				UpdateCoinsEarned();
				// Back, video and both arrows also require the list to be at rest (acceleration ==
				// 0).
				if((bBackBtn01Clicked || Input.GetKeyDown(KeyCode.Escape)) && stagesScreenTransitionScript.state == ScreenTransition.NONE && acceleration == 0)
				{
					buttonBack02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if(bOpenVideoAd && stagesScreenTransitionScript.state == ScreenTransition.NONE && acceleration == 0)
				{
					buttonWatchVideoScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//Show rewarded video ad, or cache it if not ready (Chartboost)
					if(ChartboostAndroid.hasCachedRewardedVideo("Default"))
					{
						// When a rewarded video is cached it is shown and requestVideo is cleared.
						// Otherwise a cache request is made and requestVideo is set, and the tap
						// shows nothing yet.
						ChartboostAndroid.showRewardedVideo("Default");
						requestVideo = false;
					}
					else
					{
						ChartboostAndroid.cacheRewardedVideo("Default");
						requestVideo = true;
					}
				}
				else if(bStageArrowRxClicked && stagesScreenTransitionScript.state == ScreenTransition.NONE && acceleration == 0)
				{
					// Right arrow: spinDir = -1 makes the x step below positive, so the list
					// slides toward the next page at speed 5.
					buttonStageArrowRxScript.Init();
					buttonStageArrowLxScript.Init();
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_ARROW_PRESSED);
					spinDir = -1;
					acceleration = 5f;
					// The page index stops at 2. Reaching page 1 activates block 02 and reaching
					// page 2 activates block 03, so the incoming page is visible while it slides
					// in.
					if(currentStageBlockId < 2) currentStageBlockId++;
					if(currentStageBlockId == 1) buttonStagesBlock02Script[0].transform.parent.gameObject.SetActive(true);
					else if(currentStageBlockId == 2) buttonStagesBlock03.gameObject.SetActive(true);
				}
				else if(bStageArrowLxClicked && stagesScreenTransitionScript.state == ScreenTransition.NONE && acceleration == 0)
				{
					buttonStageArrowRxScript.Init();
					buttonStageArrowLxScript.Init();
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_ARROW_PRESSED);
					// The left arrow mirrors the right one: spinDir = 1 moves x down toward the
					// previous page, and the page being returned to is reactivated before the
					// slide.
					spinDir = 1;
					acceleration = 5f;
					if(currentStageBlockId > 0) currentStageBlockId--;
					if(currentStageBlockId == 0) buttonStagesBlock01Script[0].transform.parent.gameObject.SetActive(true);
					else if(currentStageBlockId == 1) buttonStagesBlock02Script[0].transform.parent.gameObject.SetActive(true);
				}
				else
				{
					// Stage buttons are handled in this branch and check only the fade-in state,
					// so they respond while the list slides.
					var availableStars = 0;
					// errorMessage is completed below into either a star-shortfall message or a
					// previous-stage message.
					var errorMessage = "You need ";
					if(bStageBlockFirst01Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[0].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						// stagesUnlockedState holds -1 for a locked stage and 0 or more for an
						// unlocked one, and positive values are summed as stars. Block01 button k
						// reads index k and opens stage k + 1.
						if(stagesUnlockedState[0] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							// StageHandler.currentStage is 1-based, so index 0 is stage 1.
							StageHandler.currentStage = 1;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								// Finds the first locked stage in the whole list, not necessarily
								// the one after the chosen stage, and stores its star requirement.
								// For example, with states {3,2,-1,-1,...} and
								// stagesStarsNeeded[2] = 6 the value becomes 6. If no entry is -1,
								// the earlier value is kept.
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							// Choosing a stage leads to the item shop first, and the shop's Play
							// button starts the run.
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							// Stars are the sum of all positive unlock states. With states
							// {3,3,2,-1,...} the sum is 8. If stagesStarsNeeded[3] = 10 the
							// message is "You need 10 stars to play!"; if it is 6, the message
							// says the previous stage must be completed.
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[0])
								errorMessage = errorMessage + stagesStarsNeeded[0] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							// The alert appears only on Android. On iOS and desktop a tap on a
							// locked stage only animates the button.
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst02Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						// Same pattern for index 1, which opens stage 2. The remaining Block01
						// branches follow it with index k and stage k + 1.
						buttonStagesBlock01Script[1].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[1] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 2;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[1])
								errorMessage = errorMessage + stagesStarsNeeded[1] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst03Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[2].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[2] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 3;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[2])
								errorMessage = errorMessage + stagesStarsNeeded[2] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst04Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[3].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[3] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 4;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[3])
								errorMessage = errorMessage + stagesStarsNeeded[3] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst05Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[4].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[4] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 5;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[4])
								errorMessage = errorMessage + stagesStarsNeeded[4] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst06Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[5].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[5] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 6;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[5])
								errorMessage = errorMessage + stagesStarsNeeded[5] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst07Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[6].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[6] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 7;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[6])
								errorMessage = errorMessage + stagesStarsNeeded[6] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst08Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[7].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[7] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 8;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[7])
								errorMessage = errorMessage + stagesStarsNeeded[7] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst09Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[8].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[8] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 9;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[8])
								errorMessage = errorMessage + stagesStarsNeeded[8] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockFirst10Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock01Script[9].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[9] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 10;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[9])
								errorMessage = errorMessage + stagesStarsNeeded[9] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond01Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[0].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						// Block02 buttons continue the numbering: button k reads
						// stagesUnlockedState[k + 10] and opens stage k + 11, so this first one is
						// stage 11.
						if(stagesUnlockedState[10] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 11;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[10])
								errorMessage = errorMessage + stagesStarsNeeded[10] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond02Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[1].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[11] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 12;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[11])
								errorMessage = errorMessage + stagesStarsNeeded[11] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond03Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[2].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[12] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 13;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[12])
								errorMessage = errorMessage + stagesStarsNeeded[12] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond04Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[3].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[13] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 14;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[13])
								errorMessage = errorMessage + stagesStarsNeeded[13] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond05Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[4].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[14] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 15;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[14])
								errorMessage = errorMessage + stagesStarsNeeded[14] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond06Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[5].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[15] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 16;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[15])
								errorMessage = errorMessage + stagesStarsNeeded[15] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond07Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[6].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[16] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 17;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[16])
								errorMessage = errorMessage + stagesStarsNeeded[16] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond08Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[7].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[17] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 18;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[17])
								errorMessage = errorMessage + stagesStarsNeeded[17] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond09Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[8].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						if(stagesUnlockedState[18] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 19;
							//Check if the next stage is locked to get its star's unlock value
							for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
							{
								StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
								break;
							}
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[18])
								errorMessage = errorMessage + stagesStarsNeeded[18] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					} else if(bStageBlockSecond10Clicked && stagesScreenTransitionScript.state == ScreenTransition.NONE)
					{
						buttonStagesBlock02Script[9].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
						// The last stage (index 19, stage 20) has no next stage, so
						// starsNeededForNextStage is set to -1 instead of being searched for.
						if(stagesUnlockedState[19] >= 0) //MODIFY WITH EACH NEW STAGE!!!
						{
							StageHandler.currentStage = 20;
							StageHandler.starsNeededForNextStage = -1;
							//
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_ITEMS_STATE;
						}
						else
						{
							for(var i = 0; i < stagesUnlockedState.Length; i++)
								if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
							if(availableStars < stagesStarsNeeded[19])
								errorMessage = errorMessage + stagesStarsNeeded[19] + " stars to play!";
							else errorMessage = "You need to complete the previous Stage first!";
							if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Stage locked!", errorMessage, "Ok");
							else if(devicePlatform == PLATFORM_IOS) { /* iOS ALERT MSG BOX */ }
						}
					}
					
					//Handling Stage List movement
					acceleration -= actDeltaTime * 0.1f;
					// Slide physics: speed drops by 0.1 per second, and x changes by
					// speed·spinDir·dt with a minus sign, so spinDir = -1 increases x. After an
					// arrow tap at speed 5 and 60 fps, x grows about 0.083 per frame and passes 1
					// after about 12 frames, where the snap checks below stop it.
					if(acceleration < 0) acceleration = 0;
					{ var v = stageListTransform.localPosition; v.x -= (acceleration * spinDir) * actDeltaTime; stageListTransform.localPosition = v; }
					// Left end: on page 0 with x below 0, the list clamps to 0, stops, hides block
					// 02, and sets the arrows for the first page.
					if(currentStageBlockId == 0 && stageListTransform.localPosition.x < 0)
					{
						{ var v = stageListTransform.localPosition; v.x = 0; stageListTransform.localPosition = v; }
						acceleration = 0;
						buttonStagesBlock02Script[0].transform.parent.gameObject.SetActive(false);
						buttonStageArrowRxScript.Init();
						buttonStageArrowLxScript.Clear();
					}
					// Right end: on page 2 past x = 2, the list clamps to 2, hides block 02, and
					// leaves only the left arrow active.
					if(currentStageBlockId == 2 && stageListTransform.localPosition.x > 2)
					{
						{ var v = stageListTransform.localPosition; v.x = 2f; stageListTransform.localPosition = v; }
						acceleration = 0;
						buttonStagesBlock02Script[0].transform.parent.gameObject.SetActive(false);
						buttonStageArrowRxScript.Clear();
						buttonStageArrowLxScript.Init();
					}
					// Arriving on page 1 from the left (spinDir -1) stops at x = 1 and hides block
					// 01. Arriving from the right (spinDir 1) also stops at 1 but hides block 03.
					// Both arrows are active on the middle page.
					if(currentStageBlockId == 1 && stageListTransform.localPosition.x > 1 && spinDir == -1)
					{
						{ var v = stageListTransform.localPosition; v.x = 1f; stageListTransform.localPosition = v; }
						acceleration = 0;
						buttonStagesBlock01Script[0].transform.parent.gameObject.SetActive(false);
						buttonStageArrowRxScript.Init();
						buttonStageArrowLxScript.Init();
					}
					else if(currentStageBlockId == 1 && stageListTransform.localPosition.x < 1 && spinDir == 1)
					{
						{ var v = stageListTransform.localPosition; v.x = 1f; stageListTransform.localPosition = v; }
						acceleration = 0;
						buttonStagesBlock03.gameObject.SetActive(false);
						buttonStageArrowRxScript.Init();
						buttonStageArrowLxScript.Init();
					}
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// allReleased scans both blocks with the same index, so block 02 must have at
				// least as many buttons as block 01. The scan stops at the first button still
				// animating.
				var allReleased = true;
				for(var i = 0; i < buttonStagesBlock01Script.Length; i++)
				{
					if(buttonStagesBlock01Script[i].state != ButtonStandardHandler.RELEASED)
					{
						allReleased = false;
						break;
					}
					if(buttonStagesBlock02Script[i].state != ButtonStandardHandler.RELEASED)
					{
						allReleased = false;
						break;
					}
				}
				// Back waits for its button, fades out and returns to the main menu.
				if(loopNewState == MAIN_STATE && buttonBack02Script.state == ButtonStandardHandler.RELEASED)
				{
					if(stagesScreenTransitionScript.state == ScreenTransition.NONE) stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(stagesScreenTransitionScript.state == ScreenTransition.DONE)
					{
						stagesScreenTransitionScript.Clear();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = STAGE_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == SHOP_ITEMS_STATE)
				{					
					// A stage press animates one of the twenty buttons, so the fade-out waits
					// until none of them is still animating.
					if(allReleased)
					{
						if(stagesScreenTransitionScript.state == ScreenTransition.NONE) stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
						else if(stagesScreenTransitionScript.state == ScreenTransition.DONE)
						{
							stagesScreenTransitionScript.Clear();
							loopMainState = SHOP_ITEMS_STATE;
							loopSubState = ENTER_STATE;
							loopPrevState = STAGE_STATE;
							loopNewState = NONE;
						}
					}
				}
			}
		}

//##################################################################### SHOP_ITEMS_STATE

		else if(loopMainState == SHOP_ITEMS_STATE)
		{
			// Like MAIN ENTER, shop ENTER repeats each frame while the black overlay fades, and
			// completes its setup only when alpha reaches 0.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				// Coming from game over the overlay is opaque, and an exact alpha of 1 marks the
				// first frame, so music, sleep timeout and banner handling run once. From stage
				// select or the coin shop alpha is 0, and setup finishes on the first frame.
				if(loopPrevState == GAMEOVER_STATE)
				{
					//Transition from black to menu graphics
					if(bgBlackRenderer.material.color.a == 1)
					{
						textLoading.gameObject.SetActive(false);
						textLoading.renderer.enabled = false;
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.SystemSetting;
						if(!adsRemoved) StartCoroutine(ShowBannerAd(false, 0));
					}
				}
				{ var c = bgBlackRenderer.material.color; c.a -= actDeltaTime; bgBlackRenderer.material.color = c; }
				// Unless ads are removed, iOS shows an interstitial each time the shop finishes
				// entering.
				if(bgBlackRenderer.material.color.a <= 0)
				{
					//Show IAB if the user comes back from Store state
					if(!adsRemoved && devicePlatform == PLATFORM_IOS) ShowAnInterstitialAd();
					//
					{ var c = bgBlackRenderer.material.color; c.a = 0; bgBlackRenderer.material.color = c; }
					SyncCloudData();
					shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
					angleRot1 = 0;
					buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale;
					// Every entry opens on the primary-weapon tab with the equipped primary
					// selected and the list scrolled to the top. That is why the up arrow is
					// cleared and the down arrow enabled.
					currentSelectedCategory = CATEGORY_PRIMARY_WPN;
					currentSelectedItem = primaryWeaponEquipped;
					eCategorySelectionTransform.localPosition = buttonCategoryPrimaryWpnRenderer.transform.localPosition;
					eListSelection01Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[currentSelectedItem].transform.localPosition;
					eWpnInfoTransform.gameObject.SetActive(false);
					{ var v = shopItemWeaponsListTransform.localPosition; v.y = 0; shopItemWeaponsListTransform.localPosition = v; }
					shopItemWeaponsListTransform.gameObject.SetActive(true);
					shopItemPowersListTransform.gameObject.SetActive(false);
					shopItemKitListTransform.gameObject.SetActive(false);
					buttonShopWpnInfoRenderer.gameObject.SetActive(true);
					buttonShopArrowUpScript.Clear();
					buttonShopArrowDwScript.Init();
					UpdateShopUI();
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// The buy-coins button pulses by sin(6t) times a quarter of BALOON_BTN_MAX_SCALE,
				// added to the x and y of its default scale.
				angleRot1 += actDeltaTime;
				scaleValue = Mathf.Sin(angleRot1 * 6) * (BALOON_BTN_MAX_SCALE * 0.25f);
				buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale + new Vector3(scaleValue, scaleValue, 0);
				UpdateCoinsEarned();
				// Back requires the Back renderer's GameObject to be active, so while it is hidden
				// neither the button nor Escape leaves the shop. The target is the main menu when
				// the shop was opened from there, otherwise stage select.
				if((bBackBtn01Clicked || Input.GetKeyDown(KeyCode.Escape)) && buttonBack03Renderer.gameObject.activeSelf && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					if(isMainMenuShopping) loopNewState = MAIN_STATE;
					else loopNewState = STAGE_STATE;
				}
				else if(bPlayButtonClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonPlayScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				}
				else if(bBuyIapCoinsClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// The coin button uses COLOR_CHANGE instead of SCALE_DOWN. EXIT still waits
					// for it to report RELEASED.
					buttonBuyCoinsScript.Init(ButtonStandardHandler.COLOR_CHANGE, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_COINS_STATE;					
				}
				else if(bUpLabelPressed && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopArrowUpScript.Init();
					buttonShopArrowDwScript.Init();
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_ARROW_PRESSED);					
					// Held up arrow: the list's y drops by 0.9 units per second and clamps at 0,
					// the top. spinDir and a small acceleration of 0.01 are stored so that after
					// release the glide below continues in the same direction.
					spinDir = -1;
					acceleration = 0.01f;
					if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
					{
						{ var v = shopItemWeaponsListTransform.localPosition; v.y -= actDeltaTime * 0.9f; shopItemWeaponsListTransform.localPosition = v; }
						if(shopItemWeaponsListTransform.localPosition.y < 0) { var v = shopItemWeaponsListTransform.localPosition; v.y = 0; shopItemWeaponsListTransform.localPosition = v; }
					}
					else if (currentSelectedCategory == CATEGORY_POWERS)
					{
						{ var v = shopItemPowersListTransform.localPosition; v.y -= actDeltaTime * 0.9f; shopItemPowersListTransform.localPosition = v; }
						if(shopItemPowersListTransform.localPosition.y < 0) { var v = shopItemPowersListTransform.localPosition; v.y = 0; shopItemPowersListTransform.localPosition = v; }
					}
					else if (currentSelectedCategory == CATEGORY_KIT)
					{
						{ var v = shopItemKitListTransform.localPosition; v.y -= actDeltaTime * 0.9f; shopItemKitListTransform.localPosition = v; }
						if(shopItemKitListTransform.localPosition.y < 0) { var v = shopItemKitListTransform.localPosition; v.y = 0; shopItemKitListTransform.localPosition = v; }
					}					
				}
				else if(bDownLabelPressed && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopArrowUpScript.Init();
					buttonShopArrowDwScript.Init();
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_ARROW_PRESSED);
					// Held down arrow: y grows by 0.9 per second and is clamped per list, at 1.45
					// for weapons, 0.175 for powers and 0.65 for kit. The same limits stop the
					// glide below.
					spinDir = 1;
					acceleration = 0.01f;						
					if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
					{
						{ var v = shopItemWeaponsListTransform.localPosition; v.y += actDeltaTime * 0.9f; shopItemWeaponsListTransform.localPosition = v; }
						if(shopItemWeaponsListTransform.localPosition.y > 1.45f) { var v = shopItemWeaponsListTransform.localPosition; v.y = 1.45f; shopItemWeaponsListTransform.localPosition = v; }
					}
					else if(currentSelectedCategory == CATEGORY_POWERS)
					{
						{ var v = shopItemPowersListTransform.localPosition; v.y += actDeltaTime * 0.9f; shopItemPowersListTransform.localPosition = v; }
						if(shopItemPowersListTransform.localPosition.y > 0.175f) { var v = shopItemPowersListTransform.localPosition; v.y = 0.175f; shopItemPowersListTransform.localPosition = v; }
					}
					else if (currentSelectedCategory == CATEGORY_KIT)
					{
						{ var v = shopItemKitListTransform.localPosition; v.y += actDeltaTime * 0.9f; shopItemKitListTransform.localPosition = v; }
						if(shopItemKitListTransform.localPosition.y > 0.65f) { var v = shopItemKitListTransform.localPosition; v.y = 0.65f; shopItemKitListTransform.localPosition = v; }
					}					
				}
				else if(bCategoryPrimaryWpnClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// On a tab change the selection jumps to that slot's equipped weapon and the
					// highlight moves to it. The info panel closes, the list resets to the top,
					// and the arrows are set for the top position before the UI is rebuilt.
					buttonCategoryPrimaryWpnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					currentSelectedCategory = CATEGORY_PRIMARY_WPN;
					currentSelectedItem = primaryWeaponEquipped;
					eCategorySelectionTransform.localPosition = buttonCategoryPrimaryWpnRenderer.transform.localPosition;
					eListSelection01Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[currentSelectedItem].transform.localPosition;
					eWpnInfoTransform.gameObject.SetActive(false);
					{ var v = shopItemWeaponsListTransform.localPosition; v.y = 0; shopItemWeaponsListTransform.localPosition = v; }
					shopItemWeaponsListTransform.gameObject.SetActive(true);
					shopItemPowersListTransform.gameObject.SetActive(false);
					shopItemKitListTransform.gameObject.SetActive(false);
					buttonShopWpnInfoRenderer.gameObject.SetActive(true);
					buttonShopArrowUpScript.Clear();
					buttonShopArrowDwScript.Init();
					UpdateShopUI();
				}
				else if(bCategorySecondaryWpnClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// The secondary tab shares the weapon list with the primary tab; only
					// currentSelectedCategory and the starting selection differ.
					buttonCategorySecondaryWpnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					currentSelectedCategory = CATEGORY_SECONDARY_WPN;
					currentSelectedItem = secondaryWeaponEquipped;
					eCategorySelectionTransform.localPosition = buttonCategorySecondaryWpnRenderer.transform.localPosition;
					eListSelection01Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[currentSelectedItem].transform.localPosition;
					eWpnInfoTransform.gameObject.SetActive(false);
					{ var v = shopItemWeaponsListTransform.localPosition; v.y = 0; shopItemWeaponsListTransform.localPosition = v; }
					shopItemWeaponsListTransform.gameObject.SetActive(true);
					shopItemPowersListTransform.gameObject.SetActive(false);
					shopItemKitListTransform.gameObject.SetActive(false);
					buttonShopWpnInfoRenderer.gameObject.SetActive(true);
					buttonShopArrowUpScript.Clear();
					buttonShopArrowDwScript.Init();
					UpdateShopUI();
				}
				else if(bCategoryPowersClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Powers and kit reset the selection to item 0 and hide the weapon info
					// button, which applies only to weapons. Their arrows are not reset here.
					buttonCategoryPowersScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					currentSelectedCategory = CATEGORY_POWERS;
					currentSelectedItem = 0;
					eCategorySelectionTransform.localPosition = buttonCategoryPowersRenderer.transform.localPosition;
					eListSelection02Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[currentSelectedItem].transform.localPosition;
					eWpnInfoTransform.gameObject.SetActive(false);
					{ var v = shopItemPowersListTransform.localPosition; v.y = 0; shopItemPowersListTransform.localPosition = v; }
					shopItemWeaponsListTransform.gameObject.SetActive(false);
					shopItemPowersListTransform.gameObject.SetActive(true);
					shopItemKitListTransform.gameObject.SetActive(false);
					buttonShopWpnInfoRenderer.gameObject.SetActive(false);
					UpdateShopUI();					
				}
				else if(bCategoryKitClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCategoryKitScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					currentSelectedCategory = CATEGORY_KIT;
					currentSelectedItem = 0;
					eCategorySelectionTransform.localPosition = buttonCategoryKitRenderer.transform.localPosition;
					eListSelection03Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[currentSelectedItem].transform.localPosition;
					eWpnInfoTransform.gameObject.SetActive(false);
					{ var v = shopItemKitListTransform.localPosition; v.y = 0; shopItemKitListTransform.localPosition = v; }
					shopItemWeaponsListTransform.gameObject.SetActive(false);
					shopItemPowersListTransform.gameObject.SetActive(false);
					shopItemKitListTransform.gameObject.SetActive(true);
					buttonShopWpnInfoRenderer.gameObject.SetActive(false);
					UpdateShopUI();
				}
				else if((bBuyButtonClicked || bUpgradeButtonClicked) && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Upgrade plays the special press sound and Buy the normal one. Both then run
					// the same cost and limit logic.
					if(bBuyButtonClicked) buttonShopBuyScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					else buttonShopUpgradeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_SP_PRESSED);
					// Each category fills actionUpgrade (the request id for UnlockItem),
					// maxUpgrade, actionCost and upgradeableItem (the level array). The shared
					// check after the branches allows the action only while the item's level is
					// below maxUpgrade. It then buys if availableCoins covers actionCost, or on
					// Android shows an alert with the cost. At max level nothing happens beyond
					// the button animation.
					var actionUpgrade = 0;
					var actionCost = 0;
					var maxUpgrade = 0;
					int[] upgradeableItem = null;
					if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
					{
						// Weapon slots 0–11 map in order to the request ids for guns 1–4, shotguns
						// 1–4 and machine guns 1–4.
						if(currentSelectedItem == 0) actionUpgrade = UPGRADE_WPN_GUN_01_REQUEST;
						else if(currentSelectedItem == 1) actionUpgrade = UPGRADE_WPN_GUN_02_REQUEST;
						else if(currentSelectedItem == 2) actionUpgrade = UPGRADE_WPN_GUN_03_REQUEST;
						else if(currentSelectedItem == 3) actionUpgrade = UPGRADE_WPN_GUN_04_REQUEST;
						else if(currentSelectedItem == 4) actionUpgrade = UPGRADE_WPN_SHOTGUN_01_REQUEST;
						else if(currentSelectedItem == 5) actionUpgrade = UPGRADE_WPN_SHOTGUN_02_REQUEST;
						else if(currentSelectedItem == 6) actionUpgrade = UPGRADE_WPN_SHOTGUN_03_REQUEST;
						else if(currentSelectedItem == 7) actionUpgrade = UPGRADE_WPN_SHOTGUN_04_REQUEST;
						else if(currentSelectedItem == 8) actionUpgrade = UPGRADE_WPN_MACHINEGUN_01_REQUEST;
						else if(currentSelectedItem == 9) actionUpgrade = UPGRADE_WPN_MACHINEGUN_02_REQUEST;
						else if(currentSelectedItem == 10) actionUpgrade = UPGRADE_WPN_MACHINEGUN_03_REQUEST;
						else if(currentSelectedItem == 11) actionUpgrade = UPGRADE_WPN_MACHINEGUN_04_REQUEST;
						// Weapons have levels 0 (not owned), 1 and 2. From level 0 the full price
						// is charged, and from level 1 half the price, truncated: 1500 gives 750
						// and 999 gives 499. At level 2 actionCost stays 0, but the limit check
						// blocks the action.
						maxUpgrade = 2;
						upgradeableItem = weaponsUpgradeState;
						if(weaponsUpgradeState[currentSelectedItem] == 0) actionCost = weaponsCosts[currentSelectedItem];
						else if(weaponsUpgradeState[currentSelectedItem] == 1) actionCost = (int)(weaponsCosts[currentSelectedItem] * 0.5f);
					}
					else if(currentSelectedCategory == CATEGORY_POWERS)
					{
						if(currentSelectedItem == 0) actionUpgrade = UPGRADE_POW_01_REQUEST;
						else if(currentSelectedItem == 1) actionUpgrade = UPGRADE_POW_02_REQUEST;
						else if(currentSelectedItem == 2) actionUpgrade = UPGRADE_POW_03_REQUEST;
						else if(currentSelectedItem == 3) actionUpgrade = UPGRADE_POW_04_REQUEST;
						maxUpgrade = 5;
						upgradeableItem = powersUpgradeState;
						// Powers go up to level 5 and cost base × (level + 1), so a base of 200 at
						// level 2 costs 600.
						actionCost = powersCosts[currentSelectedItem] * (powersUpgradeState[currentSelectedItem] + 1);
					}
					else if (currentSelectedCategory == CATEGORY_KIT)
					{
						// Kit-tab items 0–2 are stat upgrades and items 3–6 are kit upgrades, each
						// with its own cap: 4 for the first stat, 2 for the first kit item, and 5
						// for the rest.
						if(currentSelectedItem == 0) { actionUpgrade = UPGRADE_STAT_01_REQUEST; maxUpgrade = 4; }
						else if(currentSelectedItem == 1) { actionUpgrade = UPGRADE_STAT_02_REQUEST; maxUpgrade = 5; }
						else if(currentSelectedItem == 2) { actionUpgrade = UPGRADE_STAT_03_REQUEST; maxUpgrade = 5; }
						else if(currentSelectedItem == 3) { actionUpgrade = UPGRADE_KIT_01_REQUEST; maxUpgrade = 2; }
						else if(currentSelectedItem == 4) { actionUpgrade = UPGRADE_KIT_02_REQUEST; maxUpgrade = 5; }
						else if(currentSelectedItem == 5) { actionUpgrade = UPGRADE_KIT_03_REQUEST; maxUpgrade = 5; }
						else if(currentSelectedItem == 6) { actionUpgrade = UPGRADE_KIT_04_REQUEST; maxUpgrade = 5; }
						// This test only works if UPGRADE_STAT_01..03_REQUEST form an ordered,
						// contiguous range of ids, which is how stats are told apart from kit
						// items.
						if(actionUpgrade >= UPGRADE_STAT_01_REQUEST && actionUpgrade <= UPGRADE_STAT_03_REQUEST)
						{
							upgradeableItem = statUpgradeState;
							// Stats index statCosts and statUpgradeState directly with the tab
							// position 0–2.
							actionCost = statCosts[currentSelectedItem] * (statUpgradeState[currentSelectedItem] + 1);
						}
						else
						{
							upgradeableItem = kitUpgradeState;
							// Kit items sit at tab positions 3–6, but their arrays start at 0, so
							// position 5 reads kitCosts[2] and kitUpgradeState[2]. The limit check
							// after this block uses the same minus-3 offset.
							if(currentSelectedItem > 2) actionCost = kitCosts[currentSelectedItem - 3] * (kitUpgradeState[currentSelectedItem - 3] + 1);
						}
					}
					//If the item has reached its maximum upgrade level then do nothing
					if(((currentSelectedCategory != CATEGORY_KIT) && (upgradeableItem[currentSelectedItem] < maxUpgrade)) || (currentSelectedCategory == CATEGORY_KIT && currentSelectedItem < 3 && upgradeableItem[currentSelectedItem] < maxUpgrade) || (currentSelectedCategory == CATEGORY_KIT && currentSelectedItem > 2 && upgradeableItem[currentSelectedItem - 3] < maxUpgrade))
					{
						//If the player has the needed amount of coins then execute buy -> unlock
						if(availableCoins >= actionCost)
						{
							//Buy or upgrade item from shop items
							if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_DESKTOP)
							 UnlockItem(actionUpgrade, true);
						}
						//If not show pop up and ask the user to buy some IAP with real money
						else if(devicePlatform == PLATFORM_ANDROID)
							EtceteraAndroid.showAlert("Need more Cash?", "Earn " + actionCost + " $ to upgrade.", "Ok", "Get $$$!");
						else if(devicePlatform == PLATFORM_IOS) { /* iOS SHOW UPGRADE MSG BOX */ }
					}
					
				}
				else if(bEquipButtonClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Equip applies to weapons only; for powers and kit it just refreshes the UI.
					// The equipped weapons are written to PlayerPrefs when Play is pressed.
					buttonShopEquipScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
					{
						if(currentSelectedCategory == CATEGORY_PRIMARY_WPN) primaryWeaponEquipped = currentSelectedItem;
						else if(currentSelectedCategory == CATEGORY_SECONDARY_WPN) secondaryWeaponEquipped = currentSelectedItem;
					}
					UpdateShopUI();
				}
				else if(bShopWpnInfoClicked && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopWpnInfoScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					// Mirrors the info button's z rotation. 90° becomes -90°, which Unity reads
					// back as 270°, and the next press sets -270°, the same as 90°, so the arrow
					// flips between two orientations as the panel toggles.
					var actRot = buttonShopWpnInfoRenderer.transform.localEulerAngles.z * -1;
					{ var v = buttonShopWpnInfoRenderer.transform.localEulerAngles; v.z = actRot; buttonShopWpnInfoRenderer.transform.localEulerAngles = v; }
					eWpnInfoTransform.gameObject.SetActive(!eWpnInfoTransform.gameObject.activeSelf);
					UpdateShopUI();
				}
				else
				{
					// No button action happened this frame: handle item taps for the visible
					// category, then continue any list glide.
					if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
					{
						for(var i = 0; i < bPurchaseWpolist.Length; i++) if(bPurchaseWpolist[i] && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
						{
							// Slots 0, 1, 4 and 8 can always be selected; any other slot needs the
							// slot before it owned (level above 0). Slots 0–3 are guns, 4–7
							// shotguns and 8–11 machine guns. For example, tapping slot 6 while
							// slot 5 is at level 0 shows "buy the previous Shotgun first" on
							// Android and skips the selection.
							switch(i)
							{
								case 0:
								case 1:
								case 4:
								case 8:
									break;
								default:
									if(weaponsUpgradeState[i - 1] == 0)
									{
										string errorItemWpn = null;
										if(i <= 3) errorItemWpn = "Gun";
										else if(i <= 7) errorItemWpn = "Shotgun";
										else if(i <= 11) errorItemWpn = "Machinegun";
										if(devicePlatform == PLATFORM_ANDROID) EtceteraAndroid.showAlert("Unavailable!", "You have to buy the previous " + errorItemWpn + " first!", "Ok");
										else if(devicePlatform == PLATFORM_IOS) { /* SHOW UNAVAILABLE IOS MSG BOX */ }										
										// continue inside the switch moves on to the next index of
										// the for loop, skipping the selection code below for this
										// slot.
										continue;
									}
									break;
							}
							// Selecting a slot only moves the highlight and refreshes the UI;
							// buying happens through Buy or Upgrade.
							buttonItemsWeaponsPurchaseScript[i].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
							currentSelectedItem = i;
							eListSelection01Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[i].transform.localPosition;
							UpdateShopUI();
						}
					}
					else if(currentSelectedCategory == CATEGORY_POWERS)
					{
						// Taps on powers and kit select directly, with no ownership order.
						for(var i = 0; i < bPurchasePowerslist.Length; i++) if(bPurchasePowerslist[i] && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
						{
							buttonItemsPowersPurchaseScript[i].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
							currentSelectedItem = i;
							eListSelection02Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[i].transform.localPosition;
							UpdateShopUI();
						}
					}
					else if(currentSelectedCategory == CATEGORY_KIT)
					{
						for(var i = 0; i < bPurchaseKitlist.Length; i++) if(bPurchaseKitlist[i] && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
						{
							buttonItemsKitPurchaseScript[i].Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
							currentSelectedItem = i;
							eListSelection03Transform.localPosition = buttonItemsWeaponsPurchaseRenderer[i].transform.localPosition;
							UpdateShopUI();
						}
					}

					//SMOOTH SPIN	
					if(acceleration > 0)
					{
						// Glide after release: the speed loses 0.05 per second, and y moves by
						// speed·spinDir each frame without time scaling. From 0.01 at 60 fps the
						// speed drops about 0.0008 per frame, giving about 12 more steps and
						// roughly 0.058 units of extra travel.
						acceleration -= actDeltaTime * 0.05f;
						if(acceleration < 0) acceleration = 0;
						if(currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
						{
							{ var v = shopItemWeaponsListTransform.localPosition; v.y += (acceleration * spinDir); shopItemWeaponsListTransform.localPosition = v; }
							// Reaching a limit stops the glide and clears the arrow pointing that
							// way; the opposite arrow is left as it was.
							if(spinDir == 1 && shopItemWeaponsListTransform.localPosition.y > 1.45f)
							{
								{ var v = shopItemWeaponsListTransform.localPosition; v.y = 1.45f; shopItemWeaponsListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowDwScript.Clear();
							}
							else if (spinDir == -1 && shopItemWeaponsListTransform.localPosition.y < 0)
							{
								{ var v = shopItemWeaponsListTransform.localPosition; v.y = 0; shopItemWeaponsListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowUpScript.Clear();
							}
						}
						else if(currentSelectedCategory == CATEGORY_POWERS)
						{
							{ var v = shopItemPowersListTransform.localPosition; v.y += (acceleration * spinDir); shopItemPowersListTransform.localPosition = v; }
							if(spinDir == 1 && shopItemPowersListTransform.localPosition.y > 0.175f)
							{
								{ var v = shopItemPowersListTransform.localPosition; v.y = 0.175f; shopItemPowersListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowDwScript.Clear();
							}
							else if (spinDir == -1 && shopItemPowersListTransform.localPosition.y < 0)
							{
								{ var v = shopItemPowersListTransform.localPosition; v.y = 0; shopItemPowersListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowUpScript.Clear();
							}
						}
						else if(currentSelectedCategory == CATEGORY_KIT)
						{
							{ var v = shopItemKitListTransform.localPosition; v.y += (acceleration * spinDir); shopItemKitListTransform.localPosition = v; }
							if(spinDir == 1 && shopItemKitListTransform.localPosition.y > 0.65f)
							{
								{ var v = shopItemKitListTransform.localPosition; v.y = 0.65f; shopItemKitListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowDwScript.Clear();
							}
							else if (spinDir == -1 && shopItemKitListTransform.localPosition.y < 0)
							{
								{ var v = shopItemKitListTransform.localPosition; v.y = 0; shopItemKitListTransform.localPosition = v; }
								acceleration = 0;
								buttonShopArrowUpScript.Clear();
							}
						}
					}
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Back from the shop: once the Back animation and the fade-out finish,
				// isMainMenuShopping is reset and the state goes to stage select or the main menu,
				// as chosen when Back was pressed.
				if((loopNewState == STAGE_STATE || loopNewState == MAIN_STATE) && buttonBack03Script.state == ButtonStandardHandler.RELEASED)
				{
					if(shopItemsScreenTransitionScript.state == ScreenTransition.NONE) shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(shopItemsScreenTransitionScript.state == ScreenTransition.DONE)
					{
						shopItemsScreenTransitionScript.Clear();
						isMainMenuShopping = false;
						if(loopNewState == STAGE_STATE) loopMainState = STAGE_STATE; else loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SHOP_ITEMS_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == SHOP_COINS_STATE && buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED)
				{
					// Coin-shop path: wait for the coin button, fade out, then switch.
					if(shopItemsScreenTransitionScript.state == ScreenTransition.NONE) shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(shopItemsScreenTransitionScript.state == ScreenTransition.DONE)
					{
						shopItemsScreenTransitionScript.Clear();
						loopMainState = SHOP_COINS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SHOP_ITEMS_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == PLAY_STATE && buttonPlayScript.state == ButtonStandardHandler.RELEASED)
				{
					//Start black fade out if is needed
					if(bgBlackRenderer.material.color.a == 0)
					{
						// An exact alpha of 0 marks the first frame of the Play exit: music stops,
						// loading text appears, the fade-out starts and the equipped weapons are
						// saved. The overlay alpha rises right after, so this block runs once.
						AudioManager.StopMusic();
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						if(shopItemsScreenTransitionScript.state == ScreenTransition.NONE) shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
						PlayerPrefs.SetInt("primaryWeaponEquipped", primaryWeaponEquipped);
						PlayerPrefs.SetInt("secondaryWeaponEquipped", secondaryWeaponEquipped);
						if(!adsRemoved) StartCoroutine(ShowBannerAd(true, 0));
					}
					//
					{ var c = bgBlackRenderer.material.color; c.a += actDeltaTime; bgBlackRenderer.material.color = c; }
					// Both the overlay (one unit per second, about one second) and the shop fade
					// must finish. Android then shows an interstitial unless ads are removed and
					// checks the Google+ connection. Menu assets are unloaded before in-game
					// assets load, and PLAY starts with the overlay opaque so its ENTER can fade
					// it out.
					if(bgBlackRenderer.material.color.a >= 1f && shopItemsScreenTransitionScript.state == ScreenTransition.DONE)
					{
						//Show IAB if the user comes back from Stage state
						if(!adsRemoved && devicePlatform == PLATFORM_ANDROID) ShowAnInterstitialAd();
						//Check if the player is logged to G+ when a new run is starting
						if(devicePlatform == PLATFORM_ANDROID) SocialGaming.CheckConnectionToGooglePlus();
						//
						shopItemsScreenTransitionScript.Clear();
						{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
						//
						UnloadMenuAssets();
						CleanUp();
						LoadInGameAssets();
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SHOP_ITEMS_STATE;
						loopNewState = NONE;
					}
				}
			}
		}

//##################################################################### SHOP_COINS_STATE

		else if(loopMainState == SHOP_COINS_STATE)
		{
			// Coin-shop ENTER lasts one frame: UI, cloud sync, fade-in, and the ads-removed labels
			// when adsRemoved is set.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				SyncCloudData();
				shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				//Show Ads Removed labels if needed
				if(adsRemoved)
				{
					textAdsRemoved01.text = "*Ads removed!";
					textAdsRemoved02.text = string.Empty;
				}
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Keeps the coin display current, including right after a desktop purchase below.
				UpdateCoinsEarned();
				// Back or Escape returns to the item shop.
				if((bBackBtn01Clicked || Input.GetKeyDown(KeyCode.Escape)) && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				}
				else if(bBuyIapClick00 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// On Android a pack is bought through GoogleIAB with its product id when
					// in-app billing is supported; otherwise an alert says it is unavailable. On
					// desktop the coins are added at once: 5000, 15000, 50000, 100000 and 250000
					// for packs 1 to 5. iOS does nothing.
					buttonCoinsPurchase01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//ANDROID
					if(devicePlatform == PLATFORM_ANDROID)
					{
						//Show IAB only if they're supported on Android
						if(isInAppBillingSupported) Prime31.GoogleIAB.purchaseProduct(PURCHASE_ID_01);
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					}
					//iOS
					else if(devicePlatform == PLATFORM_IOS) { /* IOS BUY! */ }
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 5000;
				}
				else if(bBuyIapClick01 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//ANDROID
					if(devicePlatform == PLATFORM_ANDROID)
					{
						//Show IAB only if they're supported on Android
						if(isInAppBillingSupported) Prime31.GoogleIAB.purchaseProduct(PURCHASE_ID_02);
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					}
					//iOS
					else if(devicePlatform == PLATFORM_IOS) { /* IOS BUY! */ }
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 15000;
				}
				else if(bBuyIapClick02 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//ANDROID
					if(devicePlatform == PLATFORM_ANDROID)
					{
						//Show IAB only if they're supported on Android
						if(isInAppBillingSupported) Prime31.GoogleIAB.purchaseProduct(PURCHASE_ID_03);
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					}
					//iOS
					else if(devicePlatform == PLATFORM_IOS) { /* IOS BUY! */ }
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 50000;
				}
				else if(bBuyIapClick03 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//ANDROID
					if(devicePlatform == PLATFORM_ANDROID)
					{
						//Show IAB only if they're supported on Android
						if(isInAppBillingSupported) Prime31.GoogleIAB.purchaseProduct(PURCHASE_ID_04);
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					}
					//iOS
					else if(devicePlatform == PLATFORM_IOS) { /* IOS BUY! */ }
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 100000;
				}
				else if(bBuyIapClick04 && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase05Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//ANDROID
					if(devicePlatform == PLATFORM_ANDROID)
					{
						//Show IAB only if they're supported on Android
						if(isInAppBillingSupported) Prime31.GoogleIAB.purchaseProduct(PURCHASE_ID_05);
						else EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
					}
					//iOS
					else if(devicePlatform == PLATFORM_IOS) { /* IOS BUY! */ }
					else if(devicePlatform == PLATFORM_DESKTOP) availableCoins += 250000;
				}
			}
			else if(loopSubState == EXIT_STATE && loopNewState == SHOP_ITEMS_STATE && buttonBack04Script.state == ButtonStandardHandler.RELEASED)
			{
				// This EXIT needs loopNewState SHOP_ITEMS_STATE and a released Back button
				// together. It then fades out and returns to the item shop.
				if(shopCoinsScreenTransitionScript.state == ScreenTransition.NONE) shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
				else if(shopCoinsScreenTransitionScript.state == ScreenTransition.DONE)
				{
					shopCoinsScreenTransitionScript.Clear();
					loopMainState = SHOP_ITEMS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SHOP_COINS_STATE;
					loopNewState = NONE;
				}
			}
		}

//##################################################################### PLAY_STATE

		else if(loopMainState == PLAY_STATE)
		{
			// PLAY ENTER branches on the stage's own state: NONE means a new run, UPDATING means
			// resuming after a pause or a save. Any other stage state leaves the sub-state at
			// ENTER to be checked again next frame.
			if(loopSubState == ENTER_STATE)
			{
				if(StageHandler.stageState == StageHandler.NONE)
				{
					//Init Stage and Scene
					stageScript.Init();
					// needInGameFadeIn makes UPDATE fade the black overlay out before the HUD is
					// built.
					needInGameFadeIn = true;
					// Stage numbers below 10 get a leading zero: 7 becomes "Stage 07" and 12 stays
					// "Stage 12".
					if(StageHandler.currentStage < 10) textStartStage.text = "Stage 0" + StageHandler.currentStage;
					else textStartStage.text = "Stage " + StageHandler.currentStage;
					bgStaticRenderer.gameObject.SetActive(false);
					// A new run allows one continue offer on game over.
					continueRemaining = 1;
					SearchForMissions();
					// Music starts here only when the run comes from the shop.
					if(loopPrevState == SHOP_ITEMS_STATE) AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					// The screen is kept awake during play on mobile. It is set back to the system
					// setting on leaving play and on returning to the menus.
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					if(!adsRemoved) PreCacheInterstitialAd();
					// ShowBannerAd is started with 15f for a new run, while a resumed run below
					// uses 5f.
					if(!adsRemoved) StartCoroutine(ShowBannerAd(false, 15f));
					//
					if(!adsRemoved && !ChartboostAndroid.hasCachedRewardedVideo("Default"))
						ChartboostAndroid.cacheRewardedVideo("Default");
					loopSubState = UPDATE_STATE;
				}
				else if(StageHandler.stageState == StageHandler.UPDATING)
				{
					needInGameFadeIn = true;
					// A resumed run always restarts the in-game music, which PauseMusic stopped
					// when pausing.
					AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					if(!adsRemoved) StartCoroutine(ShowBannerAd(false, 5f));
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				//##################################### REQUIRED GLOBALS OUT OF PLAY
				if(StageHandler.stageState == StageHandler.INITIALIZING || StageHandler.stageState == StageHandler.WAITING || StageHandler.stageState == StageHandler.UPDATING)
				{
					//
					if(needInGameFadeIn)
					{
						// UPDATE works only while the stage is initialising, waiting or updating.
						// The loading text hides once the stage leaves INITIALIZING, and the
						// overlay fades at 2 units per second, about 0.5 s from opaque.
						if(StageHandler.stageState != StageHandler.INITIALIZING && textLoading.gameObject.activeSelf)
						{
							textLoading.gameObject.SetActive(false);
							textLoading.renderer.enabled = false;
						}
						{ var c = bgBlackRenderer.material.color; c.a -= actDeltaTime * 2; bgBlackRenderer.material.color = c; }
						if(bgBlackRenderer.material.color.a <= 0)
						{
							// Once faded, the overlay renderer is switched off, and ActivateUI
							// plus SetupUIForPlayer build the in-game HUD. needInGameFadeIn then
							// stays false for the rest of this entry.
							needInGameFadeIn = false;
							bgBlackRenderer.enabled = false;
							{ var c = bgBlackRenderer.material.color; c.a = 0; bgBlackRenderer.material.color = c; }
							//Active main camera canvas input names
							ActivateUI();
							SetupUIForPlayer();
						}
					}
					else
					{
						//Check for IN GAME state required actions
						if(needGameOverState && StageHandler.stageState == StageHandler.UPDATING && currentHowToPlayState == NONE)
						{
							// Game over is entered only while the stage is updating and no
							// tutorial is showing. Any pending pause request is dropped, and a
							// completed mission detours through the missions screen before game
							// over.
							gameInPause = true;
							if(needGamePauseState) needGamePauseState = false;
							loopSubState = EXIT_STATE;
							//Check for gained missions
							if(!CheckForCompletedMission()) loopNewState = GAMEOVER_STATE;
							else loopNewState = MISSIONS_STATE;
						}
						else
						{
							//Pause is triggered from the UI, momentarily replaced with Escape key (Android/Desktop)
							if((needGamePauseState || bPauseButtonClicked || Input.GetKeyDown(KeyCode.Escape)) && currentHowToPlayState == NONE)
							{
								// Pause acts only while the stage is updating; a pending
								// needGamePauseState at other times is cleared rather than kept.
								// needGamePauseState stays true through the pause and is cleared
								// on resume.
								if(StageHandler.stageState == StageHandler.UPDATING)
								{
									buttonPauseScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
									gameInPause = true;
									if(!needGamePauseState) needGamePauseState = true;
									AudioManager.PauseMusic();
									loopSubState = EXIT_STATE;
									loopNewState = PAUSE_STATE;
								}
								else if(needGamePauseState) needGamePauseState = false;
							}
							else if(StageHandler.stageState == StageHandler.UPDATING)
							{
								//How to play Off - HowToOff > HowToOn - InGame --> Keep in game!
								if(currentHowToPlayState == HOW_TO_OFF)
								{
									// Tutorial close: once Resume02 has finished animating,
									// howToManagerScript.Clear() is called. When it returns true
									// the game unpauses, the HUD returns and the dim overlay goes
									// away. When it returns false, only the tutorial state resets
									// to NONE.
									if(buttonResume02Script.state == ButtonStandardHandler.RELEASED)
										if(howToManagerScript.Clear())
										{
											//
											gameInPause = false;
											currentHowToPlayState = NONE;
											//
											buttonResume02Renderer.gameObject.SetActive(false);
											buttonPauseRenderer.gameObject.SetActive(true);
											textPlayScore.gameObject.SetActive(true);
											if(ScoreHandler.showComboStat) ScoreHandler.textComboTransform.gameObject.SetActive(true);
											if(ScoreHandler.showCoinsStat) ScoreHandler.textCoinsTransform.gameObject.SetActive(true);
											if(ScoreHandler.showScoreStat) ScoreHandler.textScoreTransform.gameObject.SetActive(true);
											bgBlackRenderer.enabled = false;
											{ var c = bgBlackRenderer.material.color; c.a = 0; bgBlackRenderer.material.color = c; }
										}
										else currentHowToPlayState = NONE;
								}
								//How to off pressed - InGame > HowToPlay - HowToOff!
								else if(bResume02ButtonClicked)
								{
									// Pressing Resume02 does not close the tutorial at once. It
									// sets HOW_TO_OFF, and the branch above completes the close on
									// later frames.
									buttonResume02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
									currentHowToPlayState = HOW_TO_OFF;
								}
								//How to on - InGame > Gamepause - HowToOn!
								else if(needHowToPlayPause)
								{
									//
									gameInPause = true;
									// A tutorial request pauses play, starts the how-to manager
									// and swaps Pause for Resume02. It also hides the score, stat
									// and floating-score texts.
									needHowToPlayPause = false;
									currentHowToPlayState = HOW_TO_ON;
									howToManagerScript.Init();
									//
									buttonResume02Renderer.gameObject.SetActive(true);
									buttonPauseRenderer.gameObject.SetActive(false);
									textPlayScore.gameObject.SetActive(false);
									if(ScoreHandler.showComboStat) ScoreHandler.textComboTransform.gameObject.SetActive(false);
									if(ScoreHandler.showCoinsStat) ScoreHandler.textCoinsTransform.gameObject.SetActive(false);
									if(ScoreHandler.showScoreStat) ScoreHandler.textScoreTransform.gameObject.SetActive(false);
									textEnemyScoreScript.Clear();
									textHeadshotScript.Clear();
									textGirlScoreScript.Clear();
									textPowerScript.Clear();
									// The overlay renderer is re-enabled at half alpha to dim the
									// scene behind the tutorial. Closing the tutorial disables it
									// and sets alpha to 0.
									bgBlackRenderer.enabled = true;
									{ var c = bgBlackRenderer.material.color; c.a = 0.5f; bgBlackRenderer.material.color = c; }
								}
								//
								if(ScoreHandler.currentScore != ScoreHandler.lastScore)
								{
									// The score text is rebuilt only when the score changes; for
									// example, 1250 gives "1250 pts".
									textPlayScore.text = string.Empty + ScoreHandler.currentScore + " pts";
									ScoreHandler.lastScore = ScoreHandler.currentScore;
								}
								//Temporal var needed to update values to the UI vars
								var actWeaponShots = 0;
								// The active weapon's ammo drives reload availability, the shoot
								// button's colour, the bullet icons and the reload spin below.
								if(PlayerHandler.primaryEnabled) actWeaponShots = PlayerHandler.primaryCurrentShots; else actWeaponShots = PlayerHandler.secondaryCurrentShots;
								//Check for reload button pressed and action allowed
								if((bShowReloadActionButton || Input.GetKeyDown(KeyCode.R)) && !SightHandler.onReload && actWeaponShots != PlayerHandler.maxShots && currentHowToPlayState == NONE && !bPauseButtonClicked)
								{
									// Reload (button or R) needs no reload in progress, a magazine
									// that is not full, no tutorial and no Pause tap this frame.
									// Setting lastShotCount = -1 forces the shoot-button colour
									// check below to repaint.
									buttonActionReloadScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.NONE);
									lastShotCount = -1;
									PlayerHandler.executeReloadAction = true;
								}
								//Check for action shoot button pressed
								else if(bShowShootActionButton && !SightHandler.onReload && currentHowToPlayState == NONE && !bPauseButtonClicked)
								{
									// Shooting needs the same conditions except the full-magazine
									// test. Reload wins when both are requested in one frame.
									buttonActionShootScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.NONE);
									lastShotCount = -1;
									PlayerHandler.executeShootAction = true;
								}
								else
								{
									// Both action requests are cleared on frames with neither
									// input, so PlayerHandler sees them as per-frame requests.
									PlayerHandler.executeShootAction = false;
									PlayerHandler.executeReloadAction = false;
								}
								//Check for wpn switch button pressed
								if((bPrimaryWpnBtnClicked || Input.GetKeyDown(KeyCode.W)) && !PlayerHandler.primaryEnabled && !SightHandler.onReload && currentHowToPlayState == NONE && !bPauseButtonClicked)
								{
									// W toggles weapons. The first branch needs primary off and
									// the second needs primary on, so a W press switches to the
									// other weapon when switching is allowed. The active weapon's
									// button turns cyan and the other turns white.
									buttonWpnPrimaryScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_WPN_SWITCH);
									buttonWpnPrimaryRenderer.material.color = Color.cyan;
									buttonWpnSecondaryRenderer.material.color = Color.white;
									lastShotCount = -1;
									PlayerHandler.executeWpnSwitchAction = true;
								}
								else if((bSecondaryWpnBtnClicked || Input.GetKeyDown(KeyCode.W)) && PlayerHandler.primaryEnabled && !SightHandler.onReload && currentHowToPlayState == NONE && !bPauseButtonClicked)
								{
									buttonWpnSecondaryScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_WPN_SWITCH);
									buttonWpnPrimaryRenderer.material.color = Color.white;
									buttonWpnSecondaryRenderer.material.color = Color.cyan;
									lastShotCount = -1;
									PlayerHandler.executeWpnSwitchAction = true;
								}
								else PlayerHandler.executeWpnSwitchAction = false;
								//Check for powerup button pressed
								if((bShowPowerUpActionButton || Input.GetKeyDown(KeyCode.M)) && currentHowToPlayState == NONE && !bPauseButtonClicked)
								{
									//Play sound
									AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
									//
									buttonPowerUpRenderer.gameObject.SetActive(false);
									// Using the power-up (button or M) hides its button, requests
									// the power action, empties the energy bar and shows the
									// power's name text.
									PlayerHandler.executePowUpAction = true;
									PlayerHandler.energyCharge = 0;
									textPowerScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								else PlayerHandler.executePowUpAction = false;
								//Check if enemy score string has to be created
								if(needEnemyScoreText)
								{
									//
									needEnemyScoreText = false;
									//Generate current score texture
									textEnemyScore.text = "+" + EnemyHandler.enemyLatestScore + " pts";
									// The floating enemy score uses EnemyHandler's latest score,
									// for example "+150 pts", and the headshot text is added when
									// that hit was a headshot. The flag is cleared first, so each
									// event is shown once.
									if(EnemyHandler.enemyIsHeadShot) textHeadshotScript.Init(SimpleTextHandler.START_FADE_IN);
									textEnemyScoreScript.Init(ScoreOnScreenHandler.START_FADE_IN);
								}
								//Check for score and penalty text
								if(needGirlScoreText)
								{
									//
									needGirlScoreText = false;
									// A saved girl shows the count and a gold (1, 0.784, 0)
									// "+score". A killed girl shows "Girl Killed!!!" and a red
									// "-score" instead. The success text wins if both flags are
									// set in one frame.
									textGirlsCount.text = "Girls Saved x" + ScoreHandler.savedGirlsCount;
									textGirlScore.text = "+" + MaidenHandler.MAIDEN_SUCCESS_SCORE + " pts";
									textGirlScore.renderer.material.color = new Color(1.0f, 0.784f, 0.0f, 1.0f);
									textGirlsCountScript.Init(SimpleTextHandler.START_FADE_IN);
									textGirlScoreScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								else if(needGirlScorePenaltyText)
								{
									//
									needGirlScorePenaltyText = false;
									textGirlsCount.text = "Girl Killed!!!";
									textGirlScore.text = "-" + MaidenHandler.MAIDEN_FAILURE_SCORE + " pts";
									textGirlScore.renderer.material.color = Color.red;
									textGirlsCountScript.Init(SimpleTextHandler.START_FADE_IN);
									textGirlScoreScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								//Check shoot button state
								if(lastShotCount != actWeaponShots)
								{
									// The shoot button turns white when empty and orange (1, 0.75,
									// 0) with ammo. It is repainted only when the count differs
									// from lastShotCount.
									lastShotCount = actWeaponShots;
									if(actWeaponShots == 0) buttonActionShootRenderer.material.color = Color.white;
									else if(actWeaponShots > 0) buttonActionShootRenderer.material.color = new Color(1, 0.75f, 0, 1);
								}
								//
								for(var i = 0; i < eWpnBulletsRenderer.Length; i++)
								{
									//Handling visible state of the bullets
									if(i < actWeaponShots && !eWpnBulletsRenderer[i].gameObject.activeSelf) eWpnBulletsRenderer[i].gameObject.SetActive(true);
									else if(i >= actWeaponShots && eWpnBulletsRenderer[i].gameObject.activeSelf) eWpnBulletsRenderer[i].gameObject.SetActive(false);
									//Handling visible bullets type
									if(PlayerHandler.gunEnabled && eWpnBulletsRenderer[i].sharedMaterial.mainTexture != bulletsTypeTexList[0])
										eWpnBulletsRenderer[i].sharedMaterial.mainTexture = bulletsTypeTexList[0];
									else if(PlayerHandler.machinegunEnabled && eWpnBulletsRenderer[i].sharedMaterial.mainTexture != bulletsTypeTexList[1])
										eWpnBulletsRenderer[i].sharedMaterial.mainTexture = bulletsTypeTexList[1];
									else if(PlayerHandler.shotgunEnabled && eWpnBulletsRenderer[i].sharedMaterial.mainTexture != bulletsTypeTexList[2])
										eWpnBulletsRenderer[i].sharedMaterial.mainTexture = bulletsTypeTexList[2];
								}
								//
								if(!SightHandler.onReload && actWeaponShots != PlayerHandler.maxShots && buttonActionReloadRenderer.material.color == Color.white) 
									buttonActionReloadRenderer.material.color = new Color(0, 1, 0.6f, 1);
								else if((SightHandler.onReload || actWeaponShots == PlayerHandler.maxShots) && buttonActionReloadRenderer.material.color.r < 0.5f)
									buttonActionReloadRenderer.material.color = Color.white;
								// The bullet loop above shows one icon per remaining shot and sets
								// the bullet texture for the active weapon type. The reload button
								// turns green-cyan (0, 1, 0.6) when reloading is possible and
								// white when not, using the red channel to tell the two apart. It
								// spins faster the emptier the magazine: 350°/s at 0 shots, 250 at
								// 1, 150 at 2 (about 5.6°, 4.2° and 2.5° per frame at 60 fps),
								// otherwise it rests at 180°.
								if(actWeaponShots < PlayerHandler.maxShots && actWeaponShots == 0 && !SightHandler.onReload)
									buttonActionReloadTransform.Rotate(0, 0, actDeltaTime * 350);
								else if(actWeaponShots < PlayerHandler.maxShots && actWeaponShots == 1 && !SightHandler.onReload)
									buttonActionReloadTransform.Rotate(0, 0, actDeltaTime * 250);
								else if(actWeaponShots < PlayerHandler.maxShots && actWeaponShots == 2 && !SightHandler.onReload)
									buttonActionReloadTransform.Rotate(0, 0, actDeltaTime * 150);
								else buttonActionReloadTransform.localEulerAngles = new Vector3(0, 0, 180);
								//
								var actLifeCount = PlayerHandler.hp;
								// Life icons refresh only when hp changes. Indices below hp and
								// above 6 are shown, so for hp 3 icons 0–2 are on, 3–6 are off,
								// and any from 7 up stay on.
								if(lastLifeCount != actLifeCount)
								{
									lastLifeCount = actLifeCount;
									for(var i = 0; i < eLifeStepsRenderer.Length; i++)
										if(i < PlayerHandler.hp || i > 6) eLifeStepsRenderer[i].gameObject.SetActive(true);
										else eLifeStepsRenderer[i].gameObject.SetActive(false);
								}
								//Check for PowerUp state
								var actEnergyBarValue = PlayerHandler.energyCharge;
								// Energy is capped at 1.25, which is also the bar's full x scale.
								// Passing it reveals the power-up button, if hidden, and picks a
								// random power.
								if(actEnergyBarValue > 1.25f)
								{
									//
									actEnergyBarValue = PlayerHandler.energyCharge = 1.25f;
									if(!buttonPowerUpRenderer.gameObject.activeSelf)
									{
										//
										buttonPowerUpRenderer.gameObject.SetActive(true);
										buttonPowerUpScript.Init();
										//Start powerup state
										var actPowerUpId = -1;
										// Random.Range with int arguments excludes the upper
										// bound, so randomPower is 0–3 and each power is equally
										// likely.
										var randomPower = Random.Range(0, 4);
										if(randomPower == 0)
										{
											needPow01 = true;
											ePowerInGameRenderer.sharedMaterial.mainTexture = powersModelTexList[2];
											textPower.text = "> Heaven Light";
											// actPowerUpId is the howToTextsNeededList index of
											// that power's tutorial: 9, 8, 7 and 10 for the four
											// powers.
											actPowerUpId = 9;
										}
										else if(randomPower == 1)
										{
											needPow02 = true;
											ePowerInGameRenderer.sharedMaterial.mainTexture = powersModelTexList[1];
											textPower.text = "> Time Freeze";
											actPowerUpId = 8;
										}
										else if(randomPower == 2)
										{
											needPow03 = true;
											ePowerInGameRenderer.sharedMaterial.mainTexture = powersModelTexList[0];
											textPower.text = "> Hell Blast";
											actPowerUpId = 7;
										}
										else if(randomPower == 3)
										{
											needPow04 = true;
											ePowerInGameRenderer.sharedMaterial.mainTexture = powersModelTexList[3];
											textPower.text = "> Holy Arrows";
											actPowerUpId = 10;
										}
										//
										if(actPowerUpId != -1)
											if(enableHowToPlay == 1 && howToTextsNeededList[actPowerUpId] == 0)
											{
												//
												needHowToPlayPause = true;
												// A power's tutorial triggers once, only when
												// tutorials are on and its entry is still 0. The
												// entry is then set to 1 and saved, and the tutorial
												// branch above pauses play on the next frame.
												howToTextsNeededList[actPowerUpId] = 1;
												PlayerPrefs.SetInt("howTo" + actPowerUpId + "-show", howToTextsNeededList[actPowerUpId]);
											}
									}
								}
								//Update PowerUp bar value
								{ var v = energyBarForegroundTransform.localScale; v.x = actEnergyBarValue; energyBarForegroundTransform.localScale = v; }
							}
						}
					}
					// Social services are updated on every frame of these stage states, including
					// during the fade-in.
					SocialGaming.UpdateSocialGaming();
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// PLAY EXIT waits for the Pause button to finish animating for all three targets.
				// For game over and missions it was not pressed by the branch that chose them.
				if(buttonPauseScript.state == ButtonStandardHandler.RELEASED)
				{
					// Pending tutorial, score-text and mission-text requests are dropped, so none
					// of them appears when play resumes or restarts.
					currentHowToPlayState = NONE;
					needHowToPlayPause = false; //WHEN RESTARTED AN IN GAME STATE
					needEnemyScoreText = false;
					needGirlScoreText = false;
					needGirlScorePenaltyText = false;
					needCurrentMissionText = false;
					frameCurrentMissionScript.Clear();
					//Remove sleeping timeout param
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID) Screen.sleepTimeout = SleepTimeout.SystemSetting;
					//Show adbanner if needed from pause state or clear if player dies
					if(!adsRemoved) StartCoroutine(ShowBannerAd(true, 0));
					//
					if(loopNewState == PAUSE_STATE) loopMainState = PAUSE_STATE;
					else if(loopNewState == GAMEOVER_STATE) loopMainState = GAMEOVER_STATE;
					else if(loopNewState == MISSIONS_STATE) loopMainState = MISSIONS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = PLAY_STATE;
					loopNewState = NONE;
				}
			}
		}

//##################################################################### PAUSE_STATE

		else if(loopMainState == PAUSE_STATE)
		{
			// Pause ENTER lasts one frame: the overlay turns on at half alpha, the pause text
			// fades in and the screen fades in.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				bgBlackRenderer.enabled = true;
				{ var c = bgBlackRenderer.material.color; c.a = 0.5f; bgBlackRenderer.material.color = c; }
				textPauseScript.Init(SimpleTextHandler.START_FADE_IN);
				pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// When the text's fade-in completes, it is cleared to NONE and the pause sound
				// plays once; after that the text pulses ±5%. The buttons below need the text at
				// NONE, so they wait for this.
				if(textPauseScript.state == SimpleTextHandler.DONE)
				{
					textPauseScript.Clear();
					AudioManager.PlaySoundFX(AudioManager.UI_PAUSE);
				}
				else if(textPauseScript.state == NONE)
				{
					angleRot1 += actDeltaTime;
					scaleValue = Mathf.Sin(angleRot1 * 6) * 0.05f;
					textPause.transform.localScale = new Vector3(1, 1, 1) + new Vector3(scaleValue, scaleValue, 0);
				}
				// Resume (or Escape) and Menu also require the screen fade to be finished.
				if((bResume01ButtonClicked || Input.GetKeyDown(KeyCode.Escape)) && pauseScreenTransitionScript.state == ScreenTransition.NONE && textPauseScript.state == SimpleTextHandler.NONE)
				{
					buttonResume01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				}
				else if(bMenuButton01Clicked && pauseScreenTransitionScript.state == ScreenTransition.NONE && textPauseScript.state == SimpleTextHandler.NONE)
				{
					buttonMenu01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
					// Leaving for the menu clears the stage with true, as game over's Menu does;
					// Retry and Next use false.
					isInGameShopping = false;
					stageScript.Clear(true);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Resume: after the button and the fade-out finish, the game unpauses, the overlay
				// turns off, the scene is cleaned and PLAY re-enters, where an UPDATING stage
				// restarts music and the HUD fade.
				if(loopNewState == PLAY_STATE && buttonResume01Script.state == ButtonStandardHandler.RELEASED)
				{
					if(pauseScreenTransitionScript.state == ScreenTransition.NONE) pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					else if(pauseScreenTransitionScript.state == ScreenTransition.DONE)
					{
						pauseScreenTransitionScript.Clear();
						gameInPause = false;
						needGamePauseState = false;
						bgBlackRenderer.enabled = false;
						{ var c = bgBlackRenderer.material.color; c.a = 0; bgBlackRenderer.material.color = c; }
						//
						stageScript.CleanUpScene();
						CleanUp();
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
					}
				}
				else if(loopNewState == MAIN_STATE && buttonMenu01Script.state == ButtonStandardHandler.RELEASED)
				{
					// The loading text's active state guards the one-time setup: the first frame
					// shows it and starts the fade-out. The overlay then rises one unit per
					// second.
					if(!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						if(pauseScreenTransitionScript.state == ScreenTransition.NONE) pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					}
					//
					{ var c = bgBlackRenderer.material.color; c.a += actDeltaTime; bgBlackRenderer.material.color = c; }
					// Once the overlay is opaque and the fade is done, the pause screen's parent
					// is hidden, the game unpauses, and in-game assets are swapped for menu
					// assets. MAIN ENTER then sees alpha 1 and runs its return setup.
					if(bgBlackRenderer.material.color.a >= 1f && pauseScreenTransitionScript.state == ScreenTransition.DONE)
					{
						pauseScreenTransitionScript.Clear();
						pauseScreenTransitionScript.transform.parent.gameObject.SetActive(false);
						gameInPause = false;
						needGamePauseState = false;
						{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
						//
						stageScript.ClearFinal();
						UnloadInGameAssets();
						CleanUp();
						LoadMenuAssets(true);
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
					}
				}
			}
		}

//##################################################################### GAMEOVER_STATE

		else if(loopMainState == GAMEOVER_STATE)
		{
			// Game-over ENTER is a single frame. It tallies the run, sets the stars and the Next
			// button, and either shows the result or offers one continue.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				//
				ScoreHandler.FlushComboStats();
				stageScript.SaveData();
				// Bonus money is 1% of the score times bonusMoneyFactor, truncated. For example,
				// 12,345 points with a factor of 1.5 give 123.45 × 1.5 = 185.175, so 185, shown
				// added to ScoreHandler.bonusCoinsEarned.
				var bonusMoney = (int)(ScoreHandler.currentScore / 100f * PlayerHandler.bonusMoneyFactor);
				textStatBonusScore.text = "Bonus Score: +" + ScoreHandler.bonusScoreObtained + " pts";
				textStatTotalScore.text = "Total Score: " + ScoreHandler.currentScore + " pts";
				textStatBonusMoney.text = "Bonus Money: +" + (ScoreHandler.bonusCoinsEarned + bonusMoney) + " $";
				textStatTotalMoney.text = "Total Earned: " + ScoreHandler.coinsCollectedCount + " $";
				//Update stars on HUD
				if(PlayerHandler.state == PlayerHandler.DEAD)
				{
					// A dead player gets three empty stars regardless of stars collected. A
					// surviving player gets filled stars for a count of 1 to 3.
					eStar01InGameRenderer.gameObject.SetActive(false);
					eStar02InGameRenderer.gameObject.SetActive(false);
					eStar03InGameRenderer.gameObject.SetActive(false);
					eStar01EmptyInGameRenderer.gameObject.SetActive(true);
					eStar02EmptyInGameRenderer.gameObject.SetActive(true);
					eStar03EmptyInGameRenderer.gameObject.SetActive(true);
				}
				else if(ScoreHandler.starsCollectedCount == 1)
				{
					eStar01InGameRenderer.gameObject.SetActive(true);
					eStar02InGameRenderer.gameObject.SetActive(false);
					eStar03InGameRenderer.gameObject.SetActive(false);
					eStar01EmptyInGameRenderer.gameObject.SetActive(false);
					eStar02EmptyInGameRenderer.gameObject.SetActive(true);
					eStar03EmptyInGameRenderer.gameObject.SetActive(true);
				}
				else if(ScoreHandler.starsCollectedCount == 2)
				{
					eStar01InGameRenderer.gameObject.SetActive(true);
					eStar02InGameRenderer.gameObject.SetActive(true);
					eStar03InGameRenderer.gameObject.SetActive(false);
					eStar01EmptyInGameRenderer.gameObject.SetActive(false);
					eStar02EmptyInGameRenderer.gameObject.SetActive(false);
					eStar03EmptyInGameRenderer.gameObject.SetActive(true);
				}
				else if(ScoreHandler.starsCollectedCount == 3)
				{
					eStar01InGameRenderer.gameObject.SetActive(true);
					eStar02InGameRenderer.gameObject.SetActive(true);
					eStar03InGameRenderer.gameObject.SetActive(true);
					eStar01EmptyInGameRenderer.gameObject.SetActive(false);
					eStar02EmptyInGameRenderer.gameObject.SetActive(false);
					eStar03EmptyInGameRenderer.gameObject.SetActive(false);
				}
				//Check if the Stage is unlocked or not, to enable or disable next stage button
				var availableStars = 0;
				// This is the same star total as on the stage screen. stagesStarsNeeded is 0-based
				// while stages are 1-based, so indexing with currentStage reads the next stage's
				// requirement: after stage 4, index 4 is stage 5's. Stage 20 gets no Next button.
				for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] > 0) availableStars += stagesUnlockedState[i];
				if(StageHandler.currentStage < 20)
				{
					// Next also needs needNextStage, which is consumed right after.
					if(availableStars < stagesStarsNeeded[StageHandler.currentStage] || !needNextStage)
						buttonNextRenderer.gameObject.SetActive(false);
					else buttonNextRenderer.gameObject.SetActive(true);
				}
				else buttonNextRenderer.gameObject.SetActive(false);
				//
				bgBlackRenderer.enabled = true;
				{ var c = bgBlackRenderer.material.color; c.a = 0.5f; bgBlackRenderer.material.color = c; }
				angleRot1 = 0;
				if(needNextStage) needNextStage = false;
				// The final result is shown when the player survived or the continue was already
				// used. A dead player with a continue left is offered it once instead, and
				// continueRemaining drops to 0.
				if((continueRemaining == 0) || (PlayerHandler.state != PlayerHandler.DEAD))
				{
					if(PlayerHandler.state != PlayerHandler.DEAD) textGameOver.text = "Stage Completed!";
						else textGameOver.text = "You are dead!";
					textGameOverScript.Init(SimpleTextHandler.START_FADE_IN);
					gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				}
				else if(continueRemaining == 1)
				{
					continueRemaining = 0;
					textGameOver.text = "Continue?";
					textGameOverScript.Init(SimpleTextHandler.START_FADE_IN);
					// The continue screen positions its transition with SetStartPos(1) rather than
					// fading it in. The fade-in comes only after the save timer runs out.
					gameoverScreenTransitionScript.SetStartPos(1);
					{ var v = saveTimeBarTransform.localScale; v.x = 11.25f; saveTimeBarTransform.localScale = v; }
					// The save-me bar starts at an x scale of 11.25 and shrinks during UPDATE.
					saveMeUITransform.gameObject.SetActive(true);
					var tapToContinueBounceEffect = saveMeUITransform.GetComponent(typeof(BounceEffect)) as BounceEffect;
					// Starts the bounce on the save-me UI. The price that follows depends on the
					// stage: 50 up to stage 3, 100 up to 5, 150 up to 11, 200 up to 14, 250 up to
					// 16 and 300 beyond, so stage 12 costs 200.
					tapToContinueBounceEffect.Init();
					//Cost of product, based on current stage
					if(StageHandler.currentStage <= 3) SAVE_ME_COST = 50;
					else if(StageHandler.currentStage <= 5) SAVE_ME_COST = 100;
					else if(StageHandler.currentStage <= 8) SAVE_ME_COST = 150;
					else if(StageHandler.currentStage <= 11) SAVE_ME_COST = 150;
					else if(StageHandler.currentStage <= 14) SAVE_ME_COST = 200;
					else if(StageHandler.currentStage <= 16) SAVE_ME_COST = 250;
					else SAVE_ME_COST = 300;
					// A roll of 0–99. Values up to 15 are 16 of the 100 outcomes, so a player who
					// has already shared gets the share option about 16% of the time.
					var saveMeLabelIndex = Random.Range(0, 100);
					// With ads removed there is no video option: share on Google+ (Android,
					// online, signed in, and never shared or the 16% roll), else pay if
					// affordable, else NONE with "Not enough Cash!". With ads on, a cached
					// rewarded video comes first, then the same order.
					if(adsRemoved)
					{
						//Share on G+ if the user is connected AND has no shared before or has desired probability
						if(devicePlatform == PLATFORM_ANDROID && Application.internetReachability != NetworkReachability.NotReachable && PlayGameServices.isSignedIn() && 
						(sharedOnGooglePlus == 0 || saveMeLabelIndex <= 15))
						{
							saveMeForAction = SHARE_ON_GOOGLE_PLUS;
							textSaveMeAction.text = "Share on Google+";
						}
						//Just show save me action if the user can afford it
						else if(availableCoins >= SAVE_ME_COST)
						{
							saveMeForAction = SPEND_MONEY;
							textSaveMeAction.text = "- Spend " + SAVE_ME_COST + "$ -";
						}
						//Nothing to do below if no shared on G+ and cant afford it
						else
						{						
							saveMeForAction = NONE;
							textSaveMeAction.text = "Not enough Cash!";
						}
					}	
					else
					{
						//Show ready to watch video label only if the video is cached
						if(ChartboostAndroid.hasCachedRewardedVideo("Default"))
						{
							saveMeForAction = WATCH_VIDEO;
							textSaveMeAction.text = "Watch a few-sec Video-Ad!";
						}
						else
						{
							//Share on G+ if the user is connected AND has no shared before or has desired probability
							if(devicePlatform == PLATFORM_ANDROID && Application.internetReachability != NetworkReachability.NotReachable && PlayGameServices.isSignedIn() && 
							(sharedOnGooglePlus == 0 || saveMeLabelIndex <= 15))
							{
								saveMeForAction = SHARE_ON_GOOGLE_PLUS;
								textSaveMeAction.text = "Share on Google+";
							}
							//Just show save me action if the user can afford it
							else if(availableCoins >= SAVE_ME_COST)
							{
								saveMeForAction = SPEND_MONEY;
								textSaveMeAction.text = "- Spend " + SAVE_ME_COST + "$ -";
							}
							//Nothing to do below if no shared on G+ and cant afford it
							else
							{						
								saveMeForAction = NONE;
								textSaveMeAction.text = "Not enough Cash!";
							}
						}
					}
				}
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// The title pulses once its text effect is DONE or NONE.
				if(textGameOverScript.state == SimpleTextHandler.DONE || textGameOverScript.state == SimpleTextHandler.NONE)
				{
					angleRot1 += actDeltaTime;
					scaleValue = Mathf.Sin(angleRot1 * 6) * 0.05f;
					textGameOver.transform.localScale = new Vector3(1, 1, 1) + new Vector3(scaleValue, scaleValue, 0);
				}
				//Show interstitial ad on iOS if the game state is already over
				if(textGameOverScript.state == SimpleTextHandler.DONE && textGameOver.text != "Continue?" && !adsRemoved && devicePlatform == PLATFORM_IOS)
					ShowAnInterstitialAd();
				//
				if(bRetryButtonClicked && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
				{
					// Retry and Next both lead to the item shop with isInGameShopping set and the
					// stage cleared with false. They and Menu require the title effect to be NONE,
					// which happens once the continue offer is over.
					buttonRetryScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					isInGameShopping = true;
					stageScript.Clear(false);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;			
				}
				else if(bNextButtonClicked && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
				{
					buttonNextScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					isInGameShopping = true;
					stageScript.Clear(false);
					// Next advances currentStage first. Below 20 the first locked stage is then
					// looked up, as on the stage screen; reaching 20 sets -1.
					StageHandler.currentStage++;
					if(StageHandler.currentStage < 20)
					{
						//Check if the next stage is locked to get its star's unlock value
						for(var i = 0; i < stagesUnlockedState.Length; i++) if(stagesUnlockedState[i] == -1)
						{
							StageHandler.starsNeededForNextStage = stagesStarsNeeded[i];
							break;
						}
					}
					else StageHandler.starsNeededForNextStage = -1;
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;			
				}
				else if((bMenuButton02Clicked || Input.GetKeyDown(KeyCode.Escape)) && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
				{
					buttonMenu02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					isInGameShopping = false;
					// Menu clears the stage with true and does not set shop mode.
					stageScript.Clear(true);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				//Save player and earn coins if it's allowed
				else if(bSaveMeButtonClicked && !isPlayerSaved)
				{
					// Save-me works once per game over, because isPlayerSaved blocks further taps.
					buttonSaveMeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					//Show video if it's available without free actions AND player selected this action
					if(saveMeForAction == WATCH_VIDEO ||
					   (!adsRemoved && ChartboostAndroid.hasCachedRewardedVideo("Default")))
					{
						// A cached rewarded video is used whenever ads are on, even if the label
						// offered sharing or paying. safeSavePause freezes the save timer while
						// the video plays.
						saveMeForAction = WATCH_VIDEO;
						safeSavePause = true;
						ChartboostAndroid.showRewardedVideo("Default");
					}
					//If the user can share on G+ AND player selected this action
					else if(saveMeForAction == SHARE_ON_GOOGLE_PLUS)
					{
						//Share the current stage on G+
						string stageString = null;
						// The share text zero-pads the stage like the in-game banner, so stage 7
						// becomes "07".
						if(StageHandler.currentStage < 10) stageString = "0" + StageHandler.currentStage;
						else stageString = string.Empty + StageHandler.currentStage;
						// safeSavePause also freezes the save timer while the share dialog is
						// open.
						safeSavePause = true;
						PlayGameServices.showShareDialog("Playing stage " + stageString +" in Devil Slayer Gunman for Android! Try it now!",
						                                         "https://play.google.com/store/apps/details?id=com.CyroLin.DevilSlayerGunman");
					}
					//If the player has enough money AND player selected this action
					else if(saveMeForAction == SPEND_MONEY)
					{
						//
						UnlockItem(SAVE_ME_REQUEST, true);
						//
						isPlayerSaved = true;
						// Paying spends the coins through UnlockItem(SAVE_ME_REQUEST), marks the
						// player saved and hands over to SavePlayerAndGoOn.
						SavePlayerAndGoOn();
					}
				}
				//
				if(textGameOverScript.state == SimpleTextHandler.DONE && !safeSavePause)
					if(saveMeUITransform.gameObject.activeSelf)
					{
						//If the player saving it's allowed, then decrease it's timer
						if(saveMeForAction != NONE) { var v = saveTimeBarTransform.localScale; v.x -= actDeltaTime * 1.25f; saveTimeBarTransform.localScale = v; }
						//Else decrease reward timer faster
						else { var v = saveTimeBarTransform.localScale; v.x -= actDeltaTime * 2.5f; saveTimeBarTransform.localScale = v; }
						//Continue to main menu if save mechanism is not allowed
						if(saveTimeBarTransform.localScale.x <= 0)
						{
							//
							{ var v = saveTimeBarTransform.localScale; v.x = 0; saveTimeBarTransform.localScale = v; }
							// Reached when the save bar empties. The bar drains only while the
							// title effect is DONE and safeSavePause is off: 1.25 per second when
							// an action is offered, 2.5 when saveMeForAction is NONE, so from
							// 11.25 it lasts 9 s or 4.5 s. Then the save UI hides, the result text
							// replaces "Continue?", and the screen fades in.
							saveMeUITransform.gameObject.SetActive(false);
							if(PlayerHandler.state != PlayerHandler.DEAD) textGameOver.text = "Stage Completed!";
							else textGameOver.text = "You are dead!";
							gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
						}
					}
					else
					{
						// Once the save UI is inactive, CleanUp runs and the title effect is
						// cleared to NONE, which enables Retry, Next and Menu.
						CleanUp();
						textGameOverScript.Clear();
					}
				// Social services update on every game-over UPDATE frame, as in play.
				SocialGaming.UpdateSocialGaming();
			}
			else if(loopSubState == EXIT_STATE)
			{
				//Player go back to game
				if(loopNewState == PLAY_STATE && isPlayerSaved && buttonSaveMeScript.state == ButtonStandardHandler.RELEASED)
				{
					//Black fade in if the player is saved to go back in game
					{ var c = bgBlackRenderer.material.color; c.a += actDeltaTime; bgBlackRenderer.material.color = c; }
					// A saved player's overlay rises to opaque at one unit per second. Then the
					// save and game-over flags reset and PLAY re-enters, where an UPDATING stage
					// fades the overlay out again.
					if(bgBlackRenderer.material.color.a >= 1f)
					{
						//
						isPlayerSaved = false;
						isVideoWatched = false;
						gameInPause = false;
						needGameOverState = false;
						{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
						//
						CleanUp();
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
				//Player go back to main menu
				else if(loopNewState == MAIN_STATE && buttonMenu02Script.state == ButtonStandardHandler.RELEASED)
				{
					// The menu path matches the pause menu path: loading text and fade-out once,
					// overlay to opaque, then an Android interstitial unless ads are removed, and
					// in-game assets swapped for menu assets.
					if(!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						if(gameoverScreenTransitionScript.state == ScreenTransition.NONE) gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					}
					//
					{ var c = bgBlackRenderer.material.color; c.a += actDeltaTime; bgBlackRenderer.material.color = c; }
					if(bgBlackRenderer.material.color.a >= 1f && gameoverScreenTransitionScript.state == ScreenTransition.DONE)
					{
						//Show IAB if the user comes back from Store state
						if(!adsRemoved && devicePlatform == PLATFORM_ANDROID) ShowAnInterstitialAd();
						//
						gameoverScreenTransitionScript.Clear();
						gameoverScreenTransitionScript.transform.parent.gameObject.SetActive(false);
						isPlayerSaved = false;
						isVideoWatched = false;
						gameInPause = false;
						needGameOverState = false;
						{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
						//
						stageScript.ClearFinal();
						UnloadInGameAssets();
						CleanUp();
						LoadMenuAssets(true);
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
				//Player go back to shop
				else if(loopNewState == SHOP_ITEMS_STATE && buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonNextScript.state == ButtonStandardHandler.RELEASED)
				{
					// The shop path waits for both Retry and Next, because either may have been
					// pressed. Unlike the menu path it calls LoadMenuAssets(false) without
					// UnloadInGameAssets. The shop's ENTER then sees alpha 1 and restores menu
					// music.
					if(!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.renderer.enabled = true;
						if(gameoverScreenTransitionScript.state == ScreenTransition.NONE) gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					}
					//
					{ var c = bgBlackRenderer.material.color; c.a += actDeltaTime; bgBlackRenderer.material.color = c; }
					if(bgBlackRenderer.material.color.a >= 1f && gameoverScreenTransitionScript.state == ScreenTransition.DONE)
					{
						//Show IAB if the user comes back from Store state
						if(!adsRemoved && devicePlatform == PLATFORM_ANDROID) ShowAnInterstitialAd();
						//
						gameoverScreenTransitionScript.Clear();
						gameoverScreenTransitionScript.transform.parent.gameObject.SetActive(false);
						isPlayerSaved = false;
						isVideoWatched = false;
						gameInPause = false;
						needGameOverState = false;
						{ var c = bgBlackRenderer.material.color; c.a = 1f; bgBlackRenderer.material.color = c; }
						//
						stageScript.ClearFinal();
						CleanUp();
						LoadMenuAssets(false);
						loopMainState = SHOP_ITEMS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		else if(loopMainState == MISSIONS_STATE)
		{
			// Missions ENTER lasts one frame, like pause: half-alpha overlay, title fading in,
			// screen fading in.
			if(loopSubState == ENTER_STATE)
			{
				ActivateUI();
				bgBlackRenderer.enabled = true;
				{ var c = bgBlackRenderer.material.color; c.a = 0.5f; bgBlackRenderer.material.color = c; }
				textMissionsScript.Init(SimpleTextHandler.START_FADE_IN);
				missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 5f, 1.1f);
				angleRot1 = 0;
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// When the title's fade-in completes, the mission sound plays once and the title
				// is cleared to NONE. It then pulses by sin(5t)·0.02, which is ±2% over about 1.26
				// s.
				if(textMissionsScript.state == SimpleTextHandler.DONE)
				{
					textMissionsScript.Clear();
					AudioManager.PlaySoundFX(AudioManager.UI_MISSION_COMPLETE);
				}
				else if(textMissionsScript.state == NONE)
				{
					angleRot1 += actDeltaTime;
					scaleValue = Mathf.Sin(angleRot1 * 5) * 0.02f;
					textMissions.transform.localScale = new Vector3(1, 1, 1) + new Vector3(scaleValue, scaleValue, 0);
				}
				// Leaving needs the screen fade finished and the title at NONE, so the button does
				// nothing until the sound has played.
				if((bResume03ButtonClicked || Input.GetKeyDown(KeyCode.Escape)) && missionsScreenTransitionScript.state == ScreenTransition.NONE && textMissionsScript.state == SimpleTextHandler.NONE)
				{
					buttonResume03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
					textMissionsScript.Init(SimpleTextHandler.START_FADE_OUT);
					// The fade-out starts on the press itself. EXIT then waits until the fade
					// reports DONE and the button is released.
					missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0);
					loopSubState = EXIT_STATE;
					loopNewState = GAMEOVER_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Waits for both the button animation and the fade-out started on the press. Game
				// over's ENTER then runs with loopPrevState MISSIONS_STATE.
				if(buttonResume03Script.state == ButtonStandardHandler.RELEASED && missionsScreenTransitionScript.state == ScreenTransition.DONE)
				{
					missionsScreenTransitionScript.Clear();
					loopMainState = GAMEOVER_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MISSIONS_STATE;
					loopNewState = NONE;
				}
			}
		}
	}
}
