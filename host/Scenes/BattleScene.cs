/*
 * Lays out the battle scene: Host.Reset finds BuildBattle through its Scene attribute and
 * registers it with Engine under 5_inGame. BuildBattle creates the managers, the player with its
 * camera, guns and special weapons, the HUD's labels and buttons, and a prefab for most things the
 * battle spawns. It then hands the rest to BuildRadar, BuildWorld and BuildGuide. The helpers at
 * the bottom mostly build a detached object, set its script's fields from the constants and turn
 * it into an asset with Build.Prefab, so every copy the scripts instantiate carries those
 * settings. Build.Fill runs only after the explicit wiring, so it blanks just the public fields
 * still left empty.
 */
using UnityEngine;

/// <summary>
/// 5_inGame: the battle (and the practice battle when practiceMode is set). The player stands at
/// the origin facing +z; every prefab that the battle instantiates is laid out here.
/// </summary>
public static class BattleScene
{
	// Values that the scripts leave to the scene, all in one place.
	const float PlayerRadius = 2f;          // the player's trigger, 1.5 above its feet
	const float BulletSpeed = 250f;         // MoveBullet: with BulletTime the gun reaches 200
	const float BulletTime = 0.8f;
	const float BulletRadius = 1.5f;        // a bullet moves 4.2 a frame: through any enemy's sphere it overlaps for longer
	const float MissileForce = 5000f;       // MissileA is pushed once: 100 a second (mass 1)
	const float MissileTime = 2f;           // reaches 200, the boss at 180 included
	const float GuidedTime = 3f;            // MissileB: time to reach whatever the scan found
	const float LaserLength = 120f;         // the player's beam, a box ahead of it
	const float LaserWidth = 6f;
	const float MineRadius = 2f;
	const float ShockForce = 2000f;         // WeaponTeslaShock: 40 a second for its 4 s
	const float ShockRadius = 4f;
	const float BombRadius = 30f;           // the air strike's area, a sphere BombRadius ahead
	const float EnemyMissileForce = 2000f;  // EnemyAmissile: 40 a second
	const float EnemyBulletForce = 1500f;   // EnemyCbullet: 30 a second, falling from its height
	const int EnemyDMissileDamage = 2;      // six missiles a second while a D enemy is open
	/// <summary>
	/// The trigger sphere of each enemy prefab; the centers are given where the prefab is built, so
	/// EnemyA's radius 3 around a center 2.5 up spans heights -0.5 to 5.5.
	/// </summary>
	const float RadiusA = 3f, RadiusB = 1.5f, RadiusC = 2f, RadiusD = 2.5f, RadiusPractice = 1.5f;
	const float BossScale = 3f;             // its weak spot (radius 5, 7.5 below) reaches the ground
	const float BossLaserLength = 400f;     // the boss laser's beam, from the boss to past the ground
	const float BossLaserTime = 8f;         // a boss laser and its smoke clear after this
	const float FallSpeed = 5f;             // a parachute drops from 25 in about 5 s
	const float PickupRadius = 2f;
	const float EffectTime = 1f;            // explosions and sparks clear themselves after this
	const float FlashTime = 0.5f;           // hit, reload and score flashes hide after this
	const float TargetMarkTime = 1.5f;      // a guided missile's target mark stays this long
	// Where the parts sit on the player (right side; the left one mirrors x) and on the enemies.
	static readonly Vector3 EyePosition = new Vector3(0, 3, 0);
	/// <summary>
	/// Right-side positions; Left negates x, so GunMount (1.2, 2, 0.5) puts the left gun at (-1.2,
	/// 2, 0.5).
	/// </summary>
	static readonly Vector3 GunMount = new Vector3(1.2f, 2, 0.5f);
	static readonly Vector3 MissileStart = new Vector3(1.5f, 2.5f, 1);
	static readonly Vector3 GuidedStart = new Vector3(1, 3, 0);
	static readonly Vector3 MineStart = new Vector3(1, 2, 1);
	static readonly Vector3 ShockStart = new Vector3(0, 2, 2);
	/// <summary>
	/// Relative to the EnemyA root and mirrored the same way for its left launcher.
	/// </summary>
	static readonly Vector3 EnemyAMissileStart = new Vector3(1.5f, 3, 1);
	/// <summary>
	/// EnemyC's muzzle point, 1 below and 1 ahead of its center.
	/// </summary>
	static readonly Vector3 EnemyCGun = new Vector3(0, -1, 1);

	/// <summary>
	/// Host.Reset searches static methods including non-public ones, so this private method is
	/// still found and registered.
	/// </summary>
	[Scene("5_inGame")]
	static void BuildBattle()
	{
		// Built first so the pause popup's guide button and the back buttons further down can
		// target it.
		var sceneManager = Build.Script<SceneManagement>("SceneManager");

		var hud = Build.Obj("HUD");
		var gm = Build.Script<GameManager>("GameManager");
		gm.gameObject.tag = "GameController";
		// One HostButton per name, each calling the method of that name on the manager; the host
		// command click TempFullHp reaches it directly.
		Build.Buttons(gm, gm.gameObject, "TimeScaleUp", "TimeScaleDown", "TempFullHp");
		// This one label is handed to PlayerManager, GameManager, MissileBControl and
		// BomberControl, so all four write to the same message line.
		var message = Build.Label("labelMessage", hud);

		// The player, its camera, guns and weapons.
		var player = Build.Obj("Player");
		player.tag = "Player";
		// Radius 2 around a center 1.5 up, so the player's trigger spans heights -0.5 to 3.5 above
		// its feet.
		Trigger(player, PlayerRadius, new Vector3(0, 1.5f, 0));
		player.AddComponent<AudioSource>();
		var pm = player.AddComponent<PlayerManager>();
		pm.labelMessage = message;
		var eye = Build.Obj("Eye_Position", player);
		var cam = Build.Obj("PlayerCamera", eye);
		// The camera stays at the eye's origin, 3 above the player's feet; BuildRadar follows
		// cam.transform.parent, which is this eye object.
		eye.transform.localPosition = EyePosition;
		cam.tag = "MainCamera";
		var camera = cam.AddComponent<Camera>();
		// Added disabled, so the tween does nothing until a script switches it on.
		cam.AddComponent<TweenRotation>().enabled = false;
		pm.eyeObj = cam;
		// Only these placeholder clip names exist on the body's Animation.
		pm.player_ani = Build.Animated("playerBody", player, "player_idle", "player_forward", "player_avoidL", "player_avoidR", "player_trunback", "player_death");
		// The footstep script sits beside the body's Animation and gets its own AudioSource, apart
		// from the one on the player root.
		var steps = pm.player_ani.AddComponent<PlayerEventManager>();
		steps.playerFootstep = pm.player_ani.AddComponent<AudioSource>();
		steps.eyeObject = cam;

		// The gun and missile controls are used as PlayerManager already holds them; only their
		// fields are set here.
		var gun = pm.machineGun;
		gun.aBullet = Bullet();
		// Gun fills the three out fields in turn: the yaw part, the pitch part and the muzzle.
		Gun(player, "L", Left(GunMount), out gun.machinGunLy, out gun.machinGunLx, out gun.bulletStartPosL);
		// BuildRadar finds the aim point by the path
		// gunMountR/machinGunRy/machinGunRx/bulletStartPosR/aimPoint, so it depends on the names
		// Gun gives this right-hand gun.
		Gun(player, "R", GunMount, out gun.machinGunRy, out gun.machinGunRx, out gun.bulletStartPosR);
		var missiles = pm.missileAControl;
		missiles.missileA = MissileA();
		missiles.missileStartPosL = Point("missileStartPosL", player, Left(MissileStart));
		missiles.missileStartPosR = Point("missileStartPosR", player, MissileStart);

		// The HUD: stocks, gauges, lamps and the controls.
		gm.playerObject = player;
		gm.labelMessage = message;
		gm.userName = Build.Label("userName", hud);
		gm.labelHP = Build.Label("labelHP", hud);
		gm.gageHp = Build.Script<UISlider>("gageHp", hud);
		gm.dustObject = Build.Obj("dustObject", hud);
		gm.dustObject.AddComponent<Renderer>();
		// Flash makes the HIT label hide itself FlashTime (0.5 s) after it is shown.
		gm.effectHit = Flash(Build.Label("effectHit", hud, "HIT").gameObject);
		gm.alertScreen = Build.Label("alertScreen", hud, "DANGER").gameObject;
		gm.labelScore = Build.Label("labelScore", hud);
		gm.getPoint = Flash(Build.Obj("getPoint", hud));
		// A child of getPoint, so it hides whenever the flash parent does.
		gm.getPointScore = Build.Label("getPointScore", gm.getPoint);
		gm.labelPlayTime = Build.Label("labelPlayTime", hud);
		gm.labelKillA = Build.Label("labelKillA", hud);
		gm.labelKillB = Build.Label("labelKillB", hud);
		gm.labelKillC = Build.Label("labelKillC", hud);
		gm.labelKillD = Build.Label("labelKillD", hud);
		// The chained assignment gives GameManager and PlayerManager the same label object.
		gm.labelBulletQ = pm.labelBulletQ = Build.Label("labelBulletQ", hud);
		gm.labelMissileQ = Build.Label("labelMissileQ", hud);
		gm.labelSweaponAQ = Build.Label("labelSweaponAQ", hud);
		gm.labelSweaponBQ = Build.Label("labelSweaponBQ", hud);
		gm.reloadEffect = pm.reloadEffect = Flash(Build.Obj("reloadEffect", hud));
		gm.parentMark = Build.Obj("parentMark", hud).transform;
		// Built with no parent, so the prefab is not part of the HUD tree.
		var mark = Build.Label("DestoryMark", null, "DESTROYED").gameObject;
		mark.AddComponent<DestoryMark>();
		gm.destoryMarkUi = Build.Prefab(mark);

		pm.boosterLabel = Build.Label("boosterLabel", hud);
		pm.boosterGage = Build.Script<UISlider>("boosterGage", hud);
		pm.boosterOn = Build.Label("boosterOn", hud, "BOOST").gameObject;
		pm.boosterEffect = Build.Obj("boosterEffect", player);
		pm.boosterEffect.AddComponent<TransformNoiseScale>().scaleValocity = 1.2f;
		pm.PlayerSpeed = Build.Label("PlayerSpeed", hud);
		pm.speedGageNeedle = Build.Obj("speedGageNeedle", hud);
		pm.lampEmptyBooster = Build.Label("lampEmptyBooster", hud, "LOW FUEL").gameObject;
		pm.movementControl.lampL = Build.Label("lampL", hud, "BOOST L").gameObject;
		pm.movementControl.lampR = Build.Label("lampR", hud, "BOOST R").gameObject;
		pm.noiseUi = Build.Obj("noiseUi", hud);
		pm.noiseUi.AddComponent<TransformNoise>().noiseValue = 0.5f;
		pm.HudRuller = Build.Obj("HudRuller", hud);
		pm.HudSpeedL = Build.Obj("HudSpeedL", hud);
		pm.HudSpeedR = Build.Obj("HudSpeedR", hud);
		// The host's stick command matches "joystick" plus its upper-cased argument, so stick l 0
		// 1 moves this one and stick r moves the gun's joystickR.
		pm.movementControl.joystickL = Build.Script<UIJoystick>("joystickL", hud);
		gun.joystickR = Build.Script<UIJoystick>("joystickR", hud);

		var controls = Build.Obj("Controls", hud);
		// A hold button: press calls OpenFire, release looks the button up by the same name and
		// calls CloseFire, and click does both in one frame.
		var fire = Build.Button("OpenFire", pm, controls, "CloseFire");
		var booster = Build.Button("boosterUp", pm, controls, "boosterDown");
		// Stored on PlayerManager; BuildGuide reuses these same objects in the guide's list.
		pm.avoidButtonL = Build.Button("AvoidL", pm, controls);
		pm.avoidButtonR = Build.Button("AvoidR", pm, controls);
		pm.turnBackButton = Build.Button("TurnBack", pm, controls);

		// The special weapons on the player, and the air strike's area.
		var guided = Build.Obj("MissileBControl", player);
		var scan = Build.Obj("Scan", guided);
		Build.Animated("Laser_scan", scan, "scan_ani");
		var missileB = guided.AddComponent<MissileBControl>();
		missileB.labelMessage = message;
		// Left(GuidedStart) is (-1, 3, 0), the mirror of createPoint2.
		missileB.createPoint = Point("createPoint", guided, Left(GuidedStart));
		missileB.createPoint2 = Point("createPoint2", guided, GuidedStart);
		missileB.missilePrefab = MissileB();
		// One mark per slot of the array MissileBControl already holds; each is parented under
		// gm.parentMark and starts hidden.
		for (int i = 0; i < missileB._markArr.Length; i++)
		{
			var target = Build.Animated("TargetMark" + i, gm.parentMark.gameObject, "gMissile_targetMark");
			target.AddComponent<UILabel>().text = "LOCK";
			target.AddComponent<TargetMark>().offTime = TargetMarkTime;
			target.SetActive(false);
			missileB._markArr[i] = target;
		}

		var laserObject = Build.Obj("WeaponLaser", player);
		var beam = laserObject.AddComponent<BoxCollider>();
		beam.isTrigger = true;
		beam.size = new Vector3(LaserWidth, LaserWidth, LaserLength);
		// A 6 by 6 by 120 box centered at (0, 2, 60), so the beam spans z 0 to 120 ahead of the
		// player and heights -1 to 5.
		beam.center = new Vector3(0, 2, LaserLength / 2);
		var laser = laserObject.AddComponent<WeaponLaser>();

		var mines = Build.Script<WeaponLandmineMain>("WeaponLandmineMain", player);
		mines.createPoint = Point("createPoint", mines.gameObject, Left(MineStart));
		mines.createPoint2 = Point("createPoint2", mines.gameObject, MineStart);
		mines.landminePrefab = Landmine();

		var shock = Build.Script<WeaponTeslaShockMain>("WeaponTeslaShockMain", player);
		// The shock starts 2 up and 2 ahead of the player.
		shock.transform.localPosition = ShockStart;
		shock.weaponTeslaShock = TeslaShock();

		// Not parented to the player, so its area stays where the object itself is placed.
		var bomberObject = Build.Obj("BomberControl");
		var area = Trigger(bomberObject, BombRadius, new Vector3(0, 0, BombRadius));
		// The area sphere (radius 30, center 30 ahead, so z 0 to 60) is off until a script enables
		// it.
		area.enabled = false;
		var bomber = bomberObject.AddComponent<BomberControl>();
		bomber.targetMark = Build.Label("bombTargetMark", bomberObject, "TARGET").gameObject;
		bomber.aniGroup = Build.Obj("aniGroup", bomberObject);
		bomber.effectExp = Build.Obj("effectExp", bomberObject);
		bomber.playerObject = player;
		bomber.labelMessage = message;

		var weapons = Build.Obj("Weapons", controls);
		// The order matters: lampObject uses the same order, and BuildGuide picks entries 1
		// (FireMissileA) and 2 (BomberOn) by index.
		gm.buttonObject = new[] {
			fire,
			Build.Button("FireMissileA", pm, weapons),
			Build.Button("BomberOn", bomber, weapons),
			Build.Button("FireMissile", missileB, weapons),
			Build.Button("FireLaser", laser, weapons),
			Build.Button("SetLandmine", mines, weapons),
			Build.Button("FireWeapon", shock, weapons),
		};
		// Seven lamps, one per entry of buttonObject in the same order, each a label reading
		// EMPTY.
		string[] lamps = { "lampGun", "lampMissile", "lampBomber", "lampGuided", "lampLaser", "lampLandmine", "lampShock" };
		gm.lampObject = new GameObject[lamps.Length];
		for (int i = 0; i < lamps.Length; i++) gm.lampObject[i] = Build.Label(lamps[i], weapons, "EMPTY").gameObject;

		// Pause, quit, result and clear popups.
		gm.pauseButton = Build.Button("PauseToogle", gm, hud);
		gm.activePause = Build.Obj("activePause", hud);
		Build.Label("pauseTitle", gm.activePause, "PAUSE");
		// Both PauseToogle buttons call the same handler on gm, so whichever one Host.Click finds
		// first, the effect is the same; the ConfirmFail and QuitPopupToggle pairs below work the
		// same way.
		Build.Button("PauseToogle", gm, Build.Obj("Button_resume", gm.activePause));
		Build.Button("QuitPopupToggle", gm, Build.Obj("Button_quit", gm.activePause));
		// This handler is called on the SceneManagement object, not on gm.
		Build.Button("goWebYoutubeGuide", sceneManager, Build.Obj("Button_GotoYoutube", gm.activePause));
		gm.popupQuit = Build.Obj("popupQuit", hud);
		Build.Label("quitText", gm.popupQuit, "QUIT THIS BATTLE?");
		Build.Button("ConfirmFail", gm, gm.popupQuit);
		Build.Button("QuitPopupToggle", gm, gm.popupQuit);
		gm.popupResult = Build.Obj("popupResult", hud);
		Build.Label("resultText", gm.popupResult, "MISSION FAILED");
		gm.resultTime = Build.Label("resultTime", gm.popupResult);
		Build.Button("ConfirmFail", gm, gm.popupResult);
		gm.popupMain = Build.Obj("popupMain", hud);
		Build.Label("clearText", Build.Obj("Contents_Clear", gm.popupMain), "MISSION COMPLETE");
		gm.gotoInfo = Build.Obj("buttonBack", hud);
		// goInformation and goLobby go to the scene manager; the same gotoInfo parent becomes the
		// guide's back button.
		Build.Buttons(sceneManager, gm.gotoInfo, "goInformation", "goLobby");

		// What the waves and drops instantiate.
		gm.enemyA = EnemyA();
		gm.enemyB = EnemyB();
		gm.enemyC = EnemyC();
		gm.enemyD = EnemyD();
		gm.enemyBoss = EnemyBoss();
		gm.enemyPractice = EnemyPractice();
		// One ReloadMark prefab shared by both pickups and the booster recharge.
		var reloadMark = ReloadMark();
		gm.parachuteObject = Parachute();
		// weaponType 1 for ReloadBullet and 2 for ReloadMissile.
		gm.reloadBullet = Pickup("ReloadBullet", 1, reloadMark);
		gm.reloadMissile = Pickup("ReloadMissile", 2, reloadMark);
		// Built inline because it carries RechargeBooster instead of the ReloadWeapon that Pickup
		// adds.
		var recharge = Build.Obj("RechargeBooster");
		recharge.tag = "Reload";
		Trigger(recharge, PickupRadius, Vector3.zero);
		var rb = recharge.AddComponent<RechargeBooster>();
		rb.reloadEffect = Effect("reloadEffect");
		rb.destoryEffect = Effect("destoryEffect");
		rb.reloadHudMark = reloadMark;
		gm.rechargeBooster = Build.Prefab(recharge);
		// Any public field still empty gets a blank named after it; fields inside a nested
		// serializable object get the owner's name as a prefix, as in machineGun. followed by the
		// field.
		Build.Fill(pm);
		Build.Fill(gm);

		// The radar, world and guide builders come last since they read the player, camera and
		// buttons made above.
		BuildRadar(gm.gameObject, player, cam);
		BuildWorld(player, camera, eye);
		BuildGuide(hud, gm, pm, fire, booster, gm.gotoInfo);
	}

	static void BuildRadar(GameObject gm, GameObject player, GameObject cam)
	{
		var rig = Build.Obj("HUDRig");
		var follow = rig.AddComponent<FollowCamera>();
		// The eye object, the camera's parent, is what the rig follows.
		follow.target = cam.transform.parent;
		var radarObject = Build.Obj("Radar", rig);
		follow.radarRotateObject = radarObject.transform;
		var radar = Build.Obj("radarMarks", radarObject).AddComponent<RadarControl>();
		radar.gameManager = gm;
		radar.playerTransform = player.transform;
		radar.effectAffear = Build.Label("effectAffear", radarObject, "ENEMY").gameObject;
		radar.degreeCompass = Build.Label("degreeCompass", radarObject);
		// Created hidden, under the radar marks object.
		Build.Label("markBoss", radar.gameObject, "BOSS").gameObject.SetActive(false);
		radar.enemyAMark = Build.Prefab(Build.Label("radarMarkA", null, "A").gameObject);
		radar.enemyBMark = Build.Prefab(Build.Label("radarMarkB", null, "B").gameObject);
		var item = Build.Label("radarMarkItem", null, "ITEM").gameObject;
		// The item mark's tween starts disabled; its OutRange child is carried into every copy.
		item.AddComponent<TweenScale>().enabled = false;
		Build.Obj("OutRange", item);
		radar.reloadMark = Build.Prefab(item);

		// The aim and the HUD's moving parts.
		var aim = Build.Script<GunAimHUD>("GunAim", rig);
		// Transform.Find returns null if any name along this path differs from what Gun builds.
		aim.targetTransform = player.transform.Find("gunMountR/machinGunRy/machinGunRx/bulletStartPosR/aimPoint");
		aim.moveH = Build.Obj("aimMoveH", rig);
		aim.moveV = Build.Obj("aimMoveV", rig);
		// The scrolling frames stand still on the screen (in a fixed plane): the frame loop wraps world positions.
		var frames = Build.Script<HUDFrameLoop>("HUDFrameLoop");
		frames.frameA = Build.Obj("frameA", frames.gameObject);
		frames.frameB = Build.Obj("frameB", frames.gameObject);
		// frameA stays at the loop's origin while frameB starts 100 above it; LineLink and
		// LookAtObject below both aim at frameB.
		frames.frameB.transform.position = new Vector3(0, 100, 0);
		Build.Script<UiStretch>("UiStretch", rig);
		Build.Script<FpsCheck>("FpsCheck");
		var start = Build.Script<StartDisplay>("StartDisplay", rig);
		var rec = Build.Obj("startDisplayRec");
		// Each copy of the start record removes itself after EffectTime, 1 second.
		rec.AddComponent<SelfDestroy>().destoryTime = EffectTime;
		start.startDisplayRec = Build.Prefab(rec);
		var link = Build.Script<LineLink>("LineLink", rig);
		link.targetObject = frames.frameB;
		var look = Build.Script<LookAtObject>("LookAtObject", rig);
		look.targetObject = frames.frameB;
		// Both trackers read the player's transform, one for its position and one for its
		// rotation.
		var shadow = Build.Script<TrackingPosition>("playerShadow");
		shadow.refTransform = player.transform;
		var heading = Build.Script<TrackingRotation>("playerHeading");
		heading.refTransform = player.transform;
	}

	static void BuildWorld(GameObject player, Camera camera, GameObject eye)
	{
		var env = Build.Script<EnvManager>("EnvManager");
		env.playerCamera = camera;
		env.skyObject = Build.Obj("skyObject");
		env.skyObject.AddComponent<Renderer>();
		env.skyObject.AddComponent<UVflow>().flowU = 0.01f;
		env.flareSun = Build.Obj("flareSun");
		var sun = Build.Obj("sun");
		// A fixed sun far ahead and high up, (0, 300, 1000), for the flare to point at.
		sun.transform.position = new Vector3(0, 300, 1000);
		Build.Script<FlareSun>("flare", env.flareSun).sunObj = sun.transform;
		// Runs after the sky and flare are set, so only the remaining empty fields get blanks.
		Build.Fill(env);

		var ground = Build.Script<InfiniteTerrain>("ground");
		// The ground starts 75 back and 75 to the left of the player's origin.
		ground.transform.position = new Vector3(-75, 0, -75);
		ground.PlayerObject = player;
		// One unparented tile object for each slot of the grid array InfiniteTerrain already
		// holds.
		for (int i = 0; i < ground.groundGrid.Length; i++) ground.groundGrid[i] = Build.Obj("groundTile" + i);

		var glow = Build.Script<ArtEffectFakeGlow>("ArtEffectFakeGlow");
		var point = Build.Obj("glowPoint");
		point.transform.position = new Vector3(0, 20, 200);
		// The normal child sits one unit behind the glow point along its z axis.
		Build.Obj("normal", point).transform.localPosition = new Vector3(0, 0, -1);
		glow.PointType = new[] { new Point_Type { glowPoint = point } };
		var glowUi = Build.Obj("UIPointGlow");
		glowUi.AddComponent<UITexture>();
		glow.UIPointGlow = Build.Prefab(glowUi);

		var about = Build.Script<AboutControl>("AboutControl");
		about.advWeaponMsg = Build.Label("advWeaponMsg", null, "TRY THE SPECIAL WEAPONS").gameObject;
		about.advWeaponMsg.SetActive(false);

		var loader = Build.Script<ResourcesLoader>("ResourcesLoader");
		// Placed 3000 ahead, far from the battle area.
		loader.transform.position = new Vector3(0, 0, 3000);
		loader.inGamePrefabs = new[] { Effect("explosion"), Effect("explosionSmall"), Effect("explosionLarge") };

		var screen = Build.Script<WorldToScreen>("WorldToScreen");
		screen.targetTransform = Build.Obj("screenTarget").transform;
		screen.targetTransform.position = new Vector3(0, 0, 50);
		var view = Build.Obj("ViewportCamera");
		// The viewport's own camera stays off; it takes the player camera as its source, and Fill
		// supplies the rest.
		view.AddComponent<Camera>().enabled = false;
		view.AddComponent<UIViewport>().sourceCamera = camera;
		Build.Fill(view.GetComponent<UIViewport>());
		Build.Script<LinkParent>("linkedEffect").parentObject = eye.transform;
		// These parts on the player each wait 1 second before acting.
		Build.Script<BreakParentLink>("dropDust", player).delayTime = 1f;
		var engine = Build.Obj("engineSound", player);
		engine.AddComponent<AudioSource>();
		engine.AddComponent<SoundOnDelay>().delayTime = 1f;
		Build.Animated("hatch", player, "Take 001").AddComponent<AnimationDelay>().delayAniTime = 1f;
		Build.Script<TransformNoiseRotation>("antenna", player);
	}

	/// <summary>The practice battle's guide (GuideManager removes all of this outside practice).</summary>
	static void BuildGuide(GameObject hud, GameManager gm, PlayerManager pm, GameObject fire, GameObject booster, GameObject back)
	{
		var guide = Build.Script<GuideManager>("GuideManager", hud);
		// TimeOn is called on the guide; its button sits inside Sprite_Coll.
		Build.Button("TimeOn", guide, Build.Obj("Sprite_Coll", guide.gameObject));
		guide.buttonBack = back;
		guide.textTutorial = Build.Label("textTutorial", guide.gameObject, "PRACTICE BATTLE").gameObject;
		// The last two entries are FireMissileA and BomberOn, taken by index from gm.buttonObject.
		guide.buttonObj = new[] { pm.movementControl.joystickL.gameObject, booster, pm.avoidButtonL, pm.avoidButtonR,
			pm.turnBackButton, fire, gm.buttonObject[1], gm.buttonObject[2] };
		guide.joystick = pm.movementControl.joystickL;
		guide.booster = pm.boosterGage;
		guide.reloadParachute = gm.parachuteObject;
		// Each name must match a public instance field of GuideManager: GetField returns null for
		// an unknown name, and the SetValue call below then throws.
		string[] messages = { "joystickMsg", "boosterMsgL", "boosterMsgR", "boosterMsgU", "sideStep", "radarItem",
			"gunMsg", "gunMsg2", "gunMsg3", "gunMsg4", "radarEnemy", "missileMsg", "missileMsg2", "bombMsg" };
		foreach (var name in messages)
		{
			// Each message label shows its own field name and starts hidden.
			var msg = Build.Label(name, guide.gameObject, name).gameObject;
			msg.SetActive(false);
			typeof(GuideManager).GetField(name).SetValue(guide, msg);
		}
	}

	// ---- prefabs ----

	static SphereCollider Trigger(GameObject go, float radius, Vector3 center)
	{
		// Returned so a caller can adjust it, as BuildBattle does when it disables the bomber's
		// area.
		var c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = radius;
		c.center = center;
		return c;
	}

	static Vector3 Left(Vector3 right) { return new Vector3(-right.x, right.y, right.z); }

	static Transform Point(string name, GameObject parent, Vector3 at)
	{
		var t = Build.Obj(name, parent).transform;
		t.localPosition = at;
		return t;
	}

	static GameObject Flash(GameObject go)
	{
		// SelfSetActiveOff hides the object FlashTime seconds after it shows.
		go.AddComponent<SelfSetActiveOff>().offTime = FlashTime;
		return go;
	}

	/// <summary>
	/// Every battle effect removes its copies after EffectTime, 1 second.
	/// </summary>
	static GameObject Effect(string name) { return Build.Effect(name, EffectTime); }

	static GameObject Renderer(string name, GameObject parent)
	{
		var go = Build.Obj(name, parent);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>A gun: its mount turns the model's axes (z up), y yaws and x pitches; the muzzle faces ahead.</summary>
	static void Gun(GameObject player, string side, Vector3 at, out GameObject gunY, out GameObject gunX, out GameObject muzzle)
	{
		var mount = Build.Obj("gunMount" + side, player);
		gunY = Build.Animated("machinGun" + side + "y", mount, "gun_stop", "gun_shot");
		gunX = Build.Obj("machinGun" + side + "x", gunY);
		muzzle = Build.Obj("bulletStartPos" + side, gunX);
		// The muzzle sits 1 down on gunX's y axis and is turned +90 about x, cancelling the
		// mount's -90; so with the inner parts unturned, the muzzle faces +z and sits 1 ahead of
		// the mount: (1.2, 2, 1.5) for the right gun.
		muzzle.transform.localPosition = new Vector3(0, -1, 0);
		muzzle.transform.localRotation = Quaternion.Euler(90, 0, 0);
		// The aim point is 60 along the muzzle's z, so with the guns unturned the right one's is
		// at (1.2, 2, 61.5).
		Build.Obj("aimPoint", muzzle).transform.localPosition = new Vector3(0, 0, 60);
		mount.transform.localPosition = at;
		mount.transform.localRotation = Quaternion.Euler(-90, 0, 0);
	}

	static GameObject Bullet()
	{
		var go = Build.Obj("Bullet");
		go.tag = "Bullet";
		Trigger(go, BulletRadius, Vector3.zero);
		var move = go.AddComponent<MoveBullet>();
		move.speed = BulletSpeed;
		move.destroyTime = BulletTime;
		move.meshObj = Renderer("mesh", go);
		var hit = Effect("bulletHit");
		// The hit effect carries three sound objects that start inactive.
		var sound = hit.AddComponent<BulletSound>();
		sound.soundHit1 = Build.Obj("soundHit1", hit, false);
		sound.soundHit2 = Build.Obj("soundHit2", hit, false);
		sound.soundHit3 = Build.Obj("soundHit3", hit, false);
		move.explosion1 = hit;
		move.explosion2 = Effect("bulletDust");
		move.explosion3 = Effect("bulletDustNight");
		return Build.Prefab(go);
	}

	static GameObject MissileA()
	{
		var go = Build.Obj("MissileA");
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// No gravity on the missile body; its trigger has radius 1 and both smoke objects start
		// hidden.
		Trigger(go, 1f, Vector3.zero);
		Build.Obj("Effect_smoke", go, false);
		Build.Obj("Effect_smoke_night", go, false);
		var missile = go.AddComponent<MissileA>();
		missile.speed = MissileForce;
		missile.destroyTime = MissileTime;
		missile.effectExplosion = Effect("missileExplosion");
		return Build.Prefab(go);
	}

	static GameObject MissileB()
	{
		var go = Build.Obj("MissileB");
		go.AddComponent<AudioSource>();
		Build.Obj("Effect_SmokeB", go);
		// No collider on the guided missile; GuidedTime is its lifetime.
		go.AddComponent<MissileB>().destroyTime = GuidedTime;
		return Build.Prefab(go);
	}

	static GameObject Landmine()
	{
		var go = Build.Obj("WeaponLandmine");
		Build.Obj("sWeaponA_landmine", go);
		Renderer("shadow", go);
		Build.Obj("pivot", go);
		Trigger(go, MineRadius, Vector3.zero);
		var mine = go.AddComponent<WeaponLandmine>();
		mine.effectLanding = Effect("mineLanding");
		mine.explosion = Effect("mineExplosion");
		return Build.Prefab(go);
	}

	static GameObject TeslaShock()
	{
		var go = Build.Obj("WeaponTeslaShock");
		go.AddComponent<Rigidbody>().useGravity = false;
		Trigger(go, ShockRadius, Vector3.zero);
		var shock = go.AddComponent<WeaponTeslaShock>();
		// Pushed with force 2000 and no gravity; its trigger radius is 4.
		shock.speed = ShockForce;
		shock.electricShock = Effect("electricShock");
		return Build.Prefab(go);
	}

	static GameObject Enemy(string name, float radius, Vector3 center)
	{
		var go = Build.Obj(name);
		go.tag = "Enemy";
		// Every regular enemy is tagged Enemy with a trigger of the given size.
		Trigger(go, radius, center);
		return go;
	}

	static GameObject Shot(string name)
	{
		var go = Build.Obj(name);
		go.tag = "EnemyWeapon";
		// Every enemy shot is tagged EnemyWeapon with a trigger of radius 0.5.
		Trigger(go, 0.5f, Vector3.zero);
		return go;
	}

	static GameObject EnemyA()
	{
		var go = Enemy("EnemyA", RadiusA, new Vector3(0, 2.5f, 0));
		var model = Build.Animated("enemyA", go, "forward", "stand");
		Renderer("body", model);
		model.AddComponent<EnemyAEventManager>().footstep = model.AddComponent<AudioSource>();
		var shadows = go.AddComponent<ShadowEnemyA>();
		shadows.shadowL = Renderer("shadowL", go);
		shadows.shadowR = Renderer("shadowR", go);
		shadows.transformFootL = Point("footL", model, Vector3.left);
		// The feet sit one unit to each side of the model's origin.
		shadows.transformFootR = Point("footR", model, Vector3.right);
		var a = go.AddComponent<EnemyA>();
		a.missilePosL = Point("missilePosL", go, Left(EnemyAMissileStart));
		a.missilePosR = Point("missilePosR", go, EnemyAMissileStart);
		var missile = Shot("EnemyAmissile");
		missile.AddComponent<Rigidbody>().useGravity = false;
		var m = missile.AddComponent<EnemyAmissile>();
		m.speed = EnemyMissileForce;
		m.explosion = Effect("enemyMissileExplosion");
		a.missileObj = Build.Prefab(missile);
		a.fireObj = Effect("enemyAfire");
		a.explosion = Effect("enemyAexplosionEffect");
		a.effNight = Effect("enemyAnightGlow");

		// The wreck is a separate prefab that the enemy's script gets as destoryObject; it reuses
		// the enemy's night glow prefab.
		var wreck = Build.Obj("EnemyAwreck");
		Trigger(wreck, 2f, new Vector3(0, 1, 0));
		Build.Animated("enemyA_explosion", wreck, "Take 001");
		var parts = wreck.AddComponent<EnemyAexplosion>();
		parts.gunL = Build.Obj("gunL", wreck);
		parts.gunR = Build.Obj("gunR", wreck);
		parts.upperObject = Build.Obj("upper", wreck);
		// The upper part starts 2 above the wreck's origin.
		parts.upperObject.transform.localPosition = new Vector3(0, 2, 0);
		parts.pointExp2 = Build.Obj("pointExp2", wreck).transform;
		parts.pointExp3 = Build.Obj("pointExp3", wreck).transform;
		parts.posShadow2 = Build.Obj("posShadow2", wreck).transform;
		parts.shadow1 = Renderer("shadow1", wreck);
		parts.shadow2 = Renderer("shadow2", wreck);
		parts.explosionSmall = Effect("explosionSmall");
		parts.explosionLarge = Effect("explosionLarge");
		parts.effNight = a.effNight;
		a.destoryObject = Build.Prefab(wreck);
		return Build.Prefab(go);
	}

	static GameObject EnemyB()
	{
		var go = Enemy("EnemyB", RadiusB, new Vector3(0, 0.5f, 0));
		go.AddComponent<Animator>();
		var b = go.AddComponent<EnemyB>();
		b.explosion = Effect("enemyBexplosion");
		b.explosionSilence = Effect("enemyBexplosionSilence");
		b.explosion2 = Effect("enemyBburst");
		b.effNight = Effect("enemyBnightGlow");
		return Build.Prefab(go);
	}

	static GameObject EnemyC()
	{
		var go = Enemy("EnemyC", RadiusC, Vector3.zero);
		// Starts from zero scale and disabled, so nothing grows until the tween is enabled.
		var grow = go.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.enabled = false;
		Renderer("enemyC_head", go);
		var c = go.AddComponent<EnemyC>();
		c.bulletPos = Point("bulletPos", go, EnemyCGun);
		var bullet = Shot("EnemyCbullet");
		// Unlike the other enemy shots, gravity is left as the Rigidbody sets it.
		bullet.AddComponent<Rigidbody>();
		var cb = bullet.AddComponent<EnemyCbullet>();
		cb.speed = EnemyBulletForce;
		cb.explosion = Effect("enemyBulletHit");
		cb.explosion2 = Effect("enemyBulletDust");
		cb.explosion3 = Effect("enemyBulletDustNight");
		c.bulletObj = Build.Prefab(bullet);
		c.explosion = Effect("enemyCexplosion");
		var fall = Build.Obj("EnemyCfall");
		Build.Obj("Effect_Explosion", fall);
		fall.AddComponent<EnemyCfallNight>().effNight = Effect("enemyCnightGlow");
		c.fallObject = Build.Prefab(fall);
		return Build.Prefab(go);
	}

	static GameObject EnemyD()
	{
		var go = Enemy("EnemyD", RadiusD, new Vector3(0, 1, 0));
		go.AddComponent<AudioSource>();
		Build.Animated("enemyD_outer", go, "Take 001");
		var inner = Build.Animated("enemyD_inner", go, "Take 001");
		// The body renderer sits 1.5 up inside the inner animated part.
		Renderer("body", Build.Obj("body_base", inner)).transform.localPosition = new Vector3(0, 1.5f, 0);
		var hole = Renderer("Plane_hole", go);
		var fade = hole.AddComponent<AlphaChange>();
		// A negative speed with the script disabled, left for the enemy's script to switch on.
		fade.speed = -0.5f;
		fade.enabled = false;
		var d = go.AddComponent<EnemyD>();
		var missile = Shot("EnemyDMissile");
		var dm = missile.AddComponent<EnemyDMissile>();
		dm.damagePower = EnemyDMissileDamage;
		dm.explosion = Effect("enemyDMissileShotDown");
		dm.explosion2 = Effect("enemyDMissileHit");
		d.missileD = Build.Prefab(missile);
		d.explosionSmall = Effect("enemyDhit");
		d.explosion = Effect("enemyDexplosion");
		d.effNight = Effect("enemyDnightGlow");
		// Runs after the missile and effects are set, so only the rest get blanks.
		Build.Fill(d);
		return Build.Prefab(go);
	}

	static GameObject EnemyBoss()
	{
		// Tagged directly instead of through Enemy, so the boss root gets no trigger sphere.
		var go = Build.Obj("EnemyBoss");
		go.tag = "Enemy";
		go.AddComponent<AudioSource>();
		// The weak-spot renderer hangs under pivot and enemyBoss.
		Renderer("bossWeak", Build.Obj("enemyBoss", Build.Obj("pivot", go)));
		Renderer("shadow", go);
		var boss = go.AddComponent<EnemyBoss>();
		boss.effectExplosion = Build.Obj("effectExplosion", go);

		var laserRoot = Build.Obj("enemyBossLaser");
		// The laser root and its smoke both remove themselves after BossLaserTime, 8 seconds.
		laserRoot.AddComponent<SelfDestroy>().destoryTime = BossLaserTime;
		var laser = Build.Obj("laser", laserRoot);
		var beam = laser.AddComponent<BoxCollider>();
		beam.isTrigger = true;
		beam.size = new Vector3(2, 2, BossLaserLength);
		// A 2 by 2 by 400 box centered 200 along z, so the beam spans 0 to 400 ahead of the
		// laser's origin.
		beam.center = new Vector3(0, 0, BossLaserLength / 2);
		Build.Obj("Laser", laser);
		var shot = laser.AddComponent<enemyBossLaser>();
		var smoke = Build.Obj("laserSmoke");
		smoke.AddComponent<AudioSource>();
		smoke.AddComponent<SelfDestroy>().destoryTime = BossLaserTime;
		shot.effectSmoke = Build.Prefab(smoke);
		shot.explosion = Effect("bossLaserHit");
		boss.bossLaser = Build.Prefab(laserRoot);
		Build.Fill(boss);
		// Scaled after Fill, so the blanks Fill adds under the root scale with it; every child of
		// the boss grows by 3.
		go.transform.localScale = Vector3.one * BossScale;
		return Build.Prefab(go);
	}

	static GameObject EnemyPractice()
	{
		var root = Build.Obj("EnemyPractice");
		var target = Enemy("target", RadiusPractice, Vector3.zero);
		target.transform.parent = root.transform;
		// The target sits 1 above the prefab's root, so a copy placed on the ground puts its
		// sphere 1 up.
		target.transform.localPosition = new Vector3(0, 1, 0);
		target.AddComponent<EnemyPractice>().explosion = Effect("practiceExplosion");
		return Build.Prefab(root);
	}

	static GameObject ReloadMark()
	{
		var go = Build.Obj("ReloadMark");
		// The back arrow starts visible while all three item icons start hidden.
		Build.Label("ArrowBack", go, "BEHIND");
		Build.Label("IconBullet", go, "BULLET").gameObject.SetActive(false);
		Build.Label("IconMissile", go, "MISSILE").gameObject.SetActive(false);
		Build.Label("IconBooster", go, "BOOSTER").gameObject.SetActive(false);
		go.AddComponent<ReloadMark>();
		return Build.Prefab(go);
	}

	static GameObject Parachute()
	{
		// The parachute's clips are Fall and Landing; it uses the same Reload tag and pickup
		// radius as the other pickups.
		var go = Build.Animated("ReloadParachute", null, "Fall", "Landing");
		go.tag = "Reload";
		Trigger(go, PickupRadius, Vector3.zero);
		var chute = go.AddComponent<ReloadParachute>();
		chute.fallSpeed = FallSpeed;
		chute.reloadEffect = Effect("reloadEffect");
		chute.destoryEffect = Effect("destoryEffect");
		chute.landingEffect = Effect("landingEffect");
		return Build.Prefab(go);
	}

	static GameObject Pickup(string name, int type, GameObject mark)
	{
		var go = Build.Obj(name);
		go.tag = "Reload";
		Trigger(go, PickupRadius, Vector3.zero);
		// Each call builds its own reload and destroy effects but shares the mark prefab passed
		// in.
		var reload = go.AddComponent<ReloadWeapon>();
		reload.weaponType = type;
		reload.reloadEffect = Effect("reloadEffect");
		reload.destoryEffect = Effect("destoryEffect");
		reload.reloadHudMark = mark;
		return Build.Prefab(go);
	}
}
