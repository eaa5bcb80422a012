using UnityEngine;

/// <summary>
/// 9_reinforce, the hangar: upgrade levels and special weapon stock, the two weapon mounts on the
/// vehicle, the help with its weapon demos on five dummies, and the start.
/// </summary>
public static class ReinforceScene
{
	// Values the scripts leave to the scene. The help's vehicle stands at the origin facing -x; the
	// dummies stand 11 to 18 ahead of it (HelpManager's positions) and walk toward it.
	const float DummySpeed = 3f;
	const float DummyRadius = 1f;
	const float MissileSpeed = 50f;    // under 60 a second a guided missile cannot step over its target
	const float MissileTime = 2f;
	const float MineRadius = 2f;
	const float LaserLength = 40f;     // the beam reaches 20 either side of its middle, 15 ahead
	const float LaserRadius = 5f;      // and 10 to 20 ahead
	const float TeslaMass = 0.1f;      // WeaponTeslaShock's force of 100 sends it at 20 a second
	const float TeslaRadius = 17f;     // the shock wave sweeps the dummies' whole line
	const float EffectTime = 1f;       // explosions and sparks clear themselves after this
	// The hangar camera's base view and its views of slot A and slot B.
	static readonly Vector3[] CameraViews = { new Vector3(0, 3, -10), new Vector3(-4, 2, -4), new Vector3(4, 1, -4) };

	[Scene("9_reinforce")]
	static void BuildReinforce()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Buttons(sceneManager, null, "goLobby", "goUpgradeBaseWeapon", "gameStart");

		// Made first so that its Start hides the help before the help's own scripts start.
		var reinforce = Build.Script<ReinforceManager>("ReinforceManager");
		reinforce.labelMissileB = Build.Label("labelMissileB");
		reinforce.labelLaser = Build.Label("labelLaser");
		reinforce.labelLandmine = Build.Label("labelLandmine");
		reinforce.labelElecShock = Build.Label("labelElecShock");
		reinforce.upgradeSuit = Build.Label("upgradeSuit");
		reinforce.upgradeGun = Build.Label("upgradeGun");
		reinforce.upgradeMissile = Build.Label("upgradeMissile");
		reinforce.guideMessage = Build.Label("guideMessage", null, "Mount your special weapons, then START").gameObject;
		reinforce.guideMessage2 = Build.Label("guideMessage2", null, "Upgrade your weapons in the shop").gameObject;
		reinforce.helpMain = Build.Obj("helpMain");
		reinforce.help3D = Build.Obj("help3D");
		Build.Buttons(reinforce, null, "SetWeaponType1", "SetWeaponType2", "SetWeaponType3", "SetWeaponType4", "OpenHelp");
		Build.Button("CloseHelp", reinforce, reinforce.helpMain);
		Build.Fill(reinforce);

		// The hangar: camera, vehicle and the weapons that mount on it.
		var cameraMain = Build.Obj("cameraMain");
		cameraMain.tag = "MainCamera";
		cameraMain.AddComponent<Camera>();
		var vehicle = Build.Animated("vehicle", null, "mountWeaponA", "mountWeaponB", "open");
		vehicle.AddComponent<AudioSource>();
		Build.Fill(vehicle.AddComponent<PlayerEventManagerSWeapon>()).sWeaponScene = true;
		foreach (var mark in new[] { "gunMark2", "gunMark3", "missileMark2", "missileMark3" })
			Build.Label(mark, vehicle, mark.EndsWith("2") ? "II" : "III").gameObject.SetActive(false);
		vehicle.AddComponent<WeaponsPowerLevel>();

		var mount = Build.Script<MountWeaponsControl>("MountWeaponsControl");
		mount.gameObject.AddComponent<AudioSource>();
		mount.cameraMain = cameraMain;
		var views = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			views[i] = Build.Obj("camPos" + (i + 1));
			views[i].transform.localPosition = CameraViews[i];
		}
		mount.camPos1 = views[0];
		mount.camPos2 = views[1];
		mount.camPos3 = views[2];
		mount.playerObject = vehicle;
		mount.weaponA1 = Weapon("weaponA1", "GUIDED MISSILE", "front", "back");
		mount.weaponA2 = Weapon("weaponA2", "LANDMINE", "front", "back");
		mount.weaponB1 = Weapon("weaponB1", "LASER", "bottom");
		mount.weaponB2 = Weapon("weaponB2", "ELECTRIC SHOCK", "bottom");
		mount.mountPosA1 = Build.Obj("mountPosA1", vehicle).transform;
		mount.mountPosA2 = Build.Obj("mountPosA2", vehicle).transform;
		mount.mountPosB = Build.Obj("mountPosB", vehicle).transform;
		mount.ledA = Build.Obj("ledA");
		mount.ledB = Build.Obj("ledB");
		Build.Buttons(mount, null, "MountA1", "MountA2", "MountB1", "MountB2", "BaseView");
		Build.Fill(mount);

		var startAni = Build.Script<GameStartAnimation>("GameStartAnimation");
		startAni.aniObject1 = Build.Obj("aniObject1");
		startAni.aniObject1.AddComponent<TweenRotation>();
		startAni.aniObject2 = Build.Obj("aniObject2");
		StandStill(startAni.aniObject2);
		startAni.aniObject2.AddComponent<TweenRotation>();
		startAni.aniObject3 = Build.Obj("aniObject3");
		StandStill(startAni.aniObject3);
		startAni.aniObjectUi1 = Build.Obj("aniObjectUi1");
		StandStill(startAni.aniObjectUi1);
		startAni.aniObjectUi2 = Build.Obj("aniObjectUi2");
		StandStill(startAni.aniObjectUi2);
		startAni.spriteUi = Build.Obj("spriteUi");
		startAni.spriteUi.AddComponent<TweenAlpha>();
		startAni.soundObject = Build.Obj("soundObject");
		startAni.soundObject.AddComponent<AudioSource>();
		startAni.playerObject = vehicle;

		var life = Build.Script<LifeTimeSystem>("LifeTimeSystem");
		life.countdownLife = Build.Label("countdownLife");
		life.lifeGage = Build.Script<UISlider>("lifeGage");
		life.checkAniPlaying = vehicle;
		life.mountWeaponManager = mount.gameObject;
		life.StartAniManager = startAni.gameObject;
		Build.Button("GameStart", life);
		Build.Fill(life);

		BuildHelp(reinforce.helpMain, reinforce.help3D);
	}

	/// <summary>A weapon model whose parts MountWeaponsControl moves onto the mount points; the first part carries its name.</summary>
	static GameObject Weapon(string name, string title, params string[] parts)
	{
		var weapon = Build.Obj(name);
		Build.Label(parts[0], weapon, title);
		for (int i = 1; i < parts.Length; i++) Build.Obj(parts[i], weapon);
		return weapon;
	}

	static GameObject Effect(string name) { return Build.Effect(name, EffectTime); }

	/// <summary>A start-animation TweenPosition from and to where its object stands: no art gives it a path.</summary>
	static void StandStill(GameObject go)
	{
		var tween = go.AddComponent<TweenPosition>();
		tween.from = tween.to = go.transform.localPosition;
	}

	static void BuildHelp(GameObject helpMain, GameObject help3D)
	{
		var help = Build.Script<HelpManager>("HelpManager", help3D);
		help.player = Build.Animated("player", help3D, "player_Laser");
		help.player.transform.rotation = Quaternion.Euler(0, -90, 0);

		help.enemyGroup = Build.Obj("enemyGroup", help3D);
		var explosion = Effect("explosion");
		for (int i = 1; i <= 5; i++)
		{
			var dummy = Build.Label("enemy_help" + i, help.enemyGroup, "DUMMY").gameObject;
			dummy.tag = "Enemy";
			dummy.transform.rotation = Quaternion.Euler(0, 90, 0);
			var body = dummy.AddComponent<SphereCollider>();
			body.isTrigger = true;
			body.radius = DummyRadius;
			var off = dummy.AddComponent<HelpActiveOff>();
			off.speed = DummySpeed;
			off.explosion = explosion;
		}

		var missile = Build.Obj("MissileB");
		missile.AddComponent<AudioSource>();
		Build.Obj("Effect_SmokeB", missile);
		var guided = missile.AddComponent<MissileB>();
		guided.speed = MissileSpeed;
		guided.destroyTime = MissileTime;
		help.weaponA1 = Build.Prefab(missile);

		var mine = Build.Obj("WeaponLandmine");
		Build.Obj("sWeaponA_landmine", mine);
		Build.Obj("shadow", mine).AddComponent<Renderer>();
		Build.Obj("pivot", mine);
		var mineBody = mine.AddComponent<SphereCollider>();
		mineBody.isTrigger = true;
		mineBody.radius = MineRadius;
		var landmine = mine.AddComponent<WeaponLandmine>();
		landmine.effectLanding = Effect("effectLanding");
		landmine.explosion = Effect("mineExplosion");
		help.weaponA2 = Build.Prefab(mine);

		// The laser is the help vehicle's own beam, a scene object that the demo switches on; its
		// capsule lies across the dummies' line.
		help.weaponB1 = Build.Obj("laser", help.player);
		help.weaponB1.transform.localPosition = new Vector3(0, 0, LaserLength / 2 - 5);
		var beam = help.weaponB1.AddComponent<CapsuleCollider>();
		beam.isTrigger = true;
		beam.direction = 2;
		beam.height = LaserLength;
		beam.radius = LaserRadius;
		help.weaponB1.AddComponent<WeaponLaser>();

		var tesla = Build.Obj("WeaponTeslaShock");
		var rb = tesla.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = TeslaMass;
		var wave = tesla.AddComponent<SphereCollider>();
		wave.isTrigger = true;
		wave.radius = TeslaRadius;
		tesla.AddComponent<WeaponTeslaShock>().electricShock = Effect("electricShock");
		help.weaponB2 = Build.Prefab(tesla);

		help.selectLed = Build.Obj("selectLed", helpMain);
		help.labelDiscription = Build.Label("labelDiscription", helpMain);
		string[] demos = { "DoWeaponA1", "DoWeaponA2", "DoWeaponB1", "DoWeaponB2", "ResetAll" };
		Build.Buttons(help, helpMain, demos);
		// NGUI's cover over the help's buttons: while it is up they take no touch.
		help.DisableButton = Build.Obj("DisableButton", helpMain);
		var cover = help.DisableButton.AddComponent<ButtonCover>();
		cover.buttons = new UIButton[demos.Length + 1];
		for (int i = 0; i < demos.Length; i++) cover.buttons[i] = helpMain.transform.FindChild(demos[i]).GetComponent<UIButton>();
		cover.buttons[demos.Length] = helpMain.transform.FindChild("CloseHelp").GetComponent<UIButton>();
	}
}

/// <summary>Stands in for an NGUI collider laid over buttons: while its object is up, they take no touch.</summary>
public class ButtonCover : MonoBehaviour
{
	public UIButton[] buttons;
	void OnEnable() { foreach (var b in buttons) b.isEnabled = false; }
	void OnDisable() { foreach (var b in buttons) b.isEnabled = true; }
}
