/*
 * Covers the ranking scene opened from the lobby: the reset popup and full data wipe, sign-in with
 * a name given by the fbuser command, the score list, sharing, invites, sign-out and the money
 * badge. Ranking stores the money under hashed key "9", then loads the lobby and opens ranking.
 * Rows reduces a dump to its badge, rank, name and score labels for comparison.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RankingTests : Play
{
	/// <summary>A seeded save with that money, the lobby loaded from it, then its ranking button.</summary>
	string Ranking(int money = 10000)
	{
		Host.Start();
		SecurityPlayerPrefs.SetString("9", money.ToString(), secret);
		Load("2_lobby");
		return Run("click goRanking", "wait 0.5", "show");
	}

	static string Rows(string shown)
	{
		// Values are joined in printed order; one signed-in account gives "badge 3 | 1 | Alice | $
		// 10,000 | badge 3".
		return string.Join(" | ", Regex.Matches(shown, @"label (Rank|FriendName|FriendScore|Lv\d): ([^\r\n]*)").Select(m => m.Groups[2].Value));
	}

	/// <summary>
	/// True while the rotation tween on the refresh icon is running.
	/// </summary>
	static bool Spinning { get { return Find("RefreshData").GetComponent<TweenRotation>().enabled; } }

	[Fact]
	public void ResetPopupOpensAfterItsDelayAndResetAllDataMakesTheNextStartAFirstStart()
	{
		Ranking();
		// The alert shows at once, and the question and reset button appear by 1.6 s.
		string shown = Run("click PopupResetOpen", "show");
		Assert.Contains("label alertObject", shown);
		Assert.DoesNotContain("resetQuestion", shown);
		shown = Run("wait 1.6", "show");
		Assert.Contains("label resetQuestion", shown);
		Assert.Contains("button ResetAllData", shown);

		// Closing hides the alert at once, but popupMain lingers until its 1.6 s close finishes.
		Assert.DoesNotContain("alertObject", Run("click PopupResetClose", "show"));
		Assert.NotNull(Find("popupMain"));
		Run("wait 1.6");
		Assert.Null(Find("popupMain"));
		// Two opens followed by one close still leave the popup removed.
		Run("click PopupResetOpen", "click PopupResetOpen", "wait 1.6", "click PopupResetClose", "wait 1.6");
		Assert.Null(Find("popupMain"));

		// The wipe empties the save file at once, and the quit follows 1.1 s later.
		shown = Run("click PopupResetOpen", "wait 1.6", "click ResetAllData");
		Assert.Contains("Deleted PlayerPrefs Data!", shown);
		Assert.Empty(File.ReadAllLines(prefsFile));
		Assert.False(Host.Quit);
		Assert.Contains("[quit]", Run("wait 1.1"));

		Restart();
		Host.Start();
		// The next start behaves like a first start: time is stopped and the intro text shows.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("label introText", Run("show"));
	}

	[Fact]
	public void SignInPostsTheMoneyListsTheScoresAndSignOutReloadsWithANewName()
	{
		string shown = Ranking();
		Assert.Contains("button FBlogin", shown);
		Assert.Equal(ProjectDataControl.userName, Regex.Match(shown, @"label UIFBUserName: (\S+)").Groups[1].Value);
		Assert.Contains("label UIScoreSum: $ 10,000", shown);
		Assert.Contains("label Lv3", shown);

		// fbuser supplies the account name that FBlogin signs in with.
		shown = Run("fbuser Alice", "click FBlogin", "wait 1.2", "show");
		Assert.Contains("label UIFBUserName: Alice", shown);
		Assert.Equal("Alice", PlayerPrefs.GetString("2"));
		Assert.NotNull(Find("UIFBAvatar").GetComponent<UITexture>().mainTexture);
		// After sign-in the money is posted, so the list holds this one account at rank 1.
		Assert.Equal("badge 3 | 1 | Alice | $ 10,000 | badge 3", Rows(shown));
		Assert.Contains("label UIMyRank: 1", shown);
		Assert.False(Spinning);
		Assert.DoesNotContain("FBlogin", shown);

		// The icon spins until the refreshed list arrives, within 1.2 s.
		Run("click RefreshData");
		Assert.True(Spinning);
		Assert.Equal("badge 3 | 1 | Alice | $ 10,000 | badge 3", Rows(Run("wait 1.2", "show")));
		Assert.False(Spinning);
		Assert.Contains(" | Single-player FPS Game. I'm playing this game, come and join | https://play.example/store/free-version", Run("click ShareWithFriends"));
		Assert.Contains("[invite] Invite your firends to join you | ", Run("click InviteFriends"));

		shown = Run("click PopupLogoutOpen", "show");
		Assert.DoesNotContain("logoutQuestion", shown);
		Assert.Contains("label logoutQuestion", Run("wait 1.6", "show"));
		Run("click FBlogout");
		Assert.False(FB.IsLoggedIn);
		// Signing out replaces the saved name with MERCENARY0 followed by one digit from 1 to 9.
		Assert.Matches("^MERCENARY0[1-9]$", PlayerPrefs.GetString("2"));

		// Signed out, the score post fails: nothing is listed and the spinner keeps turning.
		Assert.DoesNotContain("Scores callback", Run("click RefreshData", "wait 2"));
		Assert.True(Spinning);

		// Confirming reloads 8_ranking under the new name with the sign-in button back.
		shown = Run("click Corfirmlogout", "wait 1.1", "show");
		Assert.Contains("[scene] 8_ranking", shown);
		Assert.Contains("label UIFBUserName: " + PlayerPrefs.GetString("2"), shown);
		Assert.Contains("button FBlogin", shown);
		Assert.Contains("[scene] 2_lobby", Run("click CancelSetScore", "wait 0.3"));
	}

	[Fact]
	public void TheListHasEveryPostedAccountHighestFirst()
	{
		Ranking();
		Run("fbuser Alice", "click FBlogin", "wait 1.2", "click PopupLogoutOpen", "wait 1.6", "click FBlogout", "click Corfirmlogout", "wait 1.1");
		// The money changes between the two sign-ins, so Bob's 1,234,567 with badge 7 ranks above
		// Alice's 10,000.
		SecurityPlayerPrefs.SetString("9", "1234567", secret);
		Run("click CancelSetScore", "wait 0.3", "click goRanking", "wait 0.5");
		string shown = Run("fbuser Bob", "click FBlogin", "wait 1.2", "show");
		Assert.Equal("badge 7 | 1 | Bob | $ 1,234,567 | badge 7 | 2 | Alice | $ 10,000 | badge 3", Rows(shown));
		Assert.Contains("label UIMyRank: 1", shown);
	}

	/// <summary>
	/// The thresholds shown: 999 gives Lv1, 1000 gives Lv2 and 200000 gives Lv7.
	/// </summary>
	[Theory]
	[InlineData(999, "Lv1")]
	[InlineData(1000, "Lv2")]
	[InlineData(200000, "Lv7")]
	public void BadgeIsTheHighestAmountTheMoneyReaches(int money, string badge)
	{
		string shown = Ranking(money);
		// Before sign-in exactly one badge label is shown.
		Assert.Single(Regex.Matches(shown, @"label Lv\d"));
		Assert.Contains("label " + badge + ":", shown);
	}
}
