/*
 * Swaps UI textures in and out as play moves between the menu and in-game screens, and redraws the
 * stage-select buttons. LoadInGameAssets fills the weapon, bullet and power texture arrays from
 * Resources, then walks the renderers under the play, pause and game-over screens and gives each
 * material a texture chosen by its name. UnloadInGameAssets and UnloadMenuAssets clear material
 * textures under their screens and null the shared texture arrays, then pass the same request on
 * to AudioManager and, for the in-game pair, howToManagerScript. UpdateStagesUI shows the coin and
 * star totals and turns lock and star images on or off from stagesUnlockedState.
 * powersModelTexList is filled by LoadInGameAssets and emptied by both unload methods, so calling
 * either unload clears the power textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Loads textures only when needed: arrays first, then the renderer walks that read from them,
	/// so the arrays must be filled before the walks. Textures are assigned to sharedMaterial, so
	/// every renderer using the same material, in any screen, shows the change.
	/// </summary>
	private void LoadInGameAssets()
	{
		// Fixed indices 0 to 2 mean weaponsTypeTexList must hold at least three slots, or this
		// throws IndexOutOfRangeException before any renderer is touched.
		weaponsTypeTexList[0] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Buttons/ui_WepPistol");
		weaponsTypeTexList[1] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Buttons/ui_WepMachineGun");
		weaponsTypeTexList[2] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Buttons/ui_WepShotgun");
		bulletsTypeTexList[0] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Bullets/ui_PistolBullet");
		bulletsTypeTexList[1] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Bullets/ui_MGBullet");
		bulletsTypeTexList[2] = (Texture2D)Resources.Load("UI/UserInterface_InGame/Bullets/ui_ShotgunBullet");
		// The power textures come from the menu UI folder, and both unload methods null these four
		// slots again.
		powersModelTexList[0] = (Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHellBlast");
		powersModelTexList[1] = (Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonTimeFreeze");
		powersModelTexList[2] = (Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyLight");
		powersModelTexList[3] = (Texture2D)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButtonHolyArrow");
		Renderer childRenderer = null;
		// Passing true includes inactive children, so buttons hidden at load time still get their
		// textures before they are shown.
		Component[] componentsInChildren = playScreenTransform.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator = componentsInChildren.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// GetComponentsInChildren(typeof(Renderer)) yields Renderer components, so the Boo
			// Coerce call is a fallback and the cast below is what normally runs.
			if (!(current is Renderer))
			{
				current = RuntimeServices.Coerce(current, typeof(Renderer));
			}
			childRenderer = (Renderer)current;
			// The first four tests use Contains, so any material whose name merely includes the
			// text matches; the first test that matches wins and later tests are skipped.
			if (childRenderer.sharedMaterial.name.Contains("button_action_reload"))
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/Buttons/ui_Reload");
			}
			else if (childRenderer.sharedMaterial.name.Contains("button_action_shoot"))
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/Buttons/ui_Shoot");
			}
			else if (childRenderer.sharedMaterial.name.Contains("button_wpn_primary"))
			{
				childRenderer.sharedMaterial.mainTexture = weaponsTypeTexList[0];
			}
			else if (childRenderer.sharedMaterial.name.Contains("button_wpn_secondary"))
			{
				// The secondary weapon button starts with slot 2 of the weapon textures; slot 1 is
				// loaded above but not assigned in this walk.
				childRenderer.sharedMaterial.mainTexture = weaponsTypeTexList[2];
			}
			else if (childRenderer.sharedMaterial.name == "button_power")
			{
				// From here matches need the exact material name. That keeps
				// "img_ingame_life_step" from also catching "img_ingame_life_step_lost"; with
				// Contains, the lost-step material would match the earlier test and get the wrong
				// texture.
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/ui_ShopItemButton");
			}
			else if (childRenderer.sharedMaterial.name == "button_pause")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Pause");
			}
			else if (childRenderer.sharedMaterial.name == "button_resume")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Resume");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_coin")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/ui_VirtualCurrency");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_bar_background")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/Bars/ui_EnergyBarBGR");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_bar_foreground")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/Bars/ui_EnergyBarFGR");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_life_step")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/ui_HealthBarStep1");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_life_step_lost")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_InGame/ui_HealthBarStep2");
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_bullet")
			{
				// Both the bullet image and the reload bullet start with the pistol bullet texture
				// in slot 0 of bulletsTypeTexList.
				childRenderer.sharedMaterial.mainTexture = bulletsTypeTexList[0];
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_reload_bullet")
			{
				childRenderer.sharedMaterial.mainTexture = bulletsTypeTexList[0];
			}
			else if (childRenderer.sharedMaterial.name == "img_ingame_reload_bullet_fx")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/FxParticleExplode");
			}
		}
		// The walk starts at the parent of the transition script's object, so it covers that
		// object's siblings as well as the object itself.
		componentsInChildren = pauseScreenTransitionScript.transform.parent.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator2 = componentsInChildren.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is Renderer))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Renderer));
			}
			childRenderer = (Renderer)current2;
			if (childRenderer.sharedMaterial.name == "button_menu")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Menu");
			}
			else if (childRenderer.sharedMaterial.name == "button_resume")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Resume");
			}
		}
		// Same walk for the game-over screen. A renderer whose material name matches none of the
		// tests keeps whatever texture it already had.
		componentsInChildren = gameoverScreenTransitionScript.transform.parent.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator3 = componentsInChildren.GetEnumerator();
		while (enumerator3.MoveNext())
		{
			object current3 = enumerator3.Current;
			if (!(current3 is Renderer))
			{
				current3 = RuntimeServices.Coerce(current3, typeof(Renderer));
			}
			childRenderer = (Renderer)current3;
			if (childRenderer.sharedMaterial.name == "button_menu")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Menu");
			}
			else if (childRenderer.sharedMaterial.name == "button_retry")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Retry");
			}
			else if (childRenderer.sharedMaterial.name == "button_next")
			{
				// The next button reuses the resume texture rather than having one of its own.
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIButtons_Resume");
			}
			else if (childRenderer.sharedMaterial.name == "button_saveMe")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLargeEmpty");
			}
			else if (childRenderer.sharedMaterial.name == "img_gameover_frame")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/UIFrame");
			}
			else if (childRenderer.sharedMaterial.name == "img_gameover_star")
			{
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevelStar");
			}
			else if (childRenderer.sharedMaterial.name == "img_gameover_star_empty")
			{
				// Filled and empty stars get the same texture here, so on this screen they differ
				// only in the material or object that shows them, not in the image loaded.
				childRenderer.sharedMaterial.mainTexture = (Texture)Resources.Load("UI/UserInterface_Menu/ui_ButtonLevelStar");
			}
		}
		// Audio and how-to assets are loaded after the textures. If either call throws, the
		// textures above are already set.
		AudioManager.LoadInGameAssets();
		howToManagerScript.LoadInGameAssets();
	}

	/// <summary>
	/// Frees menu textures by clearing every non-text renderer's material texture under the menu
	/// screens, then dropping the texture references this class holds. Nothing reloads menu
	/// textures in this code, so a caller must restore them before the menu is shown again.
	/// </summary>
	private void UnloadMenuAssets()
	{
		Renderer childRenderer = null;
		// The main screen is walked from its parent. The credits, stages and shop screens below
		// are walked from the script's own object, so only that object and its children are
		// cleared there.
		Component[] componentsInChildren = mainScreenTransitionScript.transform.parent.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator = componentsInChildren.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Renderer))
			{
				current = RuntimeServices.Coerce(current, typeof(Renderer));
			}
			childRenderer = (Renderer)current;
			// Renderers on objects whose name contains "Text_" are skipped, so text labels keep
			// their material texture. Every other material loses its texture, including materials
			// that are shared with renderers outside these screens.
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = creditsScreenTransitionScript.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator2 = componentsInChildren.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is Renderer))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Renderer));
			}
			childRenderer = (Renderer)current2;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = stagesScreenTransitionScript.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator3 = componentsInChildren.GetEnumerator();
		while (enumerator3.MoveNext())
		{
			object current3 = enumerator3.Current;
			if (!(current3 is Renderer))
			{
				current3 = RuntimeServices.Coerce(current3, typeof(Renderer));
			}
			childRenderer = (Renderer)current3;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = shopItemsScreenTransitionScript.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator4 = componentsInChildren.GetEnumerator();
		while (enumerator4.MoveNext())
		{
			object current4 = enumerator4.Current;
			if (!(current4 is Renderer))
			{
				current4 = RuntimeServices.Coerce(current4, typeof(Renderer));
			}
			childRenderer = (Renderer)current4;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = shopCoinsScreenTransitionScript.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator5 = componentsInChildren.GetEnumerator();
		while (enumerator5.MoveNext())
		{
			object current5 = enumerator5.Current;
			if (!(current5 is Renderer))
			{
				current5 = RuntimeServices.Coerce(current5, typeof(Renderer));
			}
			childRenderer = (Renderer)current5;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		// Setting these fields to null drops this class's references to the textures. The fixed
		// indices require weaponsModelTexList to hold at least 12 slots and kitModelTexList at
		// least 7, or IndexOutOfRangeException stops the method before AudioManager is called.
		gplayControllerTex = null;
		gplaySignInTex = null;
		weaponsModelTexList[0] = null;
		weaponsModelTexList[1] = null;
		weaponsModelTexList[2] = null;
		weaponsModelTexList[3] = null;
		weaponsModelTexList[4] = null;
		weaponsModelTexList[5] = null;
		weaponsModelTexList[6] = null;
		weaponsModelTexList[7] = null;
		weaponsModelTexList[8] = null;
		weaponsModelTexList[9] = null;
		weaponsModelTexList[10] = null;
		weaponsModelTexList[11] = null;
		// The power slots are cleared here as well as in UnloadInGameAssets, so after a menu
		// unload LoadInGameAssets must run again before they are read.
		powersModelTexList[0] = null;
		powersModelTexList[1] = null;
		powersModelTexList[2] = null;
		powersModelTexList[3] = null;
		kitModelTexList[0] = null;
		kitModelTexList[1] = null;
		kitModelTexList[2] = null;
		kitModelTexList[3] = null;
		kitModelTexList[4] = null;
		kitModelTexList[5] = null;
		kitModelTexList[6] = null;
		AudioManager.UnloadMenuAssets();
	}

	/// <summary>
	/// Mirrors LoadInGameAssets over the same three hierarchies. It clears every non-text material
	/// texture under them, not only the ones LoadInGameAssets set.
	/// </summary>
	private void UnloadInGameAssets()
	{
		Renderer childRenderer = null;
		Component[] componentsInChildren = playScreenTransform.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator = componentsInChildren.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Renderer))
			{
				current = RuntimeServices.Coerce(current, typeof(Renderer));
			}
			childRenderer = (Renderer)current;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = pauseScreenTransitionScript.transform.parent.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator2 = componentsInChildren.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is Renderer))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Renderer));
			}
			childRenderer = (Renderer)current2;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		componentsInChildren = gameoverScreenTransitionScript.transform.parent.GetComponentsInChildren(typeof(Renderer), true);
		IEnumerator enumerator3 = componentsInChildren.GetEnumerator();
		while (enumerator3.MoveNext())
		{
			object current3 = enumerator3.Current;
			if (!(current3 is Renderer))
			{
				current3 = RuntimeServices.Coerce(current3, typeof(Renderer));
			}
			childRenderer = (Renderer)current3;
			if (!childRenderer.gameObject.name.Contains("Text_"))
			{
				childRenderer.sharedMaterial.mainTexture = null;
			}
		}
		// These are the same slots LoadInGameAssets fills. They stay null until it runs again.
		weaponsTypeTexList[0] = null;
		weaponsTypeTexList[1] = null;
		weaponsTypeTexList[2] = null;
		bulletsTypeTexList[0] = null;
		bulletsTypeTexList[1] = null;
		bulletsTypeTexList[2] = null;
		powersModelTexList[0] = null;
		powersModelTexList[1] = null;
		powersModelTexList[2] = null;
		powersModelTexList[3] = null;
		// Audio and how-to assets are released last, matching the order used when loading.
		AudioManager.UnloadInGameAssets();
		howToManagerScript.UnloadInGameAssets();
	}

	/// <summary>
	/// Redraws the stage-select screen from availableCoins and stagesUnlockedState. It can run any
	/// number of times, because each pass sets each image's active state again from the current
	/// values.
	/// </summary>
	private void UpdateStagesUI()
	{
		// The same coin text goes to three labels; for 250 coins each shows "250 $".
		textCoinsAvailable01.text = availableCoins + " $";
		textCoinsAvailable02.text = availableCoins + " $";
		textCoinsAvailable03.text = availableCoins + " $";
		// Records the coin value now on screen, so other code can compare availableCoins against
		// it.
		lastAvailableCoins = availableCoins;
		int starCount = 0;
		int i;
		// Only positive entries add to the star total; a locked stage at -1 adds nothing. States
		// 3, 2, -1 and 0 give 5.
		for (i = 0; i < stagesUnlockedState.Length; i++)
		{
			if (stagesUnlockedState[i] > 0)
			{
				starCount += stagesUnlockedState[i];
			}
		}
		// Totals under 10 get a leading zero, so 7 shows "x 07" and 12 shows "x 12".
		if (starCount < 10)
		{
			textStarsCount.text = "x 0" + starCount;
		}
		else
		{
			textStarsCount.text = "x " + starCount;
		}
		Component[] componentsInChildren = null;
		Transform child = null;
		// Each button in block 01 reads stagesUnlockedState at its own index, so button j shows
		// stage j.
		for (int j = 0; j < buttonStagesBlock01Renderer.Length; j++)
		{
			// Taking Transforms with inactive ones included returns the button itself and all
			// descendants, even hidden ones. That is needed because a star turned off on an
			// earlier pass must be found again to turn it back on.
			componentsInChildren = buttonStagesBlock01Renderer[j].GetComponentsInChildren(typeof(Transform), true);
			IEnumerator enumerator = componentsInChildren.GetEnumerator();
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform))
				{
					current = RuntimeServices.Coerce(current, typeof(Transform));
				}
				child = (Transform)current;
				// A state of -1 shows the lock image and any state of 0 or more hides it. The lock
				// test runs for every child before the star tests below.
				if (stagesUnlockedState[j] == -1 && child.gameObject.name == "Img_Lock")
				{
					child.gameObject.SetActive(true);
				}
				else if (stagesUnlockedState[j] >= 0 && child.gameObject.name == "Img_Lock")
				{
					child.gameObject.SetActive(false);
				}
				// At 0 or below the filled stars are hidden. Only at exactly 0 are the empty stars
				// shown; at -1 the empty star images keep whatever state they already had.
				if (stagesUnlockedState[j] <= 0)
				{
					if (child.gameObject.name == "Img_Star_01" || child.gameObject.name == "Img_Star_02" || child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
					}
					if (stagesUnlockedState[j] == 0 && (child.gameObject.name == "Img_Star_01_Empty" || child.gameObject.name == "Img_Star_02_Empty" || child.gameObject.name == "Img_Star_03_Empty"))
					{
						child.gameObject.SetActive(true);
					}
				}
				else if (stagesUnlockedState[j] == 1)
				{
					// For one star, Img_Star_01 is shown and the other two empty outlines fill the
					// rest. Each match ends this child's handling with continue.
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
				}
				else if (stagesUnlockedState[j] == 2)
				{
					// For two stars, stars 1 and 2 are shown and only the third empty outline
					// stays visible.
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
				}
				else
				{
					// States above 3 change nothing here, so for such a stage only the lock is
					// hidden and the stars keep their earlier state.
					if (stagesUnlockedState[j] != 3)
					{
						continue;
					}
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
					}
					else if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(false);
					}
					else if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(false);
					}
				}
			}
		}
		// Block 02 buttons read stagesUnlockedState starting at entry 10, so button k=0 shows
		// entry 10. The array must hold at least 10 plus this block's length entries.
		for (int k = 0; k < buttonStagesBlock02Renderer.Length; k++)
		{
			componentsInChildren = buttonStagesBlock02Renderer[k].GetComponentsInChildren(typeof(Transform), true);
			IEnumerator enumerator2 = componentsInChildren.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				if (!(current2 is Transform))
				{
					current2 = RuntimeServices.Coerce(current2, typeof(Transform));
				}
				child = (Transform)current2;
				// The same rules as block 01 apply, only with the index moved by 10; a change to
				// one block's rules has to be repeated in the other.
				if (stagesUnlockedState[k + 10] == -1 && child.gameObject.name == "Img_Lock")
				{
					child.gameObject.SetActive(true);
				}
				else if (stagesUnlockedState[k + 10] >= 0 && child.gameObject.name == "Img_Lock")
				{
					child.gameObject.SetActive(false);
				}
				if (stagesUnlockedState[k + 10] <= 0)
				{
					if (child.gameObject.name == "Img_Star_01" || child.gameObject.name == "Img_Star_02" || child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
					}
					if (stagesUnlockedState[k + 10] == 0 && (child.gameObject.name == "Img_Star_01_Empty" || child.gameObject.name == "Img_Star_02_Empty" || child.gameObject.name == "Img_Star_03_Empty"))
					{
						child.gameObject.SetActive(true);
					}
				}
				else if (stagesUnlockedState[k + 10] == 1)
				{
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
				}
				else if (stagesUnlockedState[k + 10] == 2)
				{
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(true);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(false);
						continue;
					}
					if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(true);
						continue;
					}
				}
				else
				{
					if (stagesUnlockedState[k + 10] != 3)
					{
						continue;
					}
					if (child.gameObject.name == "Img_Star_01")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_02")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_03")
					{
						child.gameObject.SetActive(true);
					}
					else if (child.gameObject.name == "Img_Star_01_Empty")
					{
						child.gameObject.SetActive(false);
					}
					else if (child.gameObject.name == "Img_Star_02_Empty")
					{
						child.gameObject.SetActive(false);
					}
					else if (child.gameObject.name == "Img_Star_03_Empty")
					{
						child.gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
