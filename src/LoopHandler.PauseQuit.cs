/*
 * Handles the app's pause and quit callbacks and the loading and releasing of menu textures for
 * the game loop controller. OnApplicationPause does not pause anything itself; it only raises the
 * needGamePauseState request flag while the loop is in its play/update state. OnApplicationQuit
 * releases menu and in-game assets. UnloadUnusedGameAssets lets SocialGaming and stageScript
 * release their assets, then runs CleanUp. LoadMenuAssets walks the renderers under each menu
 * screen, assigns each one a texture from Resources according to its shared material's name, then
 * fills the weapon, power and kit texture arrays and has AudioManager load menu audio.
 */
using UnityEngine;
using System;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// The request is raised only if all of these hold: main state is PLAY_STATE, sub state is
	/// UPDATE_STATE, the app is being paused rather than resumed, and no game-over request, pause
	/// request or active pause already exists. So resuming (pause false) changes nothing, and a
	/// pending game over takes precedence over an OS pause.
	/// </summary>
	public virtual  void OnApplicationPause( bool pause  )
	{ if(loopMainState==PLAY_STATE && loopSubState==UPDATE_STATE )
			if(pause==true && needGameOverState==false && needGamePauseState==false && gameInPause==false ) needGamePauseState=true;
		
	}

	public virtual  void OnApplicationQuit(  )
	{
		
		if(devicePlatform==PLATFORM_ANDROID ) {
		}
		else if(devicePlatform==PLATFORM_IOS ) {
		} 
		
		// Menu assets are released before in-game assets.
		UnloadMenuAssets();
		UnloadInGameAssets();
	}

	/// <summary>
	/// Releases per-system assets first and only then calls CleanUp. CleanUp can only unload assets
	/// that are no longer referenced, so it has to run after the two calls above drop their
	/// references.
	/// </summary>
	void  UnloadUnusedGameAssets(  )
	{	if(devicePlatform==PLATFORM_ANDROID ) {
		}
		else if(devicePlatform==PLATFORM_IOS ) {
		}
		
		SocialGaming.UnloadUnusedGameAssets();
		stageScript.UnloadUnusedGameAssets();
		// Runs last so that anything released by SocialGaming and stageScript is already
		// unreferenced.
		CleanUp();

	}
	
	/// <summary>
	/// Static, so it can be called without a LoopHandler instance. Resources.UnloadUnusedAssets
	/// returns an AsyncOperation that is not waited on here.
	/// </summary>
	public static void  CleanUp(  )
	{	Resources.UnloadUnusedAssets();
		// A forced managed collection runs right away, whether or not the asset unload above has
		// finished.
		GC.Collect();
		
	}
	
	/// <summary>
	/// With fullLoad true, the splash, main, credits and stages screens are textured as well. The
	/// shop items screen, the shop coins screen, the three texture arrays and menu audio are loaded
	/// on every call, so fullLoad false refreshes only those. Each texture is assigned to
	/// sharedMaterial.mainTexture, which changes the material itself. Every renderer that uses the
	/// same material therefore picks up the texture, and a later match on the same name simply
	/// assigns it again. Each renderer under these screens needs a shared material, because its
	/// name is read without a null check.
	/// </summary>
	void  LoadMenuAssets( bool fullLoad  )
	{	Renderer meshRenderer=null;
		Component[] meshRendererArray=null;
		
		// The true argument to GetComponentsInChildren also returns renderers on inactive
		// children, so screens that are still hidden get their textures before they are shown.
		if (fullLoad)
		{	meshRendererArray=splashScreenTransform.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
            { meshRenderer = renderer;
				
				// All three nested conditions must hold: the loop is still in SPLASH_STATE, the
				// platform is Android or desktop, and the material name matches exactly.
				if(loopMainState==SPLASH_STATE )
					if(devicePlatform==PLATFORM_ANDROID || devicePlatform==PLATFORM_DESKTOP )
						if(meshRenderer.sharedMaterial.name == "img_frame_google_plus" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/frame_g+");
			}
		}
		
		// The search starts at the parent of the main screen script's transform. It therefore also
		// covers that object's siblings and their children.
		if (fullLoad)
		{	meshRendererArray=mainScreenTransitionScript.transform.parent.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
            { meshRenderer = renderer;
		
				// In an else-if chain only the first matching name is used. Each renderer gets at
				// most one texture from this chain, and names are compared exactly, case included.
				if(meshRenderer.sharedMaterial.name == "bg_main_static" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/Game_Splash");
				else if(meshRenderer.sharedMaterial.name == "img_menu_game_title" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/Game_Title");
				else if(meshRenderer.sharedMaterial.name == "img_menu_title_fx" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/FxParticleExplode");
				else if(meshRenderer.sharedMaterial.name == "button_more_games" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmallMoreGames");
				else if(meshRenderer.sharedMaterial.name == "button_credits" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Options");
				else if(meshRenderer.sharedMaterial.name == "button_shop" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmallShop");
				else if(meshRenderer.sharedMaterial.name == "button_start_game" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLargePlay");
		
				// This platform block sits outside the else-if chain above, so it runs for every
				// renderer on the main screen. The two Google Play textures are therefore reloaded
				// once per renderer, and they get set as long as the screen has at least one
				// renderer. On iOS the social button gets a different texture and button_quit is
				// not assigned.
				if(devicePlatform==PLATFORM_ANDROID || devicePlatform==PLATFORM_DESKTOP ) 
				{	gplayControllerTex=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmall_PlayGames");
					gplaySignInTex=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmall_G+");
		
					if(meshRenderer.sharedMaterial.name == "button_social_gaming" ) meshRenderer.sharedMaterial.mainTexture=gplaySignInTex;
					else if(meshRenderer.sharedMaterial.name == "button_quit" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Quit");
				}
				else if(devicePlatform==PLATFORM_IOS )
					if(meshRenderer.sharedMaterial.name == "button_social_gaming" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmall_GameCenter");
			}
		}			
		
		
		// Unlike the main screen, the search runs on the credits script's own object. Only that
		// object and its children are covered.
		if (fullLoad)
		{	meshRendererArray=creditsScreenTransitionScript.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
            { meshRenderer = renderer;
		
				// bg_main_dynamic and button_back_01 also appear on other screens with the same
				// textures. Because the material is shared, assigning them again on later screens
				// has no extra effect.
				if(meshRenderer.sharedMaterial.name == "bg_main_dynamic" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopBackground");
				else if(meshRenderer.sharedMaterial.name == "button_back_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Back");
				else if(meshRenderer.sharedMaterial.name == "button_clear_data" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmallClear");
				else if(meshRenderer.sharedMaterial.name == "button_enable_how_to_play" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonSmallTutorial");
				else if(meshRenderer.sharedMaterial.name == "button_enable_music" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Music");
				else if(meshRenderer.sharedMaterial.name == "button_enable_sound" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Sound");
				else if(meshRenderer.sharedMaterial.name == "button_disable_setting" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/button_off");
			}
		}
		
		// On the stages screen, img_stage_star and img_stage_star_empty map to the same texture
		// path.
		if (fullLoad)
		{	meshRendererArray=stagesScreenTransitionScript.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
            { meshRenderer = renderer;
		
				if(meshRenderer.sharedMaterial.name == "bg_main_dynamic" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopBackground");
				else if(meshRenderer.sharedMaterial.name == "button_back_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Back");
				else if(meshRenderer.sharedMaterial.name == "button_watch_video" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLargeWatchVideo");
				else if(meshRenderer.sharedMaterial.name == "button_stage" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevel");
				else if(meshRenderer.sharedMaterial.name == "img_stage_lock" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevelLock");
				else if(meshRenderer.sharedMaterial.name == "img_stage_star" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevelStar");
				else if(meshRenderer.sharedMaterial.name == "img_stage_star_empty" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevelStar");

				else if(meshRenderer.sharedMaterial.name == "img_coin_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency");
			}
		}
		
		
		
		// This block and the one after it run whatever fullLoad is.
		meshRendererArray=shopItemsScreenTransitionScript.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
        { meshRenderer = renderer;
		
			// button_shop_buy_coins is the only test here that uses Contains instead of equality.
			// A material such as one named with a suffix after that text still matches, and it is
			// tested before the category, entry and item names below. The item image names further
			// down use the same texture paths that weaponsModelTexList, powersModelTexList and
			// kitModelTexList get at the end.
			if(meshRenderer.sharedMaterial.name == "bg_main_dynamic" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopBackground");
			else if(meshRenderer.sharedMaterial.name == "button_back_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Back");
			else if(meshRenderer.sharedMaterial.name == "button_arrow" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ArrowDown");
			else if(meshRenderer.sharedMaterial.name.Contains("button_shop_buy_coins" )) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIMedButtons_Buy");

			else if(meshRenderer.sharedMaterial.name == "button_shop_category_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopCategoryButtonPrimary");
			else if(meshRenderer.sharedMaterial.name == "button_shop_category_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopCategoryButtonSecondary");
			else if(meshRenderer.sharedMaterial.name == "button_shop_category_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopCategoryButtonPowers");
			else if(meshRenderer.sharedMaterial.name == "button_shop_category_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopCategoryButtonKit");

			else if(meshRenderer.sharedMaterial.name == "button_play_game" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Resume");
			else if(meshRenderer.sharedMaterial.name == "img_coin_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency");
			else if(meshRenderer.sharedMaterial.name == "img_category_selection" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/FxParticleExplode");
			
			else if(meshRenderer.sharedMaterial.name == "button_shop_entry_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIFrame");
			else if(meshRenderer.sharedMaterial.name == "button_shop_entry_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButton");
		
			else if(meshRenderer.sharedMaterial.name == "button_shop_item_buy" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_FrameButtonsBuy");
			else if(meshRenderer.sharedMaterial.name == "button_shop_item_equip" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_FrameButtonsEquip");
			else if(meshRenderer.sharedMaterial.name == "button_shop_item_upgrade" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_FrameButtonsUpgrade");
		
			else if(meshRenderer.sharedMaterial.name == "img_shop_wpn_selected_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepPistol1");
			else if(meshRenderer.sharedMaterial.name == "img_check_mark" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_CheckMark");

			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_gun_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepPistol1");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_gun_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepPistol2");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_gun_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepPistol3");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_gun_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepPistol4");
			
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_shotgun_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun1");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_shotgun_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun2");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_shotgun_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun3");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_shotgun_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun4");
			
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_machinegun_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepSmg1");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_machinegun_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepSmg2");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_machinegun_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepSmg3");
			else if(meshRenderer.sharedMaterial.name == "img_item_wpn_machinegun_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_WepSmg4");
			
			else if(meshRenderer.sharedMaterial.name == "img_item_pow_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHellBlast");
			else if(meshRenderer.sharedMaterial.name == "img_item_pow_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonTimeFreeze");
			else if(meshRenderer.sharedMaterial.name == "img_item_pow_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyLight");
			else if(meshRenderer.sharedMaterial.name == "img_item_pow_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyArrow");
			
			else if(meshRenderer.sharedMaterial.name == "img_item_kit_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitHealth");
			else if(meshRenderer.sharedMaterial.name == "img_item_kit_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitPowers");
			else if(meshRenderer.sharedMaterial.name == "img_item_kit_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitMoney");
			else if(meshRenderer.sharedMaterial.name == "img_item_kit_04" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitScore");
		
			else if(meshRenderer.sharedMaterial.name == "img_item_stat_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_InGame/ui_HealthBarStep1");
			else if(meshRenderer.sharedMaterial.name == "img_item_stat_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_InGame/Bars/ui_EnergyBarFGR");
			else if(meshRenderer.sharedMaterial.name == "img_item_stat_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency3");
		}
		
		// The shop coins screen reuses the background, back button, coin and entry frame paths
		// that the other screens use.
		meshRendererArray=shopCoinsScreenTransitionScript.GetComponentsInChildren( typeof( Renderer ), true);		foreach (Renderer renderer in meshRendererArray)
        { meshRenderer = renderer;
		
			if(meshRenderer.sharedMaterial.name == "bg_main_dynamic" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopBackground");
			else if(meshRenderer.sharedMaterial.name == "button_back_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Back");
			else if(meshRenderer.sharedMaterial.name == "img_coin_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency");
			else if(meshRenderer.sharedMaterial.name == "img_coin_02" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency2");
			else if(meshRenderer.sharedMaterial.name == "img_coin_03" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency3");
			else if(meshRenderer.sharedMaterial.name == "button_shop_entry_01" ) meshRenderer.sharedMaterial.mainTexture=(Texture)Resources.Load("UI/UserInterface_Menu/UIFrame");
		}
			

		// Fills 12 slots in groups of four: pistols at 0-3, shotguns at 4-7, SMGs at 8-11. So
		// group g and level n sit at index g*4 + n - 1; for example, shotgun level 3 is 1*4 + 3 -
		// 1 = 6. The array must already hold at least 12 slots, or these writes throw. The
		// explicit Texture2D cast throws if the asset has another type, while a missing asset
		// leaves null in the slot.
		weaponsModelTexList[0]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepPistol1");
		weaponsModelTexList[1]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepPistol2");
		weaponsModelTexList[2]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepPistol3");
		weaponsModelTexList[3]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepPistol4");
		weaponsModelTexList[4]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun1");
		weaponsModelTexList[5]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun2");
		weaponsModelTexList[6]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun3");
		weaponsModelTexList[7]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepShotgun4");
		weaponsModelTexList[8]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepSmg1");
		weaponsModelTexList[9]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepSmg2");
		weaponsModelTexList[10]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepSmg3");
		weaponsModelTexList[11]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_WepSmg4");
		
		// Four slots, in the same order as img_item_pow_01 to img_item_pow_04 above.
		powersModelTexList[0]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHellBlast");
		powersModelTexList[1]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonTimeFreeze");
		powersModelTexList[2]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyLight");
		powersModelTexList[3]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyArrow");

		// Seven slots. Indices 0-2 use the same textures as img_item_stat_01 to img_item_stat_03,
		// and indices 3-6 match img_item_kit_01 to img_item_kit_04. So kit image k is at index k +
		// 2; for example, kit_01 is at index 3.
		kitModelTexList[0]=(Texture2D)Resources.Load("UI/UserInterface_InGame/ui_HealthBarStep1");
		kitModelTexList[1]=(Texture2D)Resources.Load("UI/UserInterface_InGame/Bars/ui_EnergyBarFGR");
		kitModelTexList[2]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency3");
		kitModelTexList[3]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitHealth");
		kitModelTexList[4]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitPowers");
		kitModelTexList[5]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitMoney");
		kitModelTexList[6]=(Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonKitScore");
		
		// Audio is loaded after all textures, and like the shop screens it loads on every call,
		// whatever fullLoad is.
		AudioManager.LoadMenuAssets();
	}
}
