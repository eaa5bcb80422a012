/*
 * Builds the information scene and wires its objects into the scene's scripts. PinchZoom gets a
 * camera rig to pitch and a turntable to yaw, and the vehicle model under the turntable gets gun
 * parts and mirrored missile pivots for PlayerUiAniManager. TutorialManager gets its page buttons
 * and windows, and the enemy page gets a 2D demo for EnemySimpleAni and five enemy models in a
 * row. LocalizingKorean gets one English and one Korean title. All fields are assigned before the
 * closing Build.Fill calls, and the UIRoot scale is set only after every UI child is parented.
 */
using UnityEngine;

/// <summary>3_information: the tutorial pages, the enemy demos and the vehicle view.</summary>
public static class InformationScene
{
	// The values that the scripts leave to the scene.
	const float UiScale = 2f / 720f;                                   // NGUI's root scale for a 720-high screen
	const float CameraFov = 18f;                                       // PinchZoom keeps the zoom within 9 to 18
	static readonly Vector3 CameraPosition = new Vector3(0, 1.5f, -10f); // the camera behind the vehicle
	const float EnemySpacing = 40f;                                    // TutorialManager slides the row 40 a step
	static readonly Vector3 PlayerIconPosition = new Vector3(-150, 0, 0); // the demo's player, left of the enemy
	/// <summary>
	/// Only x is mirrored, so the left pivot sits at (-0.6, 1.6, 0) and the right at (0.6, 1.6, 0).
	/// </summary>
	static readonly Vector3 MissilePivot = new Vector3(0.6f, 1.6f, 0);     // the right launcher; the left one mirrors it

	[Scene("3_information")]
	static void BuildInformation()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Button("goTitle", sceneManager);

		var ui = Build.Obj("UIRoot");

		// The camera rig (pitch, PinchZoom's rotateObject) and the vehicle on its turntable (yaw).
		var rig = Build.Obj("cameraRig");
		var cameraObject = Build.Obj("InfoCamera", rig);
		// The tag is what makes Unity's Camera.main return this camera.
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = CameraPosition;
		cameraObject.AddComponent<Camera>().fieldOfView = CameraFov;
		var zoom = cameraObject.AddComponent<PinchZoom>();
		var vehicleGroup = Build.Obj("vehicleGroup");
		var turntable = Build.Obj("turntable", vehicleGroup);
		zoom.rotateObject = rig;
		zoom.rotateObject2 = turntable;

		var player = Build.Animated("playerObject", turntable, "stand", "walk", "open", "machineGun");
		// "open" is left out of the list, so it keeps its default wrap mode.
		foreach (var loop in new[] { "stand", "walk", "machineGun" }) player.animation[loop].wrapMode = WrapMode.Loop;
		// Each path is walked one segment at a time: a child found by FindChild is reused and a
		// missing one is created. The first path creates Body, Weapon_Gun, gun_bodyL and
		// Cylinder514; the second finds the first three and adds only gunL.
		foreach (var path in new[] { "Body/Weapon_Gun/gun_bodyL/Cylinder514", "Body/Weapon_Gun/gun_bodyL/gunL", "Body/Weapon_Gun/Cylinder515",
			"Body/Object001/gun_bodyR/Cylinder517", "Body/Object001/gun_bodyR/gunR", "Body/Object001/Cylinder516" })
		{
			var parent = player.transform;
			foreach (var part in path.Split('/'))
				parent = parent.FindChild(part) ?? Build.Obj(part, parent.gameObject).transform;
		}
		var vehicle = Build.Script<PlayerUiAniManager>("PlayerUiAniManager");
		vehicle.playerObject = player;
		vehicle.missilePivotL = Build.Obj("missilePivotL", player);
		vehicle.missilePivotL.transform.localPosition = new Vector3(-MissilePivot.x, MissilePivot.y, 0);
		vehicle.missilePivotR = Build.Obj("missilePivotR", player);
		vehicle.missilePivotR.transform.localPosition = MissilePivot;
		// The missile is a fresh object turned into a prefab, not a child of the player.
		vehicle.missile = Build.Prefab(Build.Obj("missile"));

		var tutorial = Build.Script<TutorialManager>("TutorialManager");
		tutorial.cameraObject = cameraObject;
		tutorial.vehicleGroup = vehicleGroup;
		Build.Buttons(tutorial, ui, "ClickVehicle", "ClickEnemy", "ClickItem", "ClickGameview", "ClickControl");
		tutorial.selectionBar = Build.Obj("selectionBar", ui);

		tutorial.windowVehicle = Build.Obj("windowVehicle", ui);
		Build.Label("vehicleGuide", tutorial.windowVehicle, "Drag to turn the vehicle, pinch to zoom");
		Build.Buttons(vehicle, tutorial.windowVehicle, "PlayWalkStand", "PlayGun", "PlayMissile");
		// The open/close button's UIButton is kept in addition to the button itself, so
		// PlayerUiAniManager holds a UIButton reference.
		vehicle.buttonOpenClose = Build.Button("PlayDoorOpenClose", vehicle, tutorial.windowVehicle).GetComponent<UIButton>();

		tutorial.subMenuScreen = Build.Obj("subMenuScreen", ui);
		Build.Buttons(tutorial, tutorial.subMenuScreen, "ClickDrive", "ClickWeapon", "GotoPractice");
		tutorial.selectionBar2 = Build.Obj("selectionBar2", tutorial.subMenuScreen);
		tutorial.windowDrive = Build.Obj("windowDrive", ui);
		Build.Label("driveGuide", tutorial.windowDrive, "Move with the left stick, boost to jump");
		tutorial.windowWeapon = Build.Obj("windowWeapon", ui);
		Build.Label("weaponGuide", tutorial.windowWeapon, "Fire the machine gun and missiles");
		tutorial.screenShot = Build.Obj("screenShot", ui);
		tutorial.windowControl = Build.Obj("windowControl", ui);
		Build.Label("controlGuide", tutorial.windowControl, "The battle screen");
		tutorial.windowScreen = Build.Obj("windowScreen", ui);
		Build.Label("screenGuide", tutorial.windowScreen, "Radar, gauges and weapon buttons");
		tutorial.windowItem = Build.Obj("windowItem", ui);
		Build.Label("itemGuide", tutorial.windowItem, "Pick up dropped supplies");
		// It has no parent, so it stays outside UIRoot and its 2/720 scale, as does windowEnemy3D.
		tutorial.windowItem3D = Build.Obj("windowItem3D");

		// The enemy page: name, description, arrows and the 2D demo (EnemySimpleAni).
		tutorial.windowEnemy = Build.Obj("windowEnemy", ui);
		tutorial.UIenemyName = Build.Label("UIenemyName", tutorial.windowEnemy);
		tutorial.UIenemyDescription = Build.Label("UIenemyDescription", tutorial.windowEnemy);
		tutorial.enemyButtonL = Build.Button("EnemyLeft", tutorial, tutorial.windowEnemy);
		tutorial.enemyButtonR = Build.Button("EnemyRight", tutorial, tutorial.windowEnemy);
		var demo = Build.Script<EnemySimpleAni>("EnemySimpleAni", tutorial.windowEnemy);
		tutorial.enemySimpleAni = demo.gameObject;
		demo.playerIcon = Build.Obj("playerIcon", demo.gameObject);
		demo.playerSadIcon = Build.Obj("playerSadIcon", demo.gameObject);
		// Both icons sit at (-150, 0, 0), so whichever one is shown appears at the same spot.
		demo.playerIcon.transform.localPosition = demo.playerSadIcon.transform.localPosition = PlayerIconPosition;
		foreach (var icon in new[] { "enemyIcon", "bulletIcon", "explosionIcon", "questionMark" })
			typeof(EnemySimpleAni).GetField(icon).SetValue(demo, Build.Obj(icon, demo.gameObject));
		demo.bulletEnemyD = Build.Obj("enemyDBullet", demo.gameObject, false);
		var shot = demo.bulletEnemyD.AddComponent<TrackingOject>();
		shot.explosion = Build.Obj("Explosion", demo.bulletEnemyD);
		// The bullet shares the demo's own sad icon rather than getting a copy.
		shot.playerSadIcon = demo.playerSadIcon;

		// The enemy models in a row, EnemySpacing apart, that the arrows slide through.
		tutorial.windowEnemy3D = Build.Obj("windowEnemy3D");
		var models = new GameObject[5];
		string[] names = { "enemySpider", "enemyCannon", "enemyDrone", "enemyTurret", "enemyBoss" };
		for (int i = 0; i < 5; i++)
		{
			models[i] = Build.Obj(names[i], tutorial.windowEnemy3D);
			// The models land at x = 0, 40, 80, 120 and 160.
			models[i].transform.localPosition = new Vector3(EnemySpacing * i, 0, 0);
		}
		// enemyAupper is animated inside enemyCannon (index 1), and enemyD with its inner and
		// outer parts inside enemyTurret (index 3).
		tutorial.enemyAupper = Build.Animated("enemyAupper", models[1], "Take 001");
		tutorial.enemyD = Build.Obj("enemyD", models[3]);
		Build.Animated("enemyD_inner", tutorial.enemyD, "Take 001");
		Build.Animated("enemyD_outer", tutorial.enemyD, "Take 001");
		tutorial.effectEnemyD = Build.Obj("effectEnemyD", models[3]);

		var language = Build.Script<LocalizingKorean>("LocalizingKorean");
		language.englishContents = new[] { Build.Label("titleEnglish", ui, "INFORMATION").gameObject };
		language.koreaContents = new[] { Build.Label("titleKorean", ui, "정보").gameObject };

		ui.transform.localScale = Vector3.one * UiScale; // last: parenting keeps the world scale
		// The Fill calls come after every field above is set.
		Build.Fill(vehicle);
		Build.Fill(demo);
		Build.Fill(tutorial);
	}
}
