/*
 * Checks the title scene. A first start seeds plain and secure keys and holds time at zero until
 * the intro message closes. The start button goes to practice or the lobby depending on the save.
 * Sign-in swaps panels and stores the name. The tests also cover popup and web buttons, quit, the
 * language picked from LANG and drag rotation. Two helpers below it are covered too: secure prefs
 * round-tripping and the stage table reader.
 */
using System;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void FirstStartSeedsTheSaveAndHoldsTimeUntilTheMessageIsClosed()
	{
		Host.Start();
		// These keys are plain PlayerPrefs after a first start; the next list is stored through
		// SecurityPlayerPrefs.
		foreach (var key in new[] { "0", "1", "2", "8", "97", "98", "99", "81", "82", "11", "21" })
			Assert.True(PlayerPrefs.HasKey(key), key);
		foreach (var key in new[] { "3", "5", "6", "9", "10", "53", "70", "71" })
			Assert.NotNull(SecurityPlayerPrefs.GetString(key, secret));
		Assert.Equal("10000", SecurityPlayerPrefs.GetString("9", secret));
		Assert.Matches("^MERCENARY0[1-9]$", PlayerPrefs.GetString("2"));
		// Time stays frozen on a first start until TimeScaleOne closes the message.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("label introText", Run("wait 1", "show"));
		Run("click TimeScaleOne");
		Assert.Equal(1f, Time.timeScale);

		// A second start over the kept save runs at normal speed and shows no intro message.
		Restart();
		Host.Start();
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("introText", Run("show"));
	}

	[Fact]
	public void StartGoesToPracticeOnANewSaveAndToTheLobbyAfterwards()
	{
		Host.Start();
		// A new save goes to practice and sets "8" to "1"; the next start then goes to the lobby.
		Assert.Contains("[scene] 5_inGame", Run("click goLobbyfromTitle"));
		Assert.Equal("1", PlayerPrefs.GetString("8"));
		Assert.True(ProjectDataControl.practiceMode);

		Restart();
		Host.Start();
		Assert.Contains("[scene] 2_lobby", Run("click goLobbyfromTitle"));
	}

	[Fact]
	public void SocialSignInSwitchesThePanelsAndKeepsTheName()
	{
		Host.Start();
		string before = Run("wait 0.1", "show");
		Assert.Contains("button FBlogin", before);
		Assert.DoesNotContain("ShareWithFriends", before);

		// "fbuser" sets the signed-in name before the click; that name replaces "2" and
		// ProjectDataControl.userName.
		string after = Run("fbuser Alice", "click FBlogin", "wait 0.1", "show");
		Assert.Contains("button ShareWithFriends", after);
		Assert.DoesNotContain("button FBlogin", after);
		Assert.Equal("Alice", PlayerPrefs.GetString("2"));
		Assert.Equal("Alice", ProjectDataControl.userName);
		Assert.Contains(" | Single-player FPS Game. I'm playing this game, come and join | https://play.example/store/free-version", Run("click ShareWithFriends"));
	}

	[Fact]
	public void PopupStoreWebButtonsAndQuit()
	{
		Host.Start();
		Assert.DoesNotContain("GotoStore", Run("show"));
		Assert.Contains("button GotoStore", Run("click OpenPopup", "show"));
		Assert.Contains("[open] https://play.example/store/paid-version", Run("click GotoStore"));
		Assert.DoesNotContain("GotoStore", Run("click ClosePopup", "show"));
		Assert.Contains("[open] https://video.example/guide", Run("click goWebYoutubeGuide"));
		Assert.Contains("[open] https://social.example/game-page/", Run("click goWebFacebook"));
		Assert.False(Host.Quit);
		Assert.Contains("[quit]", Run("click quitApp"));
		Assert.True(Host.Quit);
	}

	[Fact]
	public void BackKeySendsItsMessage()
	{
		Host.Start();
		// The back key quits the same way quitApp does.
		Run("key escape down");
		Assert.True(Host.Quit);
	}

	[Theory]
	[InlineData("en_US.UTF-8", "titleEnglish", "titleKorean")]
	[InlineData("ko_KR.UTF-8", "titleKorean", "titleEnglish")]
	public void LanguageKeepsItsOwnTitle(string lang, string kept, string removed)
	{
		// LANG picks the title language, and finally restores it so later tests see the old value.
		string old = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", lang);
		try
		{
			Host.Start();
			string screen = Run("wait 0.1", "show");
			Assert.Contains("label " + kept, screen);
			Assert.DoesNotContain(removed, screen);
		}
		finally { Environment.SetEnvironmentVariable("LANG", old); }
	}

	[Fact]
	public void DragTurnsTheTitleVehicleAboutTheVerticalAxis()
	{
		Host.Start();
		Run("click TimeScaleOne");
		Run("drag 120 40");
		Vector3 turned = GameObject.Find("rotateObject2").transform.eulerAngles;
		Assert.Equal(0f, turned.x, 3);
		Assert.Equal(0f, turned.z, 3);
		// Expected yaw: 120 × 0.1 × 1280/1200 ÷ 60 ≈ 0.213 degrees, with x and z left at 0.
		Assert.Equal(120 * 0.1f * (1280f / 1200f) / 60f, turned.y, 3);
	}

	[Fact]
	public void SecurePrefsReadBackWithTheSecretAndHideTheValue()
	{
		SecurityPlayerPrefs.SetString("9", "12345", secret);
		Assert.Equal("12345", SecurityPlayerPrefs.GetString("9", secret));
		// The stored text holds no plain copy of the value, and no plain key of that name is
		// written.
		Assert.DoesNotContain("12345", System.IO.File.ReadAllText(prefsFile));
		Assert.False(PlayerPrefs.HasKey("9"));
		Assert.Null(SecurityPlayerPrefs.GetString("missing", secret));
	}

	[Fact]
	public void StageTableReadsIntsFloatsAndStrings()
	{
		var rows = CSVReader.Read("DataTable/stageData");
		// The stage table has 11 rows, with columns parsed by type.
		Assert.Equal(11, rows.Count);
		Assert.IsType<int>(rows[0]["night"]);
		Assert.IsType<int>(rows[0]["depth"]);
		Assert.IsType<float>(rows[0]["angle"]);
		Assert.IsType<string>(rows[0]["battleTime"]);
	}
}
