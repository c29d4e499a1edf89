/*
 * Startup wiring for the game's main controller. Awake stores the transforms, colliders and
 * handler components of the on-screen buttons and texts, so later code can use these fields
 * without further lookups. It then measures the screen, works out the platform and device class,
 * and attaches the platform's social, alert, ad, share and billing callbacks. After that it sets
 * up user data, lays out and activates the UI, moves the camera rig to the menu pose and unloads
 * unused assets. Start runs after Awake and relies on the platform value that Awake chose.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour {
	/// <summary>
	/// Every renderer and text field read here must be assigned before the object wakes. A missing
	/// one throws on first use, and the rest of Awake is skipped, including platform setup and UI
	/// layout. The order of sections matters: screen size and platform are settled before the UI is
	/// adjusted and before any native hook is added.
	/// </summary>
	public virtual void Awake () {
		// Cache TRANSFORMS
		eGameTitleTransform = eGameTitleRenderer.transform;

		buttonBuyCoinsTransform = buttonBuyCoinsRenderer.transform;

		buttonActionReloadTransform = buttonActionReloadRenderer.transform;

		// Cache COLLIDERS
		buttonStartCollider = buttonStartRenderer.collider;

		// Each collider is taken from the same GameObject as its renderer, so one object both
		// draws a button and receives its hits.
		buttonMoreGamesCollider = buttonMoreGamesRenderer.collider;
		buttonSocialGamingCollider = buttonSocialGamingRenderer.collider;
		buttonCreditsCollider = buttonCreditsRenderer.collider;
		buttonQuitCollider = buttonQuitRenderer.collider;
		buttonClearDataCollider = buttonClearDataRenderer.collider;

		buttonHowToOnCollider = buttonHowToOnRenderer.collider;
		buttonMusicOnCollider = buttonMusicOnRenderer.collider;
		buttonSoundOnCollider = buttonSoundOnRenderer.collider;

		buttonBack01Collider = buttonBack01Renderer.collider;
		buttonBack02Collider = buttonBack02Renderer.collider;
		buttonBack03Collider = buttonBack03Renderer.collider;
		buttonBack04Collider = buttonBack04Renderer.collider;

		buttonMenu01Collider = buttonMenu01Renderer.collider;
		buttonMenu02Collider = buttonMenu02Renderer.collider;

		buttonPlayCollider = buttonPlayRenderer.collider;
		buttonResume01Collider = buttonResume01Renderer.collider;
		buttonResume02Collider = buttonResume02Renderer.collider;
		buttonResume03Collider = buttonResume03Renderer.collider;
		buttonRetryCollider = buttonRetryRenderer.collider;
		buttonNextCollider = buttonNextRenderer.collider;
		buttonPauseCollider = buttonPauseRenderer.collider;

		// Both stage blocks are filled by one loop bounded by the first block's renderer length.
		// So the second block's renderer array, and both blocks' collider arrays, must already
		// exist with at least that many slots or the assignment throws.
		for (int i = 0; i < buttonStagesBlock01Renderer.Length; i++) {
			buttonStagesBlock01Collider[i] = buttonStagesBlock01Renderer[i].collider;
			buttonStagesBlock02Collider[i] = buttonStagesBlock02Renderer[i].collider;
		}

		buttonShopCollider = buttonShopRenderer.collider;
		buttonWatchVideoCollider = buttonWatchVideoRenderer.collider;
		buttonBuyCoinsCollider = buttonBuyCoinsRenderer.collider;

		buttonStageArrowRxCollider = buttonStageArrowRxRenderer.collider;
		buttonStageArrowLxCollider = buttonStageArrowLxRenderer.collider;

		buttonShopArrowUpCollider = buttonShopArrowUpRenderer.collider;
		buttonShopArrowDwCollider = buttonShopArrowDwRenderer.collider;

		buttonShopBuyCollider = buttonShopBuyRenderer.collider;
		buttonShopUpgradeCollider = buttonShopUpgradeRenderer.collider;
		buttonShopEquipCollider = buttonShopEquipRenderer.collider;
		buttonShopWpnInfoCollider = buttonShopWpnInfoRenderer.collider;

		buttonCategoryPrimaryWpnCollider = buttonCategoryPrimaryWpnRenderer.collider;
		buttonCategorySecondaryWpnCollider = buttonCategorySecondaryWpnRenderer.collider;
		buttonCategoryPowersCollider = buttonCategoryPowersRenderer.collider;
		buttonCategoryKitCollider = buttonCategoryKitRenderer.collider;

		// Each purchase list loops over its own renderer array, and the matching collider array
		// must already be allocated with at least as many slots.
		int j;
		for (j = 0; j < buttonItemsWeaponsPurchaseRenderer.Length; j++)
			buttonItemsWeaponsPurchaseCollider[j] = buttonItemsWeaponsPurchaseRenderer[j].collider;
		for (j = 0; j < buttonItemsPowersPurchaseRenderer.Length; j++)
			buttonItemsPowersPurchaseCollider[j] = buttonItemsPowersPurchaseRenderer[j].collider;
		for (j = 0; j < buttonItemsKitPurchaseRenderer.Length; j++)
			buttonItemsKitPurchaseCollider[j] = buttonItemsKitPurchaseRenderer[j].collider;

		buttonCoinsPurchase01Collider = buttonCoinsPurchase01Renderer.collider;
		buttonCoinsPurchase02Collider = buttonCoinsPurchase02Renderer.collider;
		buttonCoinsPurchase03Collider = buttonCoinsPurchase03Renderer.collider;
		buttonCoinsPurchase04Collider = buttonCoinsPurchase04Renderer.collider;
		buttonCoinsPurchase05Collider = buttonCoinsPurchase05Renderer.collider;

		buttonSaveMeCollider = buttonSaveMeRenderer.collider;
		buttonPowerUpCollider = buttonPowerUpRenderer.collider;

		buttonActionReloadCollider = buttonActionReloadRenderer.collider;
		buttonActionShootCollider = buttonActionShootRenderer.collider;

		buttonWpnPrimaryCollider = buttonWpnPrimaryRenderer.collider;
		buttonWpnSecondaryCollider = buttonWpnSecondaryRenderer.collider;

		// Cache SCRIPTS
		buttonStartScript = buttonStartRenderer.GetComponent<ButtonStandardHandler>();

		// This button and the two below it reach their handler through the collider cached above
		// instead of the renderer. Collider and renderer sit on the same GameObject, so the
		// component found is the same, but the collider section has to run first.
		buttonMoreGamesScript = buttonMoreGamesCollider.GetComponent<ButtonStandardHandler>();
		buttonSocialGamingScript = buttonSocialGamingCollider.GetComponent<ButtonStandardHandler>();
		buttonCreditsScript = buttonCreditsCollider.GetComponent<ButtonStandardHandler>();
		buttonQuitScript = buttonQuitRenderer.GetComponent<ButtonStandardHandler>();
		buttonClearDataScript = buttonClearDataRenderer.GetComponent<ButtonStandardHandler>();

		buttonHowToOnScript = buttonHowToOnRenderer.GetComponent<ButtonStandardHandler>();
		buttonMusicOnScript = buttonMusicOnRenderer.GetComponent<ButtonStandardHandler>();
		buttonSoundOnScript = buttonSoundOnRenderer.GetComponent<ButtonStandardHandler>();

		buttonBack01Script = buttonBack01Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack02Script = buttonBack02Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack03Script = buttonBack03Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack04Script = buttonBack04Renderer.GetComponent<ButtonStandardHandler>();

		buttonMenu01Script = buttonMenu01Renderer.GetComponent<ButtonStandardHandler>();
		buttonMenu02Script = buttonMenu02Renderer.GetComponent<ButtonStandardHandler>();

		buttonPlayScript = buttonPlayRenderer.GetComponent<ButtonStandardHandler>();
		buttonResume01Script = buttonResume01Renderer.GetComponent<ButtonStandardHandler>();
		buttonResume02Script = buttonResume02Renderer.GetComponent<ButtonStandardHandler>();
		buttonResume03Script = buttonResume03Renderer.GetComponent<ButtonStandardHandler>();
		buttonRetryScript = buttonRetryRenderer.GetComponent<ButtonStandardHandler>();
		buttonNextScript = buttonNextRenderer.GetComponent<ButtonStandardHandler>();
		buttonPauseScript = buttonPauseRenderer.GetComponent<ButtonStandardHandler>();

		// Same bound and same length rule as the collider loop above, now for both blocks' script
		// arrays.
		for (int i = 0; i < buttonStagesBlock01Renderer.Length; i++) {
			buttonStagesBlock01Script[i] = buttonStagesBlock01Renderer[i].GetComponent<ButtonStandardHandler>();
			buttonStagesBlock02Script[i] = buttonStagesBlock02Renderer[i].GetComponent<ButtonStandardHandler>();
		}

		buttonShopScript = buttonShopRenderer.GetComponent<ButtonStandardHandler>();
		buttonWatchVideoScript = buttonWatchVideoRenderer.GetComponent<ButtonStandardHandler>();
		buttonBuyCoinsScript = buttonBuyCoinsRenderer.GetComponent<ButtonStandardHandler>();

		buttonShopBuyScript = buttonShopBuyRenderer.GetComponent<ButtonStandardHandler>();
		buttonShopUpgradeScript = buttonShopUpgradeRenderer.GetComponent<ButtonStandardHandler>();
		buttonShopEquipScript = buttonShopEquipRenderer.GetComponent<ButtonStandardHandler>();
		buttonShopWpnInfoScript = buttonShopWpnInfoRenderer.GetComponent<ButtonStandardHandler>();

		buttonCategoryPrimaryWpnScript = buttonCategoryPrimaryWpnRenderer.GetComponent<ButtonStandardHandler>();
		buttonCategorySecondaryWpnScript = buttonCategorySecondaryWpnRenderer.GetComponent<ButtonStandardHandler>();
		buttonCategoryPowersScript = buttonCategoryPowersRenderer.GetComponent<ButtonStandardHandler>();
		buttonCategoryKitScript = buttonCategoryKitRenderer.GetComponent<ButtonStandardHandler>();

		for (j = 0; j < buttonItemsWeaponsPurchaseRenderer.Length; j++)
			buttonItemsWeaponsPurchaseScript[j] = buttonItemsWeaponsPurchaseRenderer[j].GetComponent<ButtonStandardHandler>();
		for (j = 0; j < buttonItemsPowersPurchaseRenderer.Length; j++)
			buttonItemsPowersPurchaseScript[j] = buttonItemsPowersPurchaseRenderer[j].GetComponent<ButtonStandardHandler>();
		for (j = 0; j < buttonItemsKitPurchaseRenderer.Length; j++)
			buttonItemsKitPurchaseScript[j] = buttonItemsKitPurchaseRenderer[j].GetComponent<ButtonStandardHandler>();

		buttonCoinsPurchase01Script = buttonCoinsPurchase01Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase02Script = buttonCoinsPurchase02Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase03Script = buttonCoinsPurchase03Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase04Script = buttonCoinsPurchase04Renderer.GetComponent<ButtonStandardHandler>();
		buttonCoinsPurchase05Script = buttonCoinsPurchase05Renderer.GetComponent<ButtonStandardHandler>();

		buttonSaveMeScript = buttonSaveMeRenderer.GetComponent<ButtonStandardHandler>();
		// The power-up button is driven by a bounce effect rather than the standard button
		// handler, so its field holds a BounceEffect.
		buttonPowerUpScript = buttonPowerUpRenderer.GetComponent<BounceEffect>();

		buttonActionReloadScript = buttonActionReloadRenderer.GetComponent<ButtonStandardHandler>();
		buttonActionShootScript = buttonActionShootRenderer.GetComponent<ButtonStandardHandler>();

		buttonWpnPrimaryScript = buttonWpnPrimaryRenderer.GetComponent<ButtonStandardHandler>();
		buttonWpnSecondaryScript = buttonWpnSecondaryRenderer.GetComponent<ButtonStandardHandler>();

		// The stage and shop arrows use ArrowHandler instead of the standard button handler.
		buttonStageArrowRxScript = buttonStageArrowRxRenderer.GetComponent<ArrowHandler>();
		buttonStageArrowLxScript = buttonStageArrowLxRenderer.GetComponent<ArrowHandler>();

		buttonShopArrowUpScript = buttonShopArrowUpRenderer.GetComponent<ArrowHandler>();
		buttonShopArrowDwScript = buttonShopArrowDwRenderer.GetComponent<ArrowHandler>();

		// GetComponent returns null when the component is missing, so a text without its handler
		// fails only later, when its field is used.
		textPauseScript = textPause.GetComponent<SimpleTextHandler>();
		textGameOverScript = textGameOver.GetComponent<SimpleTextHandler>();
		textMissionsScript = textMissions.GetComponent<SimpleTextHandler>();
		textPowerScript = textPower.GetComponent<SimpleTextHandler>();
		textGirlsCountScript = textGirlsCount.GetComponent<SimpleTextHandler>();
		textHeadshotScript = textHeadshot.GetComponent<SimpleTextHandler>();
		// The enemy score text is the only text here handled by ScoreOnScreenHandler.
		textEnemyScoreScript = textEnemyScore.GetComponent<ScoreOnScreenHandler>();
		textGirlScoreScript = textGirlScore.GetComponent<SimpleTextHandler>();

		// Reference CAMERA and OBJECT
		mainCamera = Camera.main;

		// The camera's parent is stored, not the camera, so later moves and rotations of
		// cameraTransform carry the whole rig. Camera.main needs a camera tagged MainCamera;
		// without one this line throws.
		cameraTransform = mainCamera.transform.parent;
		objectTransform = transform;

		// Reference MISC
		energyBarForegroundTransform = energyBarForegroundRenderer.transform;
		// The save-time bar is reached through its mesh filter rather than a renderer.
		saveTimeBarTransform = saveTimeBarMeshFilter.transform;

		// Compute SCALE FACTOR
		if (Screen.width >= Screen.height) {
			// The longer side always goes into xWidth, so the ratio below is at least 1 in both
			// orientations. A 1080 by 1920 portrait screen is handled as 1920 by 1080.
			xWidth = Screen.width;
			yHeight = Screen.height;
		} else {
			xWidth = Screen.height;
			yHeight = Screen.width;
		}

		deviceScreenAR = xWidth / yHeight;

		// The measured ratio is replaced by one of seven preset values, tested against ascending
		// upper bounds. For example, a ratio of 1.6 fails the 1.415 and 1.55 checks, passes 1.63
		// and takes the 16:10 value; anything above 1.785 takes the 9:5 value.
		if (deviceScreenAR <= 1.415f)
			deviceScreenAR = SCREEN_AR_4_3;
		else if (deviceScreenAR <= 1.55f)
			deviceScreenAR = SCREEN_AR_3_2;
		else if (deviceScreenAR <= 1.63f)
			deviceScreenAR = SCREEN_AR_16_10;
		else if (deviceScreenAR <= 1.68f)
			deviceScreenAR = SCREEN_AR_5_3;
		else if (deviceScreenAR <= 1.735f)
			deviceScreenAR = SCREEN_AR_5_3_B;
		else if (deviceScreenAR <= 1.785f)
			deviceScreenAR = SCREEN_AR_16_9;
		else
			deviceScreenAR = SCREEN_AR_9_5;

		// Scale is measured against a 480 by 320 reference. On a 1920 by 1080 screen, x is 1920 /
		// 480 = 4 and y would be 1080 / 320 = 3.375, but the next line copies x into y, so the UI
		// scales uniformly by the long side.
		scaleFactors = new Vector2 (xWidth / 480f, yHeight / 320f);
		scaleFactors.y = scaleFactors.x;

		// Select PLATFORM
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			devicePlatform = PLATFORM_IOS;
		else if (Application.platform == RuntimePlatform.Android)
			devicePlatform = PLATFORM_ANDROID;
		else if (Application.platform == RuntimePlatform.OSXPlayer || 
				 Application.platform == RuntimePlatform.WindowsPlayer ||
				 Application.isEditor || Application.isWebPlayer)
			devicePlatform = PLATFORM_DESKTOP;

		// Configure DEVICE OPTIONS
		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// On a single-core device, gameGfxQuality is set to 0 on iOS and to 1 on Android or
		// desktop; otherwise it keeps its earlier value. If devicePlatform matched none of the
		// branches above, it keeps its previous value and neither branch here runs.
		if (devicePlatform == PLATFORM_IOS) {
			if (SystemInfo.processorCount == 1) gameGfxQuality = 0;
		}
		else if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP) {
			// Unity reports a dpi of 0 when it cannot determine it. In that case the device is
			// marked as not a tablet.
			if (Screen.dpi > 0) {
				float inW = xWidth / Screen.dpi;
				float inH = yHeight / Screen.dpi;
				// The diagonal in inches decides the device class. A 1280 by 800 screen at 213 dpi
				// is about 6.01 by 3.76 inches, giving a diagonal near 7.09, which exceeds 6 and
				// counts as a tablet.
				double inD = Mathf.Sqrt(Mathf.Pow(inW, 2) + Mathf.Pow(inH, 2));

				// When dpi is known and the diagonal is 6 inches or less, isTablet is not assigned
				// and keeps its previous value.
				if (inD > 6.0) isTablet = true;
			}
			else isTablet = false;

			if (SystemInfo.processorCount == 1) gameGfxQuality = 1;
		}

		// Configure SOCIAL GAMING
		if (devicePlatform == PLATFORM_ANDROID)
			SocialGaming.InitGameSession(SocialGaming.PLAY_GAMES);
		else if (devicePlatform == PLATFORM_IOS)
			SocialGaming.InitGameSession(SocialGaming.GAME_CENTER);
		else
			SocialGaming.InitGameSession(SocialGaming.NONE);

		// Configure NATIVE INTERFACE: SHOW ALERT
		if (devicePlatform == PLATFORM_ANDROID)
			Prime31.EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;
		else if (devicePlatform == PLATFORM_IOS) {
		}

		// Configure NATIVE INTERFACE: ADVERTISEMENT
		if (devicePlatform == PLATFORM_ANDROID) {
			// AdMob
			Prime31.AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
			Prime31.AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;

			// Chartboost
			Prime31.ChartboostAndroidManager.didCacheInterstitialEvent += DidCacheInterstitialEvent;
			// The callbacks below cover cached interstitials, the more-apps page and rewarded
			// video, with separate events for a video finishing and a video completing.
			Prime31.ChartboostAndroidManager.didCacheMoreAppsEvent += DidCacheMoreAppsEvent;
			Prime31.ChartboostAndroidManager.didFailToCacheInterstitialEvent += DidFailToCacheInterstitialEvent;
			Prime31.ChartboostAndroidManager.didFailToCacheMoreAppsEvent += DidFailToCacheMoreAppsEvent;
			Prime31.ChartboostAndroidManager.didFinishRewardedVideoEvent += DidFinishRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didCompleteRewardedVideoEvent += DidCompleteRewardedVideoEvent;
			Prime31.ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += DidFailToLoadRewardedVideoEvent;

			Prime31.ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", false);

			// AppBrain
			AppBrainSdk.AppBrain.Init();
		}
		else if (devicePlatform == PLATFORM_IOS) {
		}

		// Configure NATIVE INTERFACE: SHARE
		if (devicePlatform == PLATFORM_ANDROID)
			Prime31.GPGManager.finishedSharingEvent += FinishedSharingEvent;
		else if (devicePlatform == PLATFORM_IOS) {
		}

		// Configure NATIVE INTERFACE: MAKE PURCHASE
		string[] productIdentifier = new string[] {PURCHASE_ID_01, PURCHASE_ID_02, PURCHASE_ID_03, PURCHASE_ID_04, PURCHASE_ID_05};

		// Billing callbacks are attached before the init call, so a billing-supported result
		// raised during initialization already has a handler.
		if (devicePlatform == PLATFORM_ANDROID) {
			Prime31.GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
			Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
			Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;

			Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
			Prime31.GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;

			Prime31.GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;

			Prime31.GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
		} else if (devicePlatform == PLATFORM_IOS) {
		}

		// Controlling GAME LOOP
		Application.targetFrameRate = 60;

		// Init USER DATA
		InitUserData();

		// Adjust UI POSITION and ALIGNMENT
		AdjustUIToCurrentScreen();

		//Activate UI to set its POSITION
		ActivateUI();

		// Move CAMERA to MENU position
		cameraTransform.position = StageHandler.CAM_MENU_POS;
		// The rig is moved to the menu pose only after the UI has been laid out and activated,
		// using StageHandler's fixed menu position and rotation.
		cameraTransform.eulerAngles = StageHandler.CAM_MENU_ROT;

		// Mobile memory allocation trick
		object[] memoryAllocations = new object[4096];
		// Allocates 4096 arrays of 1024 bytes each, about 4 MB in total, so the managed heap has
		// to grow to hold them. Setting the only reference to null on the next line leaves all of
		// them collectible before the asset unload runs.
		for (int a = 0; a < memoryAllocations.Length; a++) memoryAllocations[a] = new byte[1024];
		memoryAllocations = null;

		// Unload UNUSED ASSETS IN MEMORY
		UnloadUnusedGameAssets();
	}

	/// <summary>
	/// Unity calls Start after Awake, so devicePlatform is already set here. Only the Android
	/// branch does anything, switching the ad plugin's impressions to use activities.
	/// </summary>
	public virtual void Start () {
		if (devicePlatform == PLATFORM_ANDROID)
			Prime31.ChartboostAndroid.setImpressionsUseActivities(true);
		else if (devicePlatform == PLATFORM_IOS) {
		}
	}
}
