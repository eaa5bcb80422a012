/*
 * Builds the staff roll scene: a scene manager behind the back-to-title button, and a StaffManager
 * holding the credits object and the button that starts its scroll.
 */
using UnityEngine;

/// <summary>7_staff: the staff roll, whose credits scroll once TweenOn enables their TweenPosition.</summary>
public static class StaffScene
{
	[Scene("7_staff")]
	static void BuildStaff()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Button("goTitle", sceneManager);

		var staff = Build.Script<StaffManager>("StaffManager");
		staff.thanksTo = Build.Obj("thanksTo");
		staff.thanksTo.transform.localPosition = new Vector3(0, -400, 0);
		var scroll = staff.thanksTo.AddComponent<TweenPosition>();
		// The start is read back from the position set just above, so the roll begins where it was
		// placed and climbs 1600 units in 30 s, about 53 a second.
		scroll.from = staff.thanksTo.transform.localPosition;
		scroll.to = new Vector3(0, 1200, 0);
		scroll.duration = 30f;
		scroll.enabled = false;
		Build.Label("credits", staff.thanksTo, "THANKS TO");
		Build.Button("TweenOn", staff);
	}
}
