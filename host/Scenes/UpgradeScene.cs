/*
 * Builds the upgrade shop for UgradeManager. It sets the armor cap and the score and cost labels.
 * It adds three gauges with marker points for armor, speed and booster, and gun and missile
 * sliders with capacity labels. It adds a button for each step and a confirm popup with yes and no
 * buttons and open and close animations.
 */
using UnityEngine;

/// <summary>10_upgradeBaseWeapon, the upgrade shop: suit steps paid at once, weapon upgrades through the popup.</summary>
public static class UpgradeScene
{
	// Scene value: armor runs from 0 to 400, the scale the hangar shows as percent (a quarter) and
	// MAX at 400, and to which the lobby doubles old saves below 200.
	const int armorMax = 400;

	[Scene("10_upgradeBaseWeapon")]
	static void BuildUpgrade()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Button("goReinforce", sceneManager);

		var shop = Build.Script<UgradeManager>("UgradeManager");
		var screen = shop.gameObject;
		shop.armorMax = armorMax;
		shop.scoreTotal = Build.Label("scoreTotal", screen);
		shop.labelCost = Build.Label("labelCost", screen);
		// Gauge hands the marker back through out, so each gage field and its gagePoint field are
		// set in one call.
		shop.gageArmor = Gauge("gageArmor", screen, out shop.gagePointArmor);
		shop.valueArmor = Build.Label("valueArmor", screen);
		shop.gageSpeed = Gauge("gageSpeed", screen, out shop.gagePointSpeed);
		shop.valueSpeed = Build.Label("valueSpeed", screen);
		shop.gageBooster = Gauge("gageBooster", screen, out shop.gagePointBooster);
		shop.valueBooster = Build.Label("valueBooster", screen);
		shop.gageGunPower = Build.Script<UISlider>("gageGunPower", screen);
		shop.labelGunCapacity = Build.Label("labelGunCapacity", screen);
		shop.gageMissilePower = Build.Script<UISlider>("gageMissilePower", screen);
		shop.labelMissileCapacity = Build.Label("labelMissileCapacity", screen);
		Build.Buttons(shop, screen, "AddArmor", "SubArmor", "AddSpeed", "SubSpeed", "AddBooster", "SubBooster",
			"PlayerPopup", "ResetData", "upgradeGunPower", "upgradeGunCapa", "upgradeMissPower", "upgradeMissCapa");

		shop.popupConfirm = Build.Obj("popupConfirm");
		var contents = Build.Obj("Contents_Weapons", shop.popupConfirm);
		shop.popupMessage = Build.Label("popupMessage", contents);
		// The yes and no buttons sit under Contents_Weapons inside popupConfirm, so they show and
		// hide with the popup.
		Build.Button("Confirmupgrade", shop, Build.Obj("Button_Yes", contents));
		Build.Button("PopupAniClose", shop, Build.Obj("Button_No", contents));
		Build.Animated("Popup_Animation", shop.popupConfirm, "Popup_open", "Popup_close");
		Build.Fill(shop);
	}

	static UISlider Gauge(string name, GameObject parent, out GameObject point)
	{
		var gauge = Build.Script<UISlider>(name, parent);
		// For example gageArmor gives gagePointArmor, made as a child of the slider's own object;
		// a name without gage keeps its name unchanged.
		point = Build.Obj(name.Replace("gage", "gagePoint"), gauge.gameObject);
		return gauge;
	}
}
