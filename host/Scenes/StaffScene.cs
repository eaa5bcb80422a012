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
		staff.thanksTo.AddComponent<TweenPosition>().enabled = false;
		Build.Label("credits", staff.thanksTo, "THANKS TO");
		Build.Button("TweenOn", staff);
	}
}
