/*
 * Refreshes the shop screen and the in-play HUD of LoopHandler from its shared state fields and
 * PlayerHandler's static player state. UpdateShopUI reads the selected category and item and sets
 * four things: which buy, equip and upgrade controls show, where the preview sits and how it is
 * scaled, the price and description text, and the check mark and preview texture. UpdateShopUI and
 * UpdateCoinsEarned both write lastAvailableCoins, so a coin change is announced only once.
 * SetupUIForPlayer redraws life, ammo and weapon buttons and resets the cached HUD counts.
 * SavePlayerAndGoOn closes the save-me prompt and moves the loop from its current state to the
 * play state.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class LoopHandler : MonoBehaviour
{
	private void UpdateShopUI()
	{
		textCoinsAvailable01.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
		textCoinsAvailable02.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
		textCoinsAvailable03.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
		// Recording the shown amount here means UpdateCoinsEarned, which acts only when the two
		// differ, will not treat coins already displayed by the shop as newly earned.
		lastAvailableCoins = availableCoins;
		// Stays 0 for the powers and kit categories; it is only read inside the weapon-category
		// branches, for the equip button and the check mark.
		int equippedItem = 0;
		if (currentSelectedCategory == CATEGORY_PRIMARY_WPN)
			equippedItem = primaryWeaponEquipped;
		else if (currentSelectedCategory == CATEGORY_SECONDARY_WPN)
			equippedItem = secondaryWeaponEquipped;
		// Only assigned in the kit branch, where it caps the upgrade level of the selected item.
		int maxLevel;
		if (currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
		{
			// While the weapon info panel is open, the else branch hides the buy, equip and
			// upgrade buttons and the price, so the stat lines have the space.
			if (!eWpnInfoTransform.gameObject.activeSelf)
			{
				// Weapon state drives the controls: 0 shows buy and price, 1 shows upgrade and
				// price plus equip, and 2 shows only equip with no price. Equip is hidden when the
				// item is already equipped in this category.
				if (weaponsUpgradeState[currentSelectedItem] == 0)
				{
					buttonShopBuyRenderer.gameObject.SetActive(true);
					buttonShopEquipRenderer.gameObject.SetActive(false);
					buttonShopUpgradeRenderer.gameObject.SetActive(false);
					textItemCost.gameObject.SetActive(true);
					textItemDescr.gameObject.SetActive(false);
				}
				else if (weaponsUpgradeState[currentSelectedItem] == 1)
				{
					buttonShopBuyRenderer.gameObject.SetActive(false);
					if (equippedItem != currentSelectedItem)
						buttonShopEquipRenderer.gameObject.SetActive(true);
					else
						buttonShopEquipRenderer.gameObject.SetActive(false);
					buttonShopUpgradeRenderer.gameObject.SetActive(true);
					textItemCost.gameObject.SetActive(true);
					textItemDescr.gameObject.SetActive(false);
				}
				else if (weaponsUpgradeState[currentSelectedItem] == 2)
				{
					buttonShopBuyRenderer.gameObject.SetActive(false);
					if (equippedItem != currentSelectedItem)
						buttonShopEquipRenderer.gameObject.SetActive(true);
					else
						buttonShopEquipRenderer.gameObject.SetActive(false);
					buttonShopUpgradeRenderer.gameObject.SetActive(false);
					textItemCost.gameObject.SetActive(false);
					textItemDescr.gameObject.SetActive(false);
				}
			}
			else
			{
				buttonShopBuyRenderer.gameObject.SetActive(false);
				buttonShopEquipRenderer.gameObject.SetActive(false);
				buttonShopUpgradeRenderer.gameObject.SetActive(false);
				textItemCost.gameObject.SetActive(false);
			}
		}
		else if (currentSelectedCategory == CATEGORY_POWERS)
		{
			// Powers can be upgraded while their level is below 5; at 5 only the level description
			// stays visible.
			if (powersUpgradeState[currentSelectedItem] < 5)
			{
				buttonShopBuyRenderer.gameObject.SetActive(false);
				buttonShopEquipRenderer.gameObject.SetActive(false);
				buttonShopUpgradeRenderer.gameObject.SetActive(true);
				textItemCost.gameObject.SetActive(true);
				textItemDescr.gameObject.SetActive(true);
			}
			else
			{
				buttonShopBuyRenderer.gameObject.SetActive(false);
				buttonShopEquipRenderer.gameObject.SetActive(false);
				buttonShopUpgradeRenderer.gameObject.SetActive(false);
				textItemCost.gameObject.SetActive(false);
				textItemDescr.gameObject.SetActive(true);
			}
		}
		else if (currentSelectedCategory == CATEGORY_KIT)
		{
			// Per-item level caps: item 0 stops at 4, item 3 at 2, all others at 5. Items 0 to 2
			// read statUpgradeState directly, while items 3 and up read kitUpgradeState shifted by
			// 3. For example, item 4 checks kitUpgradeState[1] against a cap of 5.
			maxLevel = 0;
			if (currentSelectedItem == 0)
				maxLevel = 4;
			else if (currentSelectedItem == 3)
				maxLevel = 2;
			else
				maxLevel = 5;
			if (currentSelectedItem < 3)
			{
				if (statUpgradeState[currentSelectedItem] < maxLevel)
				{
					buttonShopBuyRenderer.gameObject.SetActive(false);
					buttonShopEquipRenderer.gameObject.SetActive(false);
					buttonShopUpgradeRenderer.gameObject.SetActive(true);
					textItemCost.gameObject.SetActive(true);
					textItemDescr.gameObject.SetActive(true);
				}
				else
				{
					buttonShopBuyRenderer.gameObject.SetActive(false);
					buttonShopEquipRenderer.gameObject.SetActive(false);
					buttonShopUpgradeRenderer.gameObject.SetActive(false);
					textItemCost.gameObject.SetActive(false);
					textItemDescr.gameObject.SetActive(true);
				}
			}
			else if (kitUpgradeState[currentSelectedItem - 3] < maxLevel)
			{
				buttonShopBuyRenderer.gameObject.SetActive(false);
				buttonShopEquipRenderer.gameObject.SetActive(false);
				buttonShopUpgradeRenderer.gameObject.SetActive(true);
				textItemCost.gameObject.SetActive(true);
				textItemDescr.gameObject.SetActive(true);
			}
			else
			{
				buttonShopBuyRenderer.gameObject.SetActive(false);
				buttonShopEquipRenderer.gameObject.SetActive(false);
				buttonShopUpgradeRenderer.gameObject.SetActive(false);
				textItemCost.gameObject.SetActive(false);
				textItemDescr.gameObject.SetActive(true);
			}
		}
		Component[] componentsInChildren;
		TextMesh textMesh;
		int statIndex;
		string[] statList;
		int itemIndex;
		float selectedX;
		Vector3 localPosition;
		float infoSelectedX;
		Vector3 infoPosition;
		float statSelectedX;
		Vector3 statPosition;
		float kitSelectedX;
		Vector3 kitPosition;
		float checkMarkX;
		Vector3 checkMarkPosition;

		if (currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN || currentSelectedCategory == CATEGORY_POWERS)
		{
			// Weapons and powers share one preview offset and scale. The weapon branch below moves
			// the preview further left while the info panel is open, overriding this x.
			selectedX = 0.00115f;
			localPosition = eItemSelectedRenderer.transform.localPosition;
			localPosition.x = selectedX;
			eItemSelectedRenderer.transform.localPosition = localPosition;
			eItemSelectedRenderer.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			if (currentSelectedCategory == CATEGORY_POWERS)
			{
				textItemDescr.transform.localPosition = new Vector3(-0.008f, -0.0042f, 0f);
				eFrameTextDescrTransform.localScale = new Vector3(1.2f, 0.8f, 0.8f);
			}
			else if (currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
			{
				if (eWpnInfoTransform.gameObject.activeSelf)
				{
					infoSelectedX = -0.0045f;
					infoPosition = eItemSelectedRenderer.transform.localPosition;
					infoPosition.x = infoSelectedX;
					eItemSelectedRenderer.transform.localPosition = infoPosition;
				}
			}
		}
		else if (currentSelectedCategory == CATEGORY_KIT)
		{
			// Stat items 0 to 2 put the preview on the negative x side and kit items on the
			// positive side. Each stat item then gets its own scale, and the description frame is
			// widened to 5 on x for kit items.
			if (currentSelectedItem < 3)
			{
				statSelectedX = (-0.00115f);
				statPosition = eItemSelectedRenderer.transform.localPosition;
				statPosition.x = statSelectedX;
				eItemSelectedRenderer.transform.localPosition = statPosition;
			}
			else
			{
				kitSelectedX = 0.00115f;
				kitPosition = eItemSelectedRenderer.transform.localPosition;
				kitPosition.x = kitSelectedX;
				eItemSelectedRenderer.transform.localPosition = kitPosition;
			}
			if (currentSelectedItem == 0)
				eItemSelectedRenderer.transform.localScale = new Vector3(0.1f, 0.2f, 0.1f);
			else if (currentSelectedItem == 1)
				eItemSelectedRenderer.transform.localScale = new Vector3(0.8f, 0.2f, 0.2f);
			else if (currentSelectedItem == 2)
				eItemSelectedRenderer.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			else
				eItemSelectedRenderer.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			textItemDescr.transform.localPosition = new Vector3(0f, -0.001f, 0f);
			eFrameTextDescrTransform.localScale = new Vector3(5f, 0.8f, 0.8f);
		}
		if (currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
		{
			// A new weapon shows its full price and an owned one shows half of it as a float. For
			// example, a cost of 300 shows "150 $". State 2 leaves the text as it was, but the
			// toggles above hide the label in that state.
			if (weaponsUpgradeState[currentSelectedItem] == 0)
				textItemCost.text = RuntimeServices.op_Addition(weaponsCosts[currentSelectedItem], " $");
			else if (weaponsUpgradeState[currentSelectedItem] == 1)
				textItemCost.text = RuntimeServices.op_Addition((float)weaponsCosts[currentSelectedItem] * 0.5f, " $");
		}
		else if (currentSelectedCategory == CATEGORY_POWERS)
		{
			// Power prices grow linearly with the next level: base cost times (level + 1). For
			// example, a base of 100 at level 2 shows "300 $".
			textItemCost.text = RuntimeServices.op_Addition(powersCosts[currentSelectedItem] * (powersUpgradeState[currentSelectedItem] + 1), " $");
			textItemDescr.text = RuntimeServices.op_Addition("Lv.", powersUpgradeState[currentSelectedItem]);
		}
		else if (currentSelectedCategory == CATEGORY_KIT)
		{
			// Stats and kits use the same linear pricing, with kit items mapped to
			// kitUpgradeState[item - 3].
			if (currentSelectedItem < 3)
				textItemCost.text = RuntimeServices.op_Addition(statCosts[currentSelectedItem] * (statUpgradeState[currentSelectedItem] + 1), " $");
			else
				textItemCost.text = RuntimeServices.op_Addition(kitCosts[currentSelectedItem - 3] * (kitUpgradeState[currentSelectedItem - 3] + 1), " $");
			// Descriptions are built from the current level. Item 0 shows 3 + level life points,
			// so level 2 reads "Life points x 5". Items 3 to 6 read kitUpgradeState[0..3]: restore
			// 1 + level, recharge 10 + 5·level %, earn 10 + 10·level $, and get 50 + 50·level pts.
			if (currentSelectedItem == 0)
				textItemDescr.text = RuntimeServices.op_Addition("Life points x ", 3 + statUpgradeState[0]);
			else if (currentSelectedItem == 1)
			{
				// The charge factor is 1 + 0.2·level. Levels 0 and 5 give the whole values 1 and
				// 2, so ".0" is appended for them to match the decimal look of the other steps,
				// e.g. "Charge factor x 2.0".
				if (statUpgradeState[1] == 0 || statUpgradeState[1] == 5)
					textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Charge factor x ", 1f + (float)statUpgradeState[1] * 0.2f), ".0");
				else
					textItemDescr.text = RuntimeServices.op_Addition("Charge factor x ", 1f + (float)statUpgradeState[1] * 0.2f);
			}
			else if (currentSelectedItem == 2)
			{
				// The bonus is 0.1·level. At level 0 the value is 0, so ".0" is appended before "
				// $".
				if (statUpgradeState[2] == 0)
					textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bonus money x ", (float)statUpgradeState[2] * 0.1f), ".0 $");
				else
					textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bonus money x ", (float)statUpgradeState[2] * 0.1f), " $");
			}
			else if (currentSelectedItem == 3)
				textItemDescr.text = RuntimeServices.op_Addition("Restore life x ", 1 + kitUpgradeState[0]);
			else if (currentSelectedItem == 4)
				textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Recharge +", 10 + kitUpgradeState[1] * 5), "%");
			else if (currentSelectedItem == 5)
				textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Earn +", 10 + kitUpgradeState[2] * 10), " $");
			else if (currentSelectedItem == 6)
				textItemDescr.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Get +", 50 + kitUpgradeState[3] * 50), " pts");
		}
		// Each TextMesh child of the info panel is filled in child order. The child index selects
		// both the label and the entry of the selected weapon's stat array, and only the first
		// four children get text.
		if (eWpnInfoTransform.gameObject.activeSelf)
		{
			componentsInChildren = eWpnInfoTransform.GetComponentsInChildren(typeof(TextMesh));
			textMesh = null;
			for (statIndex = 0; statIndex < Extensions.get_length(componentsInChildren); statIndex++)
			{
				statList = null;
				textMesh = (TextMesh)componentsInChildren[statIndex];
				if (currentSelectedItem == PlayerHandler.GUN_1)
					statList = wpnGun01Stat;
				else if (currentSelectedItem == PlayerHandler.GUN_2)
					statList = wpnGun02Stat;
				else if (currentSelectedItem == PlayerHandler.GUN_3)
					statList = wpnGun03Stat;
				else if (currentSelectedItem == PlayerHandler.GUN_4)
					statList = wpnGun04Stat;
				else if (currentSelectedItem == PlayerHandler.SHOTGUN_1)
					statList = wpnShotgun01Stat;
				else if (currentSelectedItem == PlayerHandler.SHOTGUN_2)
					statList = wpnShotgun02Stat;
				else if (currentSelectedItem == PlayerHandler.SHOTGUN_3)
					statList = wpnShotgun03Stat;
				else if (currentSelectedItem == PlayerHandler.SHOTGUN_4)
					statList = wpnShotgun04Stat;
				else if (currentSelectedItem == PlayerHandler.MACHINEGUN_1)
					statList = wpnMachinegun01Stat;
				else if (currentSelectedItem == PlayerHandler.MACHINEGUN_2)
					statList = wpnMachinegun02Stat;
				else if (currentSelectedItem == PlayerHandler.MACHINEGUN_3)
					statList = wpnMachinegun03Stat;
				else if (currentSelectedItem == PlayerHandler.MACHINEGUN_4)
					statList = wpnMachinegun04Stat;
				// The stat arrays must hold their values in the order accuracy, damage, speed,
				// critical, because entry i is written to child i under that label.
				if (statIndex == 0)
					textMesh.text = RuntimeServices.op_Addition("accuracy: ", statList[statIndex]);
				else if (statIndex == 1)
					textMesh.text = RuntimeServices.op_Addition("damage: ", statList[statIndex]);
				else if (statIndex == 2)
					textMesh.text = RuntimeServices.op_Addition("speed: ", statList[statIndex]);
				else if (statIndex == 3)
					textMesh.text = RuntimeServices.op_Addition("critical: ", statList[statIndex]);
			}
		}
		// Each loop runs to the length of its category's collider array and indexes the matching
		// texture list by the same index. Each texture list therefore needs at least that many
		// entries for the selected item.
		itemIndex = 0;
		if (currentSelectedCategory == CATEGORY_PRIMARY_WPN || currentSelectedCategory == CATEGORY_SECONDARY_WPN)
		{
			itemIndex = 0;
			for (; itemIndex < Extensions.get_length(buttonItemsWeaponsPurchaseCollider); itemIndex++)
			{
				if (equippedItem == itemIndex)
				{
					// The check mark is placed at the equipped weapon's button in world space,
					// then shifted 0.1 units left on x.
					eItemCheckMarkTransform.position = buttonItemsWeaponsPurchaseRenderer[itemIndex].transform.position;
					checkMarkX = eItemCheckMarkTransform.position.x - 0.1f;
					checkMarkPosition = eItemCheckMarkTransform.position;
					checkMarkPosition.x = checkMarkX;
					eItemCheckMarkTransform.position = checkMarkPosition;
				}
				if (currentSelectedItem == itemIndex)
					eItemSelectedRenderer.material.mainTexture = weaponsModelTexList[itemIndex];
			}
		}
		else if (currentSelectedCategory == CATEGORY_POWERS)
		{
			itemIndex = 0;
			for (; itemIndex < Extensions.get_length(buttonItemsPowersPurchaseCollider); itemIndex++)
			{
				if (currentSelectedItem == itemIndex)
					eItemSelectedRenderer.material.mainTexture = powersModelTexList[itemIndex];
			}
		}
		else if (currentSelectedCategory == CATEGORY_KIT)
		{
			itemIndex = 0;
			for (; itemIndex < Extensions.get_length(buttonItemsKitPurchaseCollider); itemIndex++)
			{
				if (currentSelectedItem == itemIndex)
					eItemSelectedRenderer.material.mainTexture = kitModelTexList[itemIndex];
			}
		}
	}

	/// <summary>
	/// Acts only when the balance differs from the last shown value. On Android, an increase raises
	/// a native alert with the difference; for example, going from 200 to 250 shows "You earned 50
	/// $!". A decrease only refreshes the labels. Storing the new value stops the alert from
	/// repeating on later calls.
	/// </summary>
	private void UpdateCoinsEarned()
	{
		if (availableCoins != lastAvailableCoins)
		{
			if (availableCoins > lastAvailableCoins)
			{
				if (devicePlatform == PLATFORM_ANDROID)
				{
					Prime31.EtceteraAndroid.showAlert("Extra Cash!", RuntimeServices.op_Addition(RuntimeServices.op_Addition("You earned ", availableCoins - lastAvailableCoins), " $!"), "Ok");
				}
				else if (devicePlatform == PLATFORM_IOS)
				{
				}
			}
			textCoinsAvailable01.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
			textCoinsAvailable02.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
			textCoinsAvailable03.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, availableCoins), " $");
			lastAvailableCoins = availableCoins;
		}
	}

	private void SetupUIForPlayer()
	{
		for (int lifeIndex = 0; lifeIndex < Extensions.get_length(eLifeStepsRenderer); lifeIndex++)
		{
			// Segments with an index below hp are shown, and any segment past index 6 is always
			// shown. For example, hp 3 shows segments 0 to 2 and 7 onward, and hides 3 to 6.
			if (lifeIndex < PlayerHandler.hp || lifeIndex > 6)
				eLifeStepsRenderer[lifeIndex].gameObject.SetActive(true);
			else
				eLifeStepsRenderer[lifeIndex].gameObject.SetActive(false);
		}
		for (int bulletIndex = 0; bulletIndex < Extensions.get_length(eWpnBulletsRenderer); bulletIndex++)
		{
			// One icon per remaining primary shot. The texture follows the active weapon type (gun
			// 0, machinegun 1, shotgun 2) and is set on sharedMaterial, so every renderer using
			// that material changes with it.
			if (bulletIndex < PlayerHandler.primaryCurrentShots)
				eWpnBulletsRenderer[bulletIndex].gameObject.SetActive(true);
			else
				eWpnBulletsRenderer[bulletIndex].gameObject.SetActive(false);
			if (PlayerHandler.gunEnabled)
				eWpnBulletsRenderer[bulletIndex].sharedMaterial.mainTexture = bulletsTypeTexList[0];
			else if (PlayerHandler.machinegunEnabled)
				eWpnBulletsRenderer[bulletIndex].sharedMaterial.mainTexture = bulletsTypeTexList[1];
			else if (PlayerHandler.shotgunEnabled)
				eWpnBulletsRenderer[bulletIndex].sharedMaterial.mainTexture = bulletsTypeTexList[2];
		}
		// Picks the button icon by range. This relies on each weapon family's constants running
		// contiguously from _1 to _4; a value outside all three ranges leaves the texture
		// unchanged.
		if (primaryWeaponEquipped >= PlayerHandler.GUN_1 && primaryWeaponEquipped <= PlayerHandler.GUN_4)
			buttonWpnPrimaryRenderer.material.mainTexture = weaponsTypeTexList[0];
		else if (primaryWeaponEquipped >= PlayerHandler.MACHINEGUN_1 && primaryWeaponEquipped <= PlayerHandler.MACHINEGUN_4)
			buttonWpnPrimaryRenderer.material.mainTexture = weaponsTypeTexList[1];
		else if (primaryWeaponEquipped >= PlayerHandler.SHOTGUN_1 && primaryWeaponEquipped <= PlayerHandler.SHOTGUN_4)
			buttonWpnPrimaryRenderer.material.mainTexture = weaponsTypeTexList[2];
		if (secondaryWeaponEquipped >= PlayerHandler.GUN_1 && secondaryWeaponEquipped <= PlayerHandler.GUN_4)
			buttonWpnSecondaryRenderer.material.mainTexture = weaponsTypeTexList[0];
		else if (secondaryWeaponEquipped >= PlayerHandler.MACHINEGUN_1 && secondaryWeaponEquipped <= PlayerHandler.MACHINEGUN_4)
			buttonWpnSecondaryRenderer.material.mainTexture = weaponsTypeTexList[1];
		else if (secondaryWeaponEquipped >= PlayerHandler.SHOTGUN_1 && secondaryWeaponEquipped <= PlayerHandler.SHOTGUN_4)
			buttonWpnSecondaryRenderer.material.mainTexture = weaponsTypeTexList[2];
		// Unless returning from pause, the HUD is reset: the power flags are cleared, the active
		// weapon button is tinted cyan, the reload and shoot buttons are restored, the energy bar
		// is scaled to zero width, and the score is redrawn. When returning from pause with any
		// power flag set, the power-up button is shown again and re-initialised instead.
		if (loopPrevState != PAUSE_STATE)
		{
			needPow01 = false;
			needPow02 = false;
			needPow03 = false;
			needPow04 = false;
			if (PlayerHandler.primaryEnabled)
			{
				buttonWpnPrimaryRenderer.material.color = Color.cyan;
				buttonWpnSecondaryRenderer.material.color = Color.white;
			}
			else
			{
				buttonWpnPrimaryRenderer.material.color = Color.white;
				buttonWpnSecondaryRenderer.material.color = Color.cyan;
			}
			buttonActionReloadTransform.localEulerAngles = new Vector3(0f, 0f, 180f);
			buttonActionReloadRenderer.material.color = Color.white;
			buttonActionShootRenderer.material.color = Color.white;
			int emptyEnergy = 0;
			Vector3 localScale = energyBarForegroundTransform.localScale;
			localScale.x = emptyEnergy;
			energyBarForegroundTransform.localScale = localScale;
			textPlayScore.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, ScoreHandler.currentScore), " pts");
		}
		else if (needPow01 || needPow02 || needPow03 || needPow04)
		{
			buttonPowerUpRenderer.gameObject.SetActive(true);
			buttonPowerUpScript.Init();
		}
		// Sets the cached shot and life counts to -1, a value no real count of zero or more can
		// equal.
		lastShotCount = -1;
		lastLifeCount = -1;
	}

	private void SearchForMissions()
	{
	}

	private void UpdateCurrentMissionText()
	{
	}

	private bool CheckForCompletedMission()
	{
		return false;
	}

	/// <summary>
	/// Fades out the game-over text, clears the save-pause flag and pending action, and resumes the
	/// stage. It then hides the save-me UI and marks the current state as exiting, with play as the
	/// next state.
	/// </summary>
	private void SavePlayerAndGoOn()
	{
		textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
		safeSavePause = false;
		saveMeForAction = NONE;
		stageScript.ResumeStage();
		saveMeUITransform.gameObject.SetActive(false);
		loopSubState = EXIT_STATE;
		loopNewState = PLAY_STATE;
	}

	private void SyncCloudData()
	{
		if (devicePlatform == PLATFORM_ANDROID)
		{
			return;
		}
		else if (devicePlatform == PLATFORM_IOS)
		{
		}
	}
}
