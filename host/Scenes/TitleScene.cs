/*
 * Builds the title scene and the refresh scene. The title scene wires named buttons to
 * SceneManagement, SetupData, FBloginCheck and VersionFree. It sets up a camera rig with PinchZoom
 * and a vehicle with footstep sound, dust and feet. It also sets up the Android back button and
 * one English and one Korean title label for LocalizingKorean to switch between. The refresh scene
 * holds a single RefreshMem object.
 */
using UnityEngine;

/// <summary>1_title, the first scene, and refresh, the blank scene between two others.</summary>
public static class TitleScene
{
	[Scene("1_title")]
	static void BuildTitle()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		// All eight button names go to the same SceneManagement object.
		Build.Buttons(sceneManager, null, "goLobbyfromTitle", "goInformation", "goStaff", "goRanking", "quitApp",
			"goWebFacebook", "goWebYoutubeGuide", "gotoPaidVersion");

		var setup = Build.Script<SetupData>("SetupData");
		setup.introMessage = Build.Obj("introMessage");
		Build.Label("introText", setup.introMessage, "Welcome, mercenary");
		// This button is built under introMessage, so it shows and hides with that message.
		Build.Button("TimeScaleOne", setup, setup.introMessage);
		Build.Button("DeletePlayerPrefs", setup);

		var fb = Build.Script<FBloginCheck>("FBloginCheck");
		fb.UIFBIsLoggedIn = Build.Obj("UIFBIsLoggedIn");
		// Each sign-in button sits under the panel for its state, logged in or not, so only the
		// panel FBloginCheck shows offers its button.
		Build.Button("ShareWithFriends", fb, fb.UIFBIsLoggedIn);
		fb.UIFBNotLoggedIn = Build.Obj("UIFBNotLoggedIn");
		Build.Button("FBlogin", fb, fb.UIFBNotLoggedIn);
		fb.storeGoogle = "https://play.example/store/free-version";

		var free = Build.Script<VersionFree>("VersionFree");
		free.paidAndroid = "https://play.example/store/paid-version";
		free.versionFreePopup = Build.Obj("versionFreePopup");
		free.buttonIOS = Build.Obj("buttonIOS", free.versionFreePopup);
		// The object Build.Button returns is kept as buttonAndroid, and it sits inside the popup
		// beside buttonIOS.
		free.buttonAndroid = Build.Button("GotoStore", free, free.versionFreePopup);
		Build.Button("ClosePopup", free, free.versionFreePopup);
		Build.Button("OpenPopup", free);

		var rig = Build.Obj("rotateObject");
		var turntable = Build.Obj("rotateObject2");
		// The camera hangs under rotateObject and the vehicle under rotateObject2, so the two can
		// be turned apart. PinchZoom is given both.
		var cameraObject = Build.Obj("TitleCamera", rig);
		// The tag lets Camera.main find this camera, as long as its Camera component stays
		// enabled.
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 3, -12);
		cameraObject.AddComponent<Camera>().fieldOfView = 18f;
		var zoom = cameraObject.AddComponent<PinchZoom>();
		zoom.titleScene = true;
		zoom.rotateObject = rig;
		zoom.rotateObject2 = turntable;

		var vehicle = Build.Obj("TitleVehicle", turntable);
		var steps = vehicle.AddComponent<PlayerEventManagerTitle>();
		steps.playerFootstep = vehicle.AddComponent<AudioSource>();
		// effectDust goes through Build.Prefab before it is handed over, so the step script gets
		// it as a prefab rather than as an object left in the scene.
		steps.effectDust = Build.Prefab(Build.Obj("effectDust"));
		steps.footL = Build.Obj("footL", vehicle);
		steps.footR = Build.Obj("footR", vehicle);

		var back = Build.Script<AndroidBackButton>("AndroidBackButton");
		// The back button sends quitApp to the scene manager's object, the same name the quitApp
		// button uses.
		back.recieveObject = sceneManager.gameObject;
		back.sendMessage = "quitApp";

		var language = Build.Script<LocalizingKorean>("LocalizingKorean");
		language.englishContents = new[] { Build.Label("titleEnglish", null, "BATTLE").gameObject };
		language.koreaContents = new[] { Build.Label("titleKorean", null, "전투").gameObject };
	}

	[Scene("refresh")]
	static void BuildRefresh()
	{
		Build.Script<RefreshMem>("RefreshMem");
	}
}
