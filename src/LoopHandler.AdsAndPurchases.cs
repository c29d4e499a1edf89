/*
 * Handles the monetisation side of the game loop: banner and interstitial ads, coin purchases,
 * shop upgrade unlocks, and callbacks from the ad, billing, rewarded-video and sharing plugins.
 * Purchases go query, then consume, then credit: owned or newly bought products are consumed, and
 * only the consume callback adds coins through CompletePurchase. Coin totals and upgrade levels
 * are written to PlayerPrefs as they change. Several callbacks check loopMainState, so a late
 * plugin event only acts on the screen that asked for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Coroutine that shows or hides the Android banner, optionally after a delay. The main state
	/// is captured before the wait, and the request is dropped if it changed during the wait.
	/// </summary>
	private IEnumerator ShowBannerAd(bool show, float waitTime)
	{
		if (waitTime > 0f)
		{
			int currentMainState = loopMainState;
			yield return new WaitForSeconds(waitTime);
			if (currentMainState != loopMainState)
			{
				yield break;
			}
		}
		if (!show)
		{
			if (devicePlatform == PLATFORM_ANDROID && isBannerCreated)
			{
				Prime31.AdMobAndroid.hideBanner(true);
			}
		}
		else if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (devicePlatform == PLATFORM_ANDROID)
			{
				// Showing needs network reachability; hiding does not. The first show creates the
				// banner, sized by isTablet, and later shows only unhide it.
				if (!isBannerCreated)
				{
					isBannerCreated = true;
					if (!isTablet)
					{
						Prime31.AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
					}
					else
					{
						Prime31.AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.tablet_728x90, AdMobAdPlacement.BottomCenter);
					}
				}
				else
				{
					if (isBannerCreated)
					{
						Prime31.AdMobAndroid.hideBanner(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Asks each network for an interstitial if it has none ready, so ShowAnInterstitialAd can fall
	/// back from one to the other.
	/// </summary>
	private void PreCacheInterstitialAd()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		if (!Prime31.AdMobAndroid.isInterstitalReady())
		{
			Prime31.AdMobAndroid.requestInterstital(ADMOB_INTERSTITIAL_ID_ANDROID);
		}
		if (!Prime31.ChartboostAndroid.hasCachedInterstitial("Default"))
		{
			Prime31.ChartboostAndroid.cacheInterstitial("Default");
		}
	}

	private void ShowAnInterstitialAd()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}
		if (interstitialTimer >= INTERSTITIAL_TTL)
		{
			bool interstitialShown = false;
			// Range(1, 101) yields 1 to 100, so each network is tried first half of the time, with
			// the other as fallback.
			if (UnityEngine.Random.Range(1, 101) <= 50)
			{
				if (Prime31.AdMobAndroid.isInterstitalReady())
				{
					Prime31.AdMobAndroid.displayInterstital();
					interstitialShown = true;
				}
				else
				{
					if (Prime31.ChartboostAndroid.hasCachedInterstitial("Default"))
					{
						Prime31.ChartboostAndroid.showInterstitial("Default");
						interstitialShown = true;
					}
				}
			}
			else
			{
				if (Prime31.ChartboostAndroid.hasCachedInterstitial("Default"))
				{
					Prime31.ChartboostAndroid.showInterstitial("Default");
					interstitialShown = true;
				}
				else
				{
					if (Prime31.AdMobAndroid.isInterstitalReady())
					{
						Prime31.AdMobAndroid.displayInterstital();
						interstitialShown = true;
					}
				}
			}
			// The timer resets only when an ad really showed, so if neither network had one the
			// next call tries again.
			if (interstitialShown)
			{
				interstitialTimer = 0f;
			}
		}
	}

	private void AntiPiracyCheck()
	{
	}

	private void CompletePurchase(string productId)
	{
		// Coins are reloaded from PlayerPrefs first, so the saved value is the base for the
		// credit.
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
		// The five product ids add fixed amounts from 5000 to 250000, and the same amount goes to
		// purchasedCoinsAmount. An unknown id adds nothing but still removes ads and saves.
		if (productId == PURCHASE_ID_01)
		{
			availableCoins += 5000;
			purchasedCoinsAmount += 5000;
		}
		else
		{
			if (productId == PURCHASE_ID_02)
			{
				availableCoins += 15000;
				purchasedCoinsAmount += 15000;
			}
			else
			{
				if (productId == PURCHASE_ID_03)
				{
					availableCoins += 50000;
					purchasedCoinsAmount += 50000;
				}
				else
				{
					if (productId == PURCHASE_ID_04)
					{
						availableCoins += 100000;
						purchasedCoinsAmount += 100000;
					}
					else
					{
						if (productId == PURCHASE_ID_05)
						{
							availableCoins += 250000;
							purchasedCoinsAmount += 250000;
						}
					}
				}
			}
		}
		if (!adsRemoved)
		{
			RemoveAds();
		}
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.SetInt("purchasedCoinsAmount", purchasedCoinsAmount);
		PlayerPrefs.Save();
	}

	private void RemoveAds()
	{
		// On Android the flag is stored and the live banner destroyed; on desktop only the flag is
		// stored. On other platforms adsRemoved is left unchanged, and the shop labels change only
		// when it ends up true.
		if (devicePlatform == PLATFORM_ANDROID)
		{
			adsRemoved = true;
			PlayerPrefs.SetInt("devilslayergun_content_1_no.ads", 1);
			PlayerPrefs.Save();
			if (isBannerCreated)
			{
				isBannerCreated = false;
				Prime31.AdMobAndroid.destroyBanner();
			}
		}
		else if (devicePlatform != PLATFORM_IOS && devicePlatform == PLATFORM_DESKTOP)
		{
			adsRemoved = true;
			PlayerPrefs.SetInt("devilslayergun_content_1_no.ads", 1);
			PlayerPrefs.Save();
		}
		if (adsRemoved)
		{
			textAdsRemoved01.text = "*Ads removed!";
			textAdsRemoved02.text = string.Empty;
		}
	}

	/// <summary>
	/// Applies one shop unlock or upgrade. itemId arrives as a request code, is mapped to a
	/// zero-based index inside its category, and the loop then acts only at that index. If
	/// spendCoins is false, the level is granted free. The coin total is saved at the end whichever
	/// branch ran.
	/// </summary>
	public virtual void UnlockItem(int itemId, bool spendCoins)
	{
		if (itemId >= UPGRADE_WPN_GUN_01_REQUEST && itemId <= UPGRADE_WPN_MACHINEGUN_04_REQUEST)
		{
			if (itemId == UPGRADE_WPN_GUN_01_REQUEST)
			{
				itemId = 0;
			}
			else
			{
				if (itemId == UPGRADE_WPN_GUN_02_REQUEST)
				{
					itemId = 1;
				}
				else
				{
					if (itemId == UPGRADE_WPN_GUN_03_REQUEST)
					{
						itemId = 2;
					}
					else
					{
						if (itemId == UPGRADE_WPN_GUN_04_REQUEST)
						{
							itemId = 3;
						}
						else
						{
							if (itemId == UPGRADE_WPN_SHOTGUN_01_REQUEST)
							{
								itemId = 4;
							}
							else
							{
								if (itemId == UPGRADE_WPN_SHOTGUN_02_REQUEST)
								{
									itemId = 5;
								}
								else
								{
									if (itemId == UPGRADE_WPN_SHOTGUN_03_REQUEST)
									{
										itemId = 6;
									}
									else
									{
										if (itemId == UPGRADE_WPN_SHOTGUN_04_REQUEST)
										{
											itemId = 7;
										}
										else
										{
											if (itemId == UPGRADE_WPN_MACHINEGUN_01_REQUEST)
											{
												itemId = 8;
											}
											else
											{
												if (itemId == UPGRADE_WPN_MACHINEGUN_02_REQUEST)
												{
													itemId = 9;
												}
												else
												{
													if (itemId == UPGRADE_WPN_MACHINEGUN_03_REQUEST)
													{
														itemId = 10;
													}
													else
													{
														if (itemId == UPGRADE_WPN_MACHINEGUN_04_REQUEST)
														{
															itemId = 11;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Weapons have levels 0 to 2. The charge is the full cost while weaponsUpgradeState at
			// currentSelectedItem is 0 and half the cost at 1. With a cost of 1000, unlocking
			// takes 1000 and upgrading 500, truncated to int.
			int i = 0;
			while (i < buttonItemsWeaponsPurchaseRenderer.Length)
			{
				if (itemId == i && weaponsUpgradeState[i] < 2)
				{
					if (spendCoins)
					{
						if (weaponsUpgradeState[currentSelectedItem] == 0)
						{
							availableCoins -= weaponsCosts[i];
						}
						else
						{
							if (weaponsUpgradeState[currentSelectedItem] == 1)
							{
								availableCoins = (int)((float)availableCoins - (float)weaponsCosts[i] * 0.5f);
							}
						}
					}
					// The level is saved under a per-index key, the shop is redrawn, and the
					// upgrade button is hidden once the level reaches its cap.
					weaponsUpgradeState[i]++;
					PlayerPrefs.SetInt("weapon" + i + "Level", weaponsUpgradeState[i]);
					PlayerPrefs.Save();
					UpdateShopUI();
					if (weaponsUpgradeState[i] == 2)
					{
						buttonShopUpgradeRenderer.gameObject.SetActive(false);
					}
				}
				i++;
			}
		}
		else
		{
			if (itemId >= UPGRADE_POW_01_REQUEST && itemId <= UPGRADE_POW_04_REQUEST)
			{
				if (itemId == UPGRADE_POW_01_REQUEST)
				{
					itemId = 0;
				}
				else
				{
					if (itemId == UPGRADE_POW_02_REQUEST)
					{
						itemId = 1;
					}
					else
					{
						if (itemId == UPGRADE_POW_03_REQUEST)
						{
							itemId = 2;
						}
						else
						{
							if (itemId == UPGRADE_POW_04_REQUEST)
							{
								itemId = 3;
							}
						}
					}
				}
				// Powers, kits and stats cap at 5 and cost the base times the next level: a base
				// of 200 at level 2 charges 200 × 3 = 600.
				int i = 0;
				while (i < buttonItemsPowersPurchaseRenderer.Length)
				{
					if (itemId == i && powersUpgradeState[i] < 5)
					{
						if (spendCoins)
						{
							availableCoins -= powersCosts[i] * (powersUpgradeState[i] + 1);
						}
						powersUpgradeState[i]++;
						PlayerPrefs.SetInt("power" + i + "Level", powersUpgradeState[i]);
						PlayerPrefs.Save();
						UpdateShopUI();
						if (powersUpgradeState[i] == 5)
						{
							buttonShopUpgradeRenderer.gameObject.SetActive(false);
						}
					}
					i++;
				}
			}
			else
			{
				if (itemId >= UPGRADE_KIT_01_REQUEST && itemId <= UPGRADE_KIT_04_REQUEST)
				{
					if (itemId == UPGRADE_KIT_01_REQUEST)
					{
						itemId = 0;
					}
					else
					{
						if (itemId == UPGRADE_KIT_02_REQUEST)
						{
							itemId = 1;
						}
						else
						{
							if (itemId == UPGRADE_KIT_03_REQUEST)
							{
								itemId = 2;
							}
							else
							{
								if (itemId == UPGRADE_KIT_04_REQUEST)
								{
									itemId = 3;
								}
							}
						}
					}
					int i = 0;
					while (i < buttonItemsKitPurchaseRenderer.Length - 3)
					{
						if (itemId == i && kitUpgradeState[i] < 5)
						{
							if (spendCoins)
							{
								availableCoins -= kitCosts[i] * (kitUpgradeState[i] + 1);
							}
							kitUpgradeState[i]++;
							PlayerPrefs.SetInt("kit" + i + "Level", kitUpgradeState[i]);
							PlayerPrefs.Save();
							UpdateShopUI();
							if (kitUpgradeState[i] == 5)
							{
								buttonShopUpgradeRenderer.gameObject.SetActive(false);
							}
						}
						i++;
					}
				}
				else
				{
					if (itemId >= UPGRADE_STAT_01_REQUEST && itemId <= UPGRADE_STAT_03_REQUEST)
					{
						if (itemId == UPGRADE_STAT_01_REQUEST)
						{
							itemId = 0;
						}
						else
						{
							if (itemId == UPGRADE_STAT_02_REQUEST)
							{
								itemId = 1;
							}
							else
							{
								if (itemId == UPGRADE_STAT_03_REQUEST)
								{
									itemId = 2;
								}
							}
						}
						int i = 0;
						while (i < buttonItemsKitPurchaseRenderer.Length - 4)
						{
							if (itemId == i && statUpgradeState[i] < 5)
							{
								if (spendCoins)
								{
									availableCoins -= statCosts[i] * (statUpgradeState[i] + 1);
								}
								statUpgradeState[i]++;
								PlayerPrefs.SetInt("stat" + i + "Level", statUpgradeState[i]);
								PlayerPrefs.Save();
								UpdateShopUI();
								if (statUpgradeState[i] == 5)
								{
									buttonShopUpgradeRenderer.gameObject.SetActive(false);
								}
							}
							i++;
						}
					}
					else
					{
						// Save-me only deducts SAVE_ME_COST and records no level.
						if (itemId == SAVE_ME_REQUEST)
						{
							if (spendCoins)
							{
								availableCoins -= SAVE_ME_COST;
							}
						}
					}
				}
			}
		}
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Dispatches on the label of the alert's positive button; any other label does nothing.
	/// </summary>
	private void AlertButtonClickedEvent(string positiveButton)
	{
		if (positiveButton == "Quit")
		{
			Application.Quit();
		}
		else
		{
			if (positiveButton == "Retry")
			{
				AntiPiracyCheck();
				timer1 = 0f;
			}
			else
			{
				if (positiveButton == "Clear")
				{
					ClearUserData();
				}
				else
				{
					if (positiveButton == "Remove Now!")
					{
						UnlockItem(REMOVE_ADS_REQUEST, false);
					}
					else
					{
						if (positiveButton == "Get $$$!")
						{
							// Going to the coin shop fades the current screen out, sets
							// loopSubState to EXIT_STATE and queues SHOP_COINS_STATE as the next
							// state.
							buttonBuyCoinsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
							shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 4f, 0f);
							loopSubState = EXIT_STATE;
							loopNewState = SHOP_COINS_STATE;
						}
					}
				}
			}
		}
	}

	private void BillingSupportedEvent()
	{
		isInAppBillingSupported = true;
		string[] productIds = new string[]
		{
			PURCHASE_ID_01,
			PURCHASE_ID_02,
			PURCHASE_ID_03,
			PURCHASE_ID_04,
			PURCHASE_ID_05
		};
		Prime31.GoogleIAB.queryInventory(productIds);
	}

	private void QueryInventorySucceededEvent(List<Prime31.GooglePurchase> productList, List<Prime31.GoogleSkuInfo> skuList)
	{
		// Every product still owned is consumed, because coin packs must be consumed before they
		// can be bought again. The consume callback then credits the coins.
		foreach (Prime31.GooglePurchase googlePurchase in productList)
		{
			if (googlePurchase.purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased)
			{
				Prime31.GoogleIAB.consumeProduct(googlePurchase.productId);
			}
		}
	}

	private void PurchaseSucceededEvent(Prime31.GooglePurchase transaction)
	{
		// Coins are not added here; ConsumePurchaseSucceededEvent adds them once this consume
		// succeeds.
		Prime31.GoogleIAB.consumeProduct(transaction.productId);
		Prime31.EtceteraAndroid.showAlert("Purchase Done", "Your recent purchased item has been received!", "Ok");
	}

	private void PurchaseFailedEvent(string error, int response)
	{
		Prime31.EtceteraAndroid.showAlert("Purchase Failed", "Your recent purchase has failed! Please try later.", "Ok");
	}

	public virtual void ConsumePurchaseSucceededEvent(Prime31.GooglePurchase transaction)
	{
		CompletePurchase(transaction.productId);
	}

	public virtual void ConsumePurchaseFailedEvent(string error)
	{
	}

	private void DidCacheInterstitialEvent(string location)
	{
	}

	private void DidFailToCacheInterstitialEvent(string location, string error)
	{
	}

	private void DidCacheMoreAppsEvent(string location)
	{
		// A cache event is ignored unless the user asked for the list.
		if (!requestMoreApps)
		{
			return;
		}
		requestMoreApps = false;
		if (loopMainState == MAIN_STATE)
		{
			// The list is shown only while the main screen is still up, and the location is cached
			// again for the next request.
			Prime31.ChartboostAndroid.showMoreApps(location);
		}
		Prime31.ChartboostAndroid.cacheMoreApps(location);
	}

	private void DidFailToCacheMoreAppsEvent(string location, string error)
	{
		// If the list fails to load for a request made on the main screen, the store's publisher
		// search opens instead.
		if (requestMoreApps && loopMainState == MAIN_STATE)
		{
			AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"CyroLin Games\"");
		}
		requestMoreApps = false;
	}

	private void DidFinishRewardedVideoEvent(string location, string reason)
	{
		// Relies on isPlayerSaved, which DidCompleteRewardedVideoEvent sets. isVideoWatched lets
		// one video revive the player only once. Otherwise the save pause simply ends.
		if (loopMainState == GAMEOVER_STATE)
		{
			if (saveMeForAction == WATCH_VIDEO && isPlayerSaved && !isVideoWatched)
			{
				SavePlayerAndGoOn();
				isVideoWatched = true;
			}
			else
			{
				safeSavePause = false;
			}
		}
	}

	private void DidCompleteRewardedVideoEvent(int rewardAmount)
	{
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
		availableCoins += rewardAmount;
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.Save();
		// The reward always goes to the saved coin total. During a watch-video save-me it also
		// marks the player as saved.
		if (loopMainState == GAMEOVER_STATE && saveMeForAction == WATCH_VIDEO && !isVideoWatched)
		{
			isPlayerSaved = true;
		}
	}

	private void DidFailToLoadRewardedVideoEvent(string location, string error)
	{
		// The alert appears only for a video the user asked for.
		if (requestVideo)
		{
			requestVideo = false;
			Prime31.EtceteraAndroid.showAlert("Video Unavailable", "Please try again in a few minutes.", "Ok");
		}
	}

	private void InterstitialReceivedAdEvent()
	{
	}

	private void InterstitialFailedToReceiveAdEvent(string error)
	{
	}

	public virtual void FinishedSharingEvent(string errorOrNull)
	{
		// A null or empty error means success: the share count is stored and, if sharing was the
		// chosen save-me action, the player is revived. Any error ends the save pause.
		if (string.IsNullOrEmpty(errorOrNull))
		{
			sharedOnGooglePlus++;
			PlayerPrefs.SetInt("sharedOnGooglePlus", sharedOnGooglePlus);
			if (saveMeForAction == SHARE_ON_GOOGLE_PLUS)
			{
				isPlayerSaved = true;
				SavePlayerAndGoOn();
			}
		}
		else
		{
			safeSavePause = false;
		}
	}

	public virtual void Main()
	{
	}
}
