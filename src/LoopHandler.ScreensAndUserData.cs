/*
 * Shows and hides screen objects as the main loop changes state, loads and resets the player's
 * saved progress in PlayerPrefs, and scales and places the interface for the device's aspect
 * ratio. ActivateUI reads the static loopMainState and loopPrevState, enables the objects of the
 * new state and then disables those of the previous one, so it should run only after both fields
 * are set. InitUserData copies saved integers into static and instance fields and supplies
 * defaults for missing keys. ClearUserData wipes PlayerPrefs, writes back coins, ad removal,
 * equipped weapons, upgrade levels and stage states, and then calls InitUserData, so keys it does
 * not rewrite (audio, how-to and share flags) fall back to their defaults. AdjustUIToCurrentScreen
 * derives a scale factor from the screen's width-to-height ratio and both adds to and multiplies
 * existing scales, so repeated calls compound.
 */
using Boo.Lang.Runtime;
using Prime31;
using UnityEngine;
using UnityScript.Lang;

public partial class LoopHandler : MonoBehaviour
{
    /// <summary>
    /// Runs two independent if-else chains: the first enables the objects for loopMainState, the
    /// second disables the objects for loopPrevState. Because enabling comes first, when both
    /// states are equal the second chain turns off objects the first chain just turned on.
    /// </summary>
    private void ActivateUI()
    {
        // The splash state turns on the black backdrop together with the splash transform.
        if ((LoopHandler.loopMainState == SPLASH_STATE))
        {
            this.bgBlackRenderer.gameObject.SetActive(true);
            this.splashScreenTransform.gameObject.SetActive(true);
        }
        else
        {
            if ((LoopHandler.loopMainState == MAIN_STATE))
            {
                this.bgStaticRenderer.gameObject.SetActive(true);
                // The parent is enabled as well, because in Unity an active object under an
                // inactive parent stays hidden.
                this.mainScreenTransitionScript.transform.parent.gameObject.SetActive(true);
                this.mainScreenTransitionScript.gameObject.SetActive(true);
                // The quit button is hidden on iOS only; this method never turns it back on for
                // other platforms.
                if ((LoopHandler.devicePlatform == PLATFORM_IOS))
                {
                    this.buttonQuitRenderer.gameObject.SetActive(false);
                }
            }
            else
            {
                if ((LoopHandler.loopMainState == CREDITS_STATE))
                {
                    this.creditsScreenTransitionScript.gameObject.SetActive(true);
                    // Each "off" overlay is visible whenever its setting is anything other than 1,
                    // so a value of 0 shows the overlay and 1 hides it.
                    if (((LoopHandler.enableHowToPlay == 1)))
                    {
                        this.buttonHowToOffRenderer.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.buttonHowToOffRenderer.gameObject.SetActive(true);
                    }
                    if (((LoopHandler.enableMusic == 1)))
                    {
                        this.buttonMusicOffRenderer.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.buttonMusicOffRenderer.gameObject.SetActive(true);
                    }
                    if (((LoopHandler.enableSound == 1)))
                    {
                        this.buttonSoundOffRenderer.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.buttonSoundOffRenderer.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if ((LoopHandler.loopMainState == STAGE_STATE))
                    {
                        this.stagesScreenTransitionScript.gameObject.SetActive(true);
                    }
                    else
                    {
                        if ((LoopHandler.loopMainState == SHOP_ITEMS_STATE))
                        {
                            this.shopItemsScreenTransitionScript.gameObject.SetActive(true);
                            // isMainMenuShopping hides the Play button and isInGameShopping hides
                            // the Back button; the two flags are checked separately, so if both
                            // are true both buttons are hidden.
                            if (this.isMainMenuShopping)
                            {
                                this.buttonPlayRenderer.gameObject.SetActive(false);
                            }
                            else
                            {
                                this.buttonPlayRenderer.gameObject.SetActive(true);
                            }
                            if (this.isInGameShopping)
                            {
                                this.buttonBack03Renderer.gameObject.SetActive(false);
                            }
                            else
                            {
                                this.buttonBack03Renderer.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if ((LoopHandler.loopMainState == SHOP_COINS_STATE))
                            {
                                this.shopCoinsScreenTransitionScript.gameObject.SetActive(true);
                            }
                            else
                            {
                                if ((LoopHandler.loopMainState == PLAY_STATE))
                                {
                                    // Entering play turns on the whole HUD: energy bar, life
                                    // steps, bullet icons, action and weapon buttons and score
                                    // texts. The power-up button is not enabled here, although
                                    // leaving play hides it below.
                                    this.energyBarBackgroundRenderer.gameObject.SetActive(true);
                                    this.energyBarForegroundRenderer.gameObject.SetActive(true);
                                    // Every entry of both renderer arrays is enabled, so an empty
                                    // array simply skips its loop.
                                    for (int a = 0, k = this.eLifeStepsRenderer.Length; (a < k); a++)
                                    {
                                        this.eLifeStepsRenderer[a].gameObject.SetActive(true);
                                    }
                                    for (int a = 0, k = this.eWpnBulletsRenderer.Length; (a < k); a++)
                                    {
                                        this.eWpnBulletsRenderer[a].gameObject.SetActive(true);
                                    }
                                    this.buttonPauseRenderer.gameObject.SetActive(true);
                                    this.buttonActionReloadRenderer.gameObject.SetActive(true);
                                    this.buttonActionShootRenderer.gameObject.SetActive(true);
                                    this.buttonWpnPrimaryRenderer.gameObject.SetActive(true);
                                    this.buttonWpnSecondaryRenderer.gameObject.SetActive(true);
                                    this.textPlayScore.gameObject.SetActive(true);
                                    this.textPower.gameObject.SetActive(true);
                                    this.textHeadshot.gameObject.SetActive(true);
                                    this.textEnemyScoreScript.gameObject.SetActive(true);
                                    this.textGirlsCount.gameObject.SetActive(true);
                                    this.textGirlScoreScript.gameObject.SetActive(true);
                                }
                                else
                                {
                                    if ((LoopHandler.loopMainState == PAUSE_STATE))
                                    {
                                        // Pause, game over and missions toggle the parent of the
                                        // transition script, so everything under that parent
                                        // appears together.
                                        this.pauseScreenTransitionScript.transform.parent.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        if ((LoopHandler.loopMainState == GAMEOVER_STATE))
                                        {
                                            this.gameoverScreenTransitionScript.transform.parent.gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            if ((LoopHandler.loopMainState == MISSIONS_STATE))
                                            {
                                                this.missionsScreenTransitionScript.transform.parent.gameObject.SetActive(true);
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
        // Hiding the previous state does not mirror the showing step exactly: leaving main hides
        // only the main screen object, not its parent or the static background, and leaving splash
        // leaves the black backdrop active.
        if ((LoopHandler.loopPrevState == SPLASH_STATE))
        {
            this.splashScreenTransform.gameObject.SetActive(false);
        }
        else
        {
            if ((LoopHandler.loopPrevState == MAIN_STATE))
            {
                this.mainScreenTransitionScript.gameObject.SetActive(false);
            }
            else
            {
                if ((LoopHandler.loopPrevState == CREDITS_STATE))
                {
                    this.creditsScreenTransitionScript.gameObject.SetActive(false);
                }
                else
                {
                    if ((LoopHandler.loopPrevState == STAGE_STATE))
                    {
                        this.stagesScreenTransitionScript.gameObject.SetActive(false);
                    }
                    else
                    {
                        if ((LoopHandler.loopPrevState == SHOP_ITEMS_STATE))
                        {
                            this.shopItemsScreenTransitionScript.gameObject.SetActive(false);
                        }
                        else
                        {
                            if ((LoopHandler.loopPrevState == SHOP_COINS_STATE))
                            {
                                this.shopCoinsScreenTransitionScript.gameObject.SetActive(false);
                            }
                            else
                            {
                                if ((LoopHandler.loopPrevState == PLAY_STATE))
                                {
                                    // Leaving play hides every HUD element that entering play
                                    // showed, plus the power-up button.
                                    this.energyBarBackgroundRenderer.gameObject.SetActive(false);
                                    this.energyBarForegroundRenderer.gameObject.SetActive(false);
                                    for (int a = 0, k = this.eLifeStepsRenderer.Length; (a < k); a++)
                                    {
                                        this.eLifeStepsRenderer[a].gameObject.SetActive(false);
                                    }
                                    for (int a = 0, k = this.eWpnBulletsRenderer.Length; (a < k); a++)
                                    {
                                        this.eWpnBulletsRenderer[a].gameObject.SetActive(false);
                                    }
                                    this.buttonPauseRenderer.gameObject.SetActive(false);
                                    this.buttonPowerUpRenderer.gameObject.SetActive(false);
                                    this.buttonActionReloadRenderer.gameObject.SetActive(false);
                                    this.buttonActionShootRenderer.gameObject.SetActive(false);
                                    this.buttonWpnPrimaryRenderer.gameObject.SetActive(false);
                                    this.buttonWpnSecondaryRenderer.gameObject.SetActive(false);
                                    this.textPlayScore.gameObject.SetActive(false);
                                    this.textPower.gameObject.SetActive(false);
                                    this.textHeadshot.gameObject.SetActive(false);
                                    this.textEnemyScoreScript.gameObject.SetActive(false);
                                    this.textGirlsCount.gameObject.SetActive(false);
                                    this.textGirlScoreScript.gameObject.SetActive(false);
                                }
                                else
                                {
                                    if ((LoopHandler.loopPrevState == PAUSE_STATE))
                                    {
                                        this.pauseScreenTransitionScript.transform.parent.gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        if ((LoopHandler.loopPrevState == GAMEOVER_STATE))
                                        {
                                            this.gameoverScreenTransitionScript.transform.parent.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            if ((LoopHandler.loopPrevState == MISSIONS_STATE))
                                            {
                                                this.missionsScreenTransitionScript.transform.parent.gameObject.SetActive(false);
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

    /// <summary>
    /// Reads all persistent settings and progress from PlayerPrefs into fields, using defaults for
    /// any key that was never written, and saves at the end so writes made here are flushed.
    /// </summary>
    private void InitUserData()
    {
        // The first-launch flag is set only when the key is missing or zero; it also marks coins
        // as needing a fetch.
        if ((PlayerPrefs.GetInt("first_launch", 0) == 0))
        {
            PlayerPrefs.SetInt("first_launch", 1);
            PlayerPrefs.SetInt("need_coins", 1);
        }
        // A missing key yields 1, so how-to, music and sound start enabled.
        LoopHandler.enableHowToPlay = PlayerPrefs.GetInt("howToOn", 1);
        LoopHandler.enableMusic = PlayerPrefs.GetInt("musicOn", 1);
        LoopHandler.enableSound = PlayerPrefs.GetInt("soundOn", 1);
        int i = 0;
        int j = 0;
        bool allHowTosShown = true;
        // The array is rebuilt each call with HOW_TO_COUNT entries, so earlier contents are
        // discarded.
        LoopHandler.howToTextsNeededList = new int[LoopHandler.HOW_TO_COUNT];
        i = 0;
        for (; (i < LoopHandler.howToTextsNeededList.Length); i++)
        {
            // Keys are built as "howTo" + i + "-show", so i = 2 reads "howTo2-show". A stored 1 is
            // turned into 0, which means an entry ends up nonzero only when some value other than
            // 0 or 1 was saved.
            LoopHandler.howToTextsNeededList[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("howTo", i), "-show"), 0);
            if ((LoopHandler.howToTextsNeededList[i] == 1))
            {
                LoopHandler.howToTextsNeededList[i] = 0;
            }
            if ((LoopHandler.howToTextsNeededList[i] == 0))
            {
                allHowTosShown = false;
            }
        }
        // How-to is switched off and saved only when every entry ended up nonzero. If HOW_TO_COUNT
        // is 0 the loop never runs, the flag stays true, and how-to is disabled.
        if (allHowTosShown)
        {
            LoopHandler.enableHowToPlay = 0;
            PlayerPrefs.SetInt("howToOn", LoopHandler.enableHowToPlay);
        }
        // Any nonzero stored value counts as ads removed.
        if ((PlayerPrefs.GetInt("devilslayergun_content_1_no.ads", 0) == 0))
        {
            LoopHandler.adsRemoved = false;
        }
        else
        {
            LoopHandler.adsRemoved = true;
        }
        // Both equipped slots default to GUN_1 when nothing was saved.
        LoopHandler.primaryWeaponEquipped = PlayerPrefs.GetInt("primaryWeaponEquipped", PlayerHandler.GUN_1);
        LoopHandler.secondaryWeaponEquipped = PlayerPrefs.GetInt("secondaryWeaponEquipped", PlayerHandler.GUN_1);
        // The loop count comes from the weapon purchase-button array, so weaponsUpgradeState must
        // be at least that long. GUN_1 defaults to level 1, and every other weapon defaults to 0.
        for (j = 0; (j < Extensions.get_length(this.buttonItemsWeaponsPurchaseRenderer)); j++)
        {
            if ((j == PlayerHandler.GUN_1))
            {
                LoopHandler.weaponsUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("weapon", j), "Level"), 1);
            }
            else
            {
                LoopHandler.weaponsUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("weapon", j), "Level"), 0);
            }
        }
        // Power levels are read once per power purchase button and default to 0.
        for (j = 0; (j < Extensions.get_length(this.buttonItemsPowersPurchaseRenderer)); j++)
        {
            LoopHandler.powersUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("power", j), "Level"), 0);
        }
        // The loop runs for the kit button count minus 3, and only indices 0 to 2 also read a stat
        // level. With 8 kit buttons, j runs from 0 to 4, loading stat0 to stat2 and kit0 to kit4.
        // With 3 or fewer buttons, nothing is read.
        for (j = 0; (j < (Extensions.get_length(this.buttonItemsKitPurchaseRenderer) - 3)); j++)
        {
            if ((j < 3))
            {
                LoopHandler.statUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stat", j), "Level"), 0);
                LoopHandler.kitUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("kit", j), "Level"), 0);
            }
            else
            {
                LoopHandler.kitUpgradeState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("kit", j), "Level"), 0);
            }
        }
        // Stage 0 defaults to state 0 and every other stage defaults to -1, so on a fresh install
        // only the first stage is in a different state from the rest.
        for (j = 0; (j < Extensions.get_length(LoopHandler.stagesUnlockedState)); j++)
        {
            if ((j == 0))
            {
                LoopHandler.stagesUnlockedState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stage", j), "State"), 0);
            }
            else
            {
                LoopHandler.stagesUnlockedState[j] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stage", j), "State"), -1);
            }
        }
        // Share status, coin balance and purchased-coin total default to 0 when absent.
        this.sharedOnGooglePlus = PlayerPrefs.GetInt("sharedOnGooglePlus", 0);
        LoopHandler.availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
        this.purchasedCoinsAmount = PlayerPrefs.GetInt("purchasedCoinsAmount", 0);
        // Only a stored 1 sets needFetchingCoins. ClearUserData writes 2 when no fetch is needed,
        // and that value reads as false here.
        if ((PlayerPrefs.GetInt("need_coins", 0) == 1))
        {
            this.needFetchingCoins = true;
        }
        else
        {
            this.needFetchingCoins = false;
        }
        // Flushes to disk, including the first-launch and how-to writes made above.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes all preferences but writes back the keys in the list above before reloading, then
    /// resets social data and plays feedback. Keys it does not restore revert to the defaults
    /// InitUserData supplies.
    /// </summary>
    private void ClearUserData()
    {
        // first_launch is read before the wipe and restored afterwards. If it was missing it
        // becomes 1, so the reload below never takes the first-launch branch.
        int firstLaunch = PlayerPrefs.GetInt("first_launch", 1);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("first_launch", firstLaunch);
        // need_coins is stored as 1 or 2, and InitUserData treats only 1 as needing a fetch.
        if (this.needFetchingCoins)
        {
            PlayerPrefs.SetInt("need_coins", 1);
        }
        else
        {
            PlayerPrefs.SetInt("need_coins", 2);
        }
        PlayerPrefs.SetInt("availableCoins", LoopHandler.availableCoins);
        PlayerPrefs.SetInt("purchasedCoinsAmount", this.purchasedCoinsAmount);
        if (LoopHandler.adsRemoved)
        {
            PlayerPrefs.SetInt("devilslayergun_content_1_no.ads", 1);
        }
        else
        {
            PlayerPrefs.SetInt("devilslayergun_content_1_no.ads", 0);
        }
        int j = 0;
        // Each value is written under the same key and with the same loop bounds that InitUserData
        // reads, so these fields survive the reset unchanged.
        PlayerPrefs.SetInt("primaryWeaponEquipped", LoopHandler.primaryWeaponEquipped);
        PlayerPrefs.SetInt("secondaryWeaponEquipped", LoopHandler.secondaryWeaponEquipped);
        for (j = 0; (j < Extensions.get_length(this.buttonItemsWeaponsPurchaseRenderer)); j++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("weapon", j), "Level"), LoopHandler.weaponsUpgradeState[j]);
        }
        for (j = 0; (j < Extensions.get_length(this.buttonItemsPowersPurchaseRenderer)); j++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("power", j), "Level"), LoopHandler.powersUpgradeState[j]);
        }
        // Mirrors the kit and stat loop in InitUserData: the count is the kit button total minus
        // 3, and stats are written only for the first three indices.
        for (j = 0; (j < (Extensions.get_length(this.buttonItemsKitPurchaseRenderer) - 3)); j++)
        {
            if ((j < 3))
            {
                PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stat", j), "Level"), LoopHandler.statUpgradeState[j]);
                PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("kit", j), "Level"), LoopHandler.kitUpgradeState[j]);
            }
            else
            {
                PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("kit", j), "Level"), LoopHandler.kitUpgradeState[j]);
            }
        }
        for (j = 0; (j < Extensions.get_length(LoopHandler.stagesUnlockedState)); j++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("stage", j), "State"), LoopHandler.stagesUnlockedState[j]);
        }
        // Reloading after the wipe resets how-to, music and sound to 1 and every how-to entry to
        // 0, and saves the result.
        this.InitUserData();
        SocialGaming.ClearSocialGamingData();
        // The review-prompt reset is called only on Android.
        if ((LoopHandler.devicePlatform == PLATFORM_ANDROID))
        {
            EtceteraAndroid.resetAskForReview();
        }
        // These checks only hide the "off" overlays when a setting is 1; they never show them,
        // because after the reload the settings normally default to 1.
        if ((LoopHandler.enableHowToPlay == 1))
        {
            this.buttonHowToOffRenderer.gameObject.SetActive(false);
        }
        if ((LoopHandler.enableMusic == 1))
        {
            this.buttonMusicOffRenderer.gameObject.SetActive(false);
        }
        if ((LoopHandler.enableSound == 1))
        {
            this.buttonSoundOffRenderer.gameObject.SetActive(false);
        }
        // Menu music restarts and the clear-data sound plays only when the reloaded settings allow
        // them.
        if ((LoopHandler.enableMusic == 1))
        {
            AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
        }
        if ((LoopHandler.enableSound == 1))
        {
            AudioManager.PlaySoundFX(AudioManager.UI_CLEAR_DATA);
        }
    }

    /// <summary>
    /// Computes newScaleFactor from the screen ratio and uses it, together with fixed offsets per
    /// known ratio, to set camera field of view, screen scales and HUD positions. Several steps add
    /// to or multiply existing values, including a static field, so a second call scales again.
    /// </summary>
    private void AdjustUIToCurrentScreen()
    {
        // The factor is the screen ratio divided by SCREEN_AR_3_2: a screen whose ratio equals
        // that constant gets 1, and a wider one gets more than 1.
        float screenARConst = (LoopHandler.xWidth / LoopHandler.yHeight);
        float newScaleFactor = (screenARConst / SCREEN_AR_3_2);
        float factor = 1f;
        // Only SCREEN_AR_4_3 changes the factor, to 0.98; every other listed ratio, and any
        // unlisted one, keeps 1. For example, a ratio factor of 0.9 becomes 0.882 on 4:3.
        if ((LoopHandler.deviceScreenAR == SCREEN_AR_3_2))
        {
            factor = 1f;
        }
        else
        {
            if ((LoopHandler.deviceScreenAR == SCREEN_AR_4_3))
            {
                factor = 0.98f;
            }
            else
            {
                if ((LoopHandler.deviceScreenAR == SCREEN_AR_16_10))
                {
                    factor = 1f;
                }
                else
                {
                    if ((LoopHandler.deviceScreenAR == SCREEN_AR_5_3))
                    {
                        factor = 1f;
                    }
                    else
                    {
                        if ((LoopHandler.deviceScreenAR == SCREEN_AR_5_3_B))
                        {
                            factor = 1f;
                        }
                        else
                        {
                            if ((LoopHandler.deviceScreenAR == SCREEN_AR_16_9))
                            {
                                factor = 1f;
                            }
                            else
                            {
                                if ((LoopHandler.deviceScreenAR == SCREEN_AR_9_5))
                                {
                                    factor = 1f;
                                }
                            }
                        }
                    }
                }
            }
        }
        newScaleFactor *= factor;
        // Sets the camera field of view and enlarges the stage and play parents by adding to their
        // current x and y scale, leaving z unchanged. For example, 4:3 uses 72 degrees and adds
        // 0.26. Ratios not handled here keep the camera and scales as they were.
        if ((LoopHandler.deviceScreenAR == SCREEN_AR_4_3))
        {
            Camera.main.fieldOfView = 72f;
            this.stagesScreenTransitionScript.transform.parent.localScale = (this.stagesScreenTransitionScript.transform.parent.localScale + new Vector3(0.26f, 0.26f));
            this.playScreenTransform.parent.localScale = (this.playScreenTransform.parent.localScale + new Vector3(0.26f, 0.26f));
        }
        else
        {
            if ((LoopHandler.deviceScreenAR == SCREEN_AR_3_2))
            {
                Camera.main.fieldOfView = 66f;
                this.stagesScreenTransitionScript.transform.parent.localScale = (this.stagesScreenTransitionScript.transform.parent.localScale + new Vector3(0.125f, 0.125f));
                this.playScreenTransform.parent.localScale = (this.playScreenTransform.parent.localScale + new Vector3(0.125f, 0.125f));
            }
            else
            {
                if ((LoopHandler.deviceScreenAR == SCREEN_AR_16_10))
                {
                    Camera.main.fieldOfView = 62f;
                    this.stagesScreenTransitionScript.transform.parent.localScale = (this.stagesScreenTransitionScript.transform.parent.localScale + new Vector3(0.04f, 0.04f));
                    this.playScreenTransform.parent.localScale = (this.playScreenTransform.parent.localScale + new Vector3(0.04f, 0.04f));
                }
            }
        }
        // On 4:3 the credits, stage and shop screens are further shrunk by multiplying their
        // scale, with 0.91 for the items shop and 0.92 for the others.
        if ((LoopHandler.deviceScreenAR == SCREEN_AR_4_3))
        {
            this.creditsScreenTransitionScript.transform.localScale = (this.creditsScreenTransitionScript.transform.localScale * 0.92f);
            this.stagesScreenTransitionScript.transform.localScale = (this.stagesScreenTransitionScript.transform.localScale * 0.92f);
            this.shopItemsScreenTransitionScript.transform.localScale = (this.shopItemsScreenTransitionScript.transform.localScale * 0.91f);
            this.shopCoinsScreenTransitionScript.transform.localScale = (this.shopCoinsScreenTransitionScript.transform.localScale * 0.92f);
        }
        // The title's x scale is twice its y and z, and all three follow the factor.
        this.eGameTitleRenderer.transform.localScale = new Vector3((28 * newScaleFactor), (14 * newScaleFactor), (14 * newScaleFactor));
        // Outside 4:3, backgrounds scale to 34.5 times the factor but never below 34.5: a factor
        // of 1.2 gives 41.4, and 0.9 is clamped to 34.5. On 4:3, fixed sizes are used instead:
        // 30.6 for the static layer and 38 for the dynamic layers.
        if ((LoopHandler.deviceScreenAR != SCREEN_AR_4_3))
        {
            if (!((34.5f * newScaleFactor) < 34.5f))
            {
                this.bgStaticRenderer.transform.localScale = new Vector3((34.5f * newScaleFactor), (34.5f * newScaleFactor), (34.5f * newScaleFactor));
                this.bgDyn01Renderer.transform.localScale = new Vector3((34.5f * newScaleFactor), (34.5f * newScaleFactor), (34.5f * newScaleFactor));
                this.bgDyn02Renderer.transform.localScale = new Vector3((34.5f * newScaleFactor), (34.5f * newScaleFactor), (34.5f * newScaleFactor));
                this.bgDyn03Renderer.transform.localScale = new Vector3((34.5f * newScaleFactor), (34.5f * newScaleFactor), (34.5f * newScaleFactor));
                this.bgDyn04Renderer.transform.localScale = new Vector3((34.5f * newScaleFactor), (34.5f * newScaleFactor), (34.5f * newScaleFactor));
            }
            else
            {
                this.bgStaticRenderer.transform.localScale = new Vector3(34.5f, 34.5f, 34.5f);
                this.bgDyn01Renderer.transform.localScale = new Vector3(34.5f, 34.5f, 34.5f);
                this.bgDyn02Renderer.transform.localScale = new Vector3(34.5f, 34.5f, 34.5f);
                this.bgDyn03Renderer.transform.localScale = new Vector3(34.5f, 34.5f, 34.5f);
                this.bgDyn04Renderer.transform.localScale = new Vector3(34.5f, 34.5f, 34.5f);
            }
        }
        else
        {
            this.bgStaticRenderer.transform.localScale = new Vector3(30.6f, 30.6f, 30.6f);
            this.bgDyn01Renderer.transform.localScale = new Vector3(38f, 38f, 38f);
            this.bgDyn02Renderer.transform.localScale = new Vector3(38f, 38f, 38f);
            this.bgDyn03Renderer.transform.localScale = new Vector3(38f, 38f, 38f);
            this.bgDyn04Renderer.transform.localScale = new Vector3(38f, 38f, 38f);
        }
        // Android and desktop place five menu buttons 0.13 apart, including quit. iOS places four
        // buttons at plus or minus 0.065 and 0.195 with no quit, matching ActivateUI hiding quit
        // there. Only x follows the factor; y stays at -0.23.
        if (((LoopHandler.devicePlatform == PLATFORM_ANDROID) || (LoopHandler.devicePlatform == PLATFORM_DESKTOP)))
        {
            this.buttonCreditsRenderer.transform.localPosition = new Vector3((-0.13f * newScaleFactor), -0.23f, 0f);
            this.buttonMoreGamesRenderer.transform.localPosition = new Vector3((0.13f * newScaleFactor), -0.23f, 0f);
            this.buttonSocialGamingRenderer.transform.localPosition = new Vector3((0.26f * newScaleFactor), -0.23f, 0f);
            this.buttonQuitRenderer.transform.localPosition = new Vector3((-0.26f * newScaleFactor), -0.23f, 0f);
            this.buttonShopRenderer.transform.localPosition = new Vector3((0f * newScaleFactor), -0.23f, 0f);
        }
        else
        {
            if ((LoopHandler.devicePlatform == PLATFORM_IOS))
            {
                this.buttonCreditsRenderer.transform.localPosition = new Vector3((0.065f * newScaleFactor), -0.23f, 0f);
                this.buttonMoreGamesRenderer.transform.localPosition = new Vector3((-0.195f * newScaleFactor), -0.23f, 0f);
                this.buttonSocialGamingRenderer.transform.localPosition = new Vector3((0.195f * newScaleFactor), -0.23f, 0f);
                this.buttonShopRenderer.transform.localPosition = new Vector3((-0.065f * newScaleFactor), -0.23f, 0f);
            }
        }
        // Multiplying 0 by the factor keeps these items centred on x whatever the ratio.
        this.buttonClearDataRenderer.transform.localPosition = new Vector3((0f * newScaleFactor), -0.01f, 0f);
        this.buttonHowToOnRenderer.transform.localPosition = new Vector3((0.12f * newScaleFactor), -0.13f, 0f);
        this.buttonMusicOnRenderer.transform.localPosition = new Vector3((-0.12f * newScaleFactor), -0.13f, 0f);
        this.buttonSoundOnRenderer.transform.localPosition = new Vector3((0f * newScaleFactor), -0.13f, 0f);
        this.textSpecialThanks.transform.localScale = new Vector3((1 * newScaleFactor), (1 * newScaleFactor), (1 * newScaleFactor));
        this.buttonWatchVideoRenderer.transform.localPosition = new Vector3((0f * newScaleFactor), -0.23f, 0f);
        this.textStageSelect.transform.localScale = new Vector3((1 * newScaleFactor), (1 * newScaleFactor), (1 * newScaleFactor));
        // Entries 0 and 7 start at x = 0.4 times the factor, and every other entry copies the
        // previous one and moves 0.035 left, unscaled. With a factor of 1, entry 6 ends at 0.19
        // and entry 7 restarts at 0.4. The loop must run in ascending order because each entry
        // reads the one before it.
        for (int a = 0, k = Extensions.get_length(this.eLifeStepsRenderer); (a < k); a++)
        {
            if (((a == 0) || (a == 7)))
            {
                this.eLifeStepsRenderer[a].transform.localPosition = new Vector3((0.4f * newScaleFactor), 0.26f, 0f);
            }
            else
            {
                this.eLifeStepsRenderer[a].transform.localPosition = this.eLifeStepsRenderer[(a - 1)].transform.localPosition;
                Vector3 pos = this.eLifeStepsRenderer[a].transform.localPosition;
                pos.x = (this.eLifeStepsRenderer[a].transform.localPosition.x - 0.035f);
                this.eLifeStepsRenderer[a].transform.localPosition = pos;
            }
        }
        // Bullet 0 starts at y 0.15. Bullets 1 to 13 each step down 0.03, so bullet 13 sits at
        // -0.24. Bullet 14 keeps that y and shifts left by 0.04 times the factor. Bullets 15 and
        // later step back up by 0.03, forming a second column, and each depends on the previous
        // bullet already being placed.
        for (int c = 0, mc = Extensions.get_length(this.eWpnBulletsRenderer); (c < mc); c++)
        {
            if ((c == 0))
            {
                this.eWpnBulletsRenderer[c].transform.localPosition = new Vector3((0.4f * newScaleFactor), 0.15f, 0f);
            }
            else
            {
                this.eWpnBulletsRenderer[c].transform.localPosition = this.eWpnBulletsRenderer[(c - 1)].transform.localPosition;
                if ((c == 14))
                {
                    Vector3 pos = this.eWpnBulletsRenderer[c].transform.localPosition;
                    pos.x = (this.eWpnBulletsRenderer[c].transform.localPosition.x - (0.04f * newScaleFactor));
                    this.eWpnBulletsRenderer[c].transform.localPosition = pos;
                }
                if ((c < 14))
                {
                    Vector3 pos = this.eWpnBulletsRenderer[c].transform.localPosition;
                    pos.y = (this.eWpnBulletsRenderer[c].transform.localPosition.y - 0.03f);
                    this.eWpnBulletsRenderer[c].transform.localPosition = pos;
                }
                else
                {
                    if ((c > 14))
                    {
                        Vector3 pos = this.eWpnBulletsRenderer[c].transform.localPosition;
                        pos.y = (this.eWpnBulletsRenderer[c].transform.localPosition.y + 0.03f);
                        this.eWpnBulletsRenderer[c].transform.localPosition = pos;
                    }
                }
            }
        }
        // The energy bar is anchored 0.12 left of the first bullet, so it must be placed after the
        // bullet loop.
        this.energyBarBackgroundRenderer.transform.parent.localPosition = new Vector3((this.eWpnBulletsRenderer[0].transform.localPosition.x - 0.12f), 0.215f, 0f);
        this.energyBarForegroundRenderer.transform.localPosition = new Vector3(0f, -0.01473f, 0f);
        this.buttonPauseRenderer.transform.localPosition = new Vector3((-0.4f * newScaleFactor), 0.265f, 0f);
        this.buttonPowerUpRenderer.transform.localPosition = new Vector3((0.3f * newScaleFactor), 0.1f, 0f);
        this.buttonActionReloadRenderer.transform.localPosition = new Vector3((-0.35f * newScaleFactor), -0.08f, 0f);
        this.buttonActionShootRenderer.transform.localPosition = new Vector3((-0.3f * newScaleFactor), -0.2f, 0f);
        this.buttonWpnPrimaryRenderer.transform.localPosition = new Vector3((-0.38f * newScaleFactor), 0.15f, 0f);
        this.buttonWpnSecondaryRenderer.transform.localPosition = new Vector3((-0.38f * newScaleFactor), 0.06f, 0f);
        this.textPlayScore.transform.localPosition = new Vector3((0.21f * newScaleFactor), 0.18f, 0f);
        this.textGirlsCount.transform.localPosition = new Vector3((0.2f * newScaleFactor), -0.08f, 0f);
        this.textGirlScore.transform.localPosition = new Vector3((0.2f * newScaleFactor), -0.04f, 0f);
        this.textPower.transform.localPosition = new Vector3((0.32f * newScaleFactor), 0.1f, 0f);
        // The defaults are captured after scaling, so later code that restores them gets the
        // adjusted sizes.
        this.defaultTitleScale = this.eGameTitleRenderer.transform.localScale;
        this.defaultBuyCoinsButtonScale = this.buttonBuyCoinsRenderer.transform.localScale;
        // This static maximum is multiplied in place: 3:2 and 4:3 apply the full factor, and other
        // ratios apply half of it. For example, a factor of 1.2 gives ×1.2 or ×0.6, and each
        // further call compounds.
        if (((LoopHandler.deviceScreenAR == SCREEN_AR_3_2) || (LoopHandler.deviceScreenAR == SCREEN_AR_4_3)))
        {
            LoopHandler.BALOON_BTN_MAX_SCALE *= newScaleFactor;
        }
        else
        {
            LoopHandler.BALOON_BTN_MAX_SCALE *= (newScaleFactor * 0.5f);
        }
        // On ratios other than 3:2 and 4:3, the buy-coins button moves left by 0.004 times the
        // factor from where it already is.
        if (((LoopHandler.deviceScreenAR != SCREEN_AR_3_2) && (LoopHandler.deviceScreenAR != SCREEN_AR_4_3)))
        {
            Vector3 pos = this.buttonBuyCoinsRenderer.transform.localPosition;
            pos.x = (this.buttonBuyCoinsRenderer.transform.localPosition.x - (0.004f * newScaleFactor));
            this.buttonBuyCoinsRenderer.transform.localPosition = pos;
        }
        // MeshFilter.mesh returns this filter's own mesh instance, and vertices returns a copy, so
        // the shifted array has to be assigned back. Every vertex moves 0.0118 left in local
        // space.
        Mesh energyBarForegroundMesh = this.energyBarForegroundMeshFilter.mesh;
        Vector3[] vertices = energyBarForegroundMesh.vertices;
        for (int a = 0, k = vertices.Length; (a < k); a++)
        {
            vertices[a].x = (vertices[a].x - 0.0118f);
        }
        energyBarForegroundMesh.vertices = vertices;
        // The save-time bar mesh gets the same 0.0118 shift; like the scales above, it accumulates
        // if the method runs again.
        Mesh saveTimeBarMesh = this.saveTimeBarMeshFilter.mesh;
        vertices = saveTimeBarMesh.vertices;
        for (int a = 0, k = vertices.Length; (a < k); a++)
        {
            vertices[a].x = (vertices[a].x - 0.0118f);
        }
        saveTimeBarMesh.vertices = vertices;
    }
}
