/*
 * Builds the ranking scene. FBholder gets the badge thresholds, login-state groups, a score list,
 * and a score-row prefab with rank, name, score, badges and avatar. RankingManager gets a popup
 * holder with reset and logout contents, plus a warning label and the buttons that open the
 * popups.
 */
using UnityEngine;

/// <summary>8_ranking: the reset and logout popups and the social leaderboard.</summary>
public static class RankingScene
{
	/// <summary>The money that earns each rank badge above the first (Lv2 … Lv7).</summary>
	static readonly int[] RangeClassScore = { 1000, 5000, 20000, 50000, 100000, 200000 };

	[Scene("8_ranking")]
	static void BuildRanking()
	{
		Build.Script<SceneManagement>("SceneManager");

		var fb = Build.Script<FBholder>("FBholder");
		// The script gets its own copy, so changes to its array leave the static thresholds
		// untouched; six values cover Lv2 to Lv7.
		fb.rangeClassScore = (int[])RangeClassScore.Clone();
		fb.storeGoogle = "https://play.example/store/free-version";
		fb.UIFBUserName = Build.Label("UIFBUserName");
		fb.UIScoreSum = Build.Label("UIScoreSum");
		fb.ClassMark = Badges("ClassMark", null);
		Build.Button("CancelSetScore", fb);

		fb.UIFBNotLoggedIn = Build.Obj("UIFBNotLoggedIn");
		Build.Button("FBlogin", fb, fb.UIFBNotLoggedIn);

		fb.UIFBIsLoggedInB = Build.Obj("UIFBIsLoggedInB");
		fb.UIFBAvatar = Build.Script<UITexture>("UIFBAvatar", fb.UIFBIsLoggedInB);

		fb.UIFBIsLoggedIn = Build.Obj("UIFBIsLoggedIn");
		fb.UIMyRank = Build.Label("UIMyRank", fb.UIFBIsLoggedIn);
		fb.ScoreScrollList = Build.Obj("ScoreScrollList", fb.UIFBIsLoggedIn);
		fb.BtnRefresh = Build.Button("RefreshData", fb, fb.UIFBIsLoggedIn);
		// The tween starts disabled, so the refresh button does not turn until something enables
		// the tween.
		fb.BtnRefresh.AddComponent<TweenRotation>().enabled = false;
		Build.Buttons(fb, fb.UIFBIsLoggedIn, "QueryScores", "SetScore", "ShareWithFriends", "InviteFriends");

		var row = Build.Obj("ScoreEntryPanel");
		Build.Label("Rank", row);
		Build.Label("FriendName", row);
		Build.Label("FriendScore", row);
		var classMain = Badges("Class_Main", row);
		// All seven badges in the row start hidden before the row becomes a prefab.
		foreach (Transform lv in classMain.transform) lv.gameObject.SetActive(false);
		Build.Script<UITexture>("FriendAvatar", row);
		// The row is turned into a prefab only after all its children are added.
		fb.ScoreEntryPanel = Build.Prefab(row);
		fb.debugLabel = Build.Label("debugLabel");
		fb.debugLabel.gameObject.SetActive(false);
		Build.Fill(fb);

		var ranking = Build.Script<RankingManager>("RankingManager");
		ranking.popupMain = Build.Obj("popupMain");
		var reset = Build.Obj("Contents_Reset", ranking.popupMain);
		Build.Label("resetQuestion", reset, "Delete every saved record?");
		Build.Buttons(ranking, reset, "ResetAllData", "PopupResetClose");
		var logout = Build.Obj("Contents_Logout", ranking.popupMain);
		Build.Label("logoutQuestion", logout, "Log out?");
		Build.Button("FBlogout", fb, logout);
		Build.Buttons(ranking, logout, "Corfirmlogout", "PopupResetClose");
		Build.Animated("Popup_Animation", ranking.popupMain, "Popup_open", "Popup_close");
		ranking.alertObject = Build.Label("alertObject", null, "WARNING").gameObject;
		Build.Button("PopupResetOpen", ranking);
		// The logout opener sits under the logged-in group, unlike the reset opener.
		Build.Button("PopupLogoutOpen", ranking, fb.UIFBIsLoggedIn);
	}

	/// <summary>A badge holder with children Lv1 … Lv7.</summary>
	static GameObject Badges(string name, GameObject parent)
	{
		var holder = Build.Obj(name, parent);
		// With i running from 1 to 7, this makes seven children, Lv1 to Lv7.
		for (int i = 1; i < 8; i++) Build.Label("Lv" + i, holder, "badge " + i);
		return holder;
	}
}
