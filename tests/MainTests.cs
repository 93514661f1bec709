/*
 * Checks the splash and main scenes through the Play harness: the start button delay, the menu and
 * its colours, localized texts, menu targets, the presenter introduction, the start info, the PIN
 * code menu, the back key's actions and the sign-up connection check. OpenMain resets the world
 * and the static back action. Unlock cancels the presenter and enters the PIN, so the menu opens
 * on a later click. Objects are read by name through Host.Objects, and log lines are counted in
 * Play.Output.
 */
using System.Linq;
using RogoDigital.Lipsync;
using UnityEngine;
using Vuforia;
using Xunit;

public class MainTests
{
	/// <summary>
	/// With this loopback address the connection check fails, so sign-up stays in main and shows
	/// the connection note.
	/// </summary>
	const string Offline = "http://127.0.0.1:9/";

	/// <summary>A fresh start in main; the back action is static, so it starts as a fresh process has it.</summary>
	static void OpenMain(SystemLanguage language = SystemLanguage.English)
	{
		Play.Start("main", language);
		BackButton.currentBackButtonAction = "quit";
	}

	/// <summary>As a user gets to the menu at the first start: cancel the presenter, then the PIN.</summary>
	static void Unlock()
	{
		// The 1.2 s wait covers the presenter's closing, which the cancel test expects to finish
		// within 1.1 s; 1010 is the PIN these tests accept.
		Play.Do("click CancelButton", "wait 1.2", "type CodeInput 1010", "click UnlockButton");
	}

	static GameObject Any(string name) { return Host.Objects().First(g => g.name == name); }

	static bool Active(string name) { return Any(name).activeInHierarchy; }

	static string Shown(string name) { return Play.Get<TMPro.TextMeshProUGUI>(name).text; }

	/// <summary>
	/// Splitting the whole log on the text yields one more piece than there are occurrences; two
	/// occurrences give three pieces, so subtracting one counts them.
	/// </summary>
	static int Count(string text) { return Play.Output.ToString().Split(text).Length - 1; }

	[Fact]
	public void StartButtonShowsAfterTwoSecondsAndOpensMain()
	{
		Play.Start("splash");
		// At 1.9 s the button is still hidden; the next 0.1 s reaches two seconds, when it must be
		// clickable.
		Play.Do("wait 1.9");
		Assert.False(Active("StartButton"));
		Play.Do("wait 0.1", "click StartButton");
		Assert.Equal("main", Host.ActiveScene);
		Assert.True(Active("MenuButton"));
	}

	[Fact]
	public void MenuButtonTogglesTheMenuWithItsColourCloseAndQuit()
	{
		OpenMain();
		Unlock();
		UnityEngine.UI.Image button = Play.Get<UnityEngine.UI.Image>("MenuButton");
		Play.Do("click MenuButton");
		Assert.True(Active("MainMenu"));
		// The open menu sets the button to (245, 159, 0) and closing restores (0, 117, 86).
		// Casting the Color32 compares in the same float Color the Image holds.
		Assert.Equal((Color)new Color32(245, 159, 0, 255), button.color);
		Play.Do("click MenuButton");
		Assert.False(Active("MainMenu"));
		Assert.Equal((Color)new Color32(0, 117, 86, 255), button.color);
		// Both CloseButton and QuitButton are reached by reopening the menu first.
		Play.Do("click MenuButton", "click CloseButton");
		Assert.False(Active("MainMenu"));
		Play.Do("click MenuButton", "click QuitButton");
		Assert.True(Application.quitRequested);
	}

	[Theory]
	[InlineData(SystemLanguage.German, "Anmelden", "IMPRESSUM", "Internet Verbindung benötigt", "10years_de")]
	[InlineData(SystemLanguage.English, "Sign Up", "LEGAL NOTICE", "Internet connection required", "10years_en")]
	public void MainSceneSpeaksTheSystemLanguage(SystemLanguage language, string signUp, string legal, string note, string headline)
	{
		OpenMain(language);
		Unlock();
		// The failing address keeps sign-up in main, so the localized connection title can be read
		// there.
		Any("InternetConnection").GetComponent<CheckForInternetConnection>().url = Offline;
		Play.Do("click MenuButton", "click LegalNoticeButton", "click SignUpButton", "wait 0.1");
		Assert.Equal(headline, Play.Get<UnityEngine.UI.Image>("Headline").sprite.name);
		Assert.Equal(signUp, Shown("SignUpText"));
		Assert.Equal(legal, Shown("LegalHeader1"));
		Assert.Equal(note, Shown("ConnectionTitle"));
	}

	[Fact]
	public void MenuEntriesOpenTheirTargets()
	{
		OpenMain();
		Unlock();
		Play.Do("click MenuButton", "click VRTourButton", "click LegalNoticeButton");
		// Only the VR tour opens a URL; a list with exactly one entry shows that no other click
		// here opened one.
		Assert.Equal(new[] { "http://vrviewer.example/Tour_1_PTV.html" }, Application.openedUrls);
		Assert.True(Active("ImpressumPanel"));
		Assert.Equal("close-impressum", BackButton.currentBackButtonAction);
		Play.Do("click SignUpButton");
		Assert.True(Active("InternetConnection"));
		// Each scene-changing entry starts from a fresh main, because after its click the test is
		// no longer in main. Both must set goto-main and leave Vuforia enabled with its activity
		// manager present.
		foreach (string[] entry in new[] { new[] { "LookWhosComingButton", "LWCscene" }, new[] { "ARTourButton", "ARTour" } })
		{
			OpenMain();
			Unlock();
			Play.Do("click MenuButton", "click " + entry[0], "wait 0.1");
			Assert.Equal(entry[1], Host.ActiveScene);
			Assert.Equal("goto-main", BackButton.currentBackButtonAction);
			Assert.True(VuforiaBehaviour.Instance.enabled);
			Assert.NotNull(Object.FindObjectOfType<VuforiaActivityManager>());
		}
	}

	[Fact]
	public void FirstStartPlaysThePresenterOnceAndReplayPlaysItAgain()
	{
		OpenMain();
		Play.Do("wait 0.1");
		Animator panel = Any("IntroductionPanel").GetComponent<Animator>();
		LipSync lips = Any("Presenter").GetComponent<LipSync>();
		Assert.True(Active("IntroductionPanel") && Active("CancelButton"));
		Assert.Equal("PresenterIn", panel.playing);
		Assert.True(lips.IsPlaying);
		// At 33.5 s (0.1 + 33.4) PresenterIn still plays; at 33.6 s PresenterOut has begun, and
		// 0.6 s later the panel, the cancel button and the lip sync have all stopped.
		Play.Do("wait 33.4");
		Assert.Equal("PresenterIn", panel.playing);
		Play.Do("wait 0.1");
		Assert.Equal("PresenterOut", panel.playing);
		Play.Do("wait 0.6");
		Assert.False(Active("IntroductionPanel") || Active("CancelButton") || lips.IsPlaying);
		Play.Do("type CodeInput 1010", "click UnlockButton");
		// Reloading main after unlocking must not replay the presenter, so the log keeps a single
		// 'LipSync plays' until Replay adds the second.
		Host.LoadScene("main");
		Play.Do("wait 1");
		Assert.Equal(1, Count("LipSync plays"));
		Play.Do("click MenuButton", "click ReplayButton");
		Assert.Equal(2, Count("LipSync plays"));
		Assert.True(Active("IntroductionPanel"));
	}

	[Fact]
	public void Introduction_CancelEndsItWithinHalfASecond()
	{
		OpenMain();
		// Cancel at five seconds must reach PresenterOut within 0.5 s and hide the panel and the
		// button 0.6 s later.
		Play.Do("wait 5", "click CancelButton", "wait 0.5");
		Assert.Equal("PresenterOut", Any("IntroductionPanel").GetComponent<Animator>().playing);
		Play.Do("wait 0.6");
		Assert.False(Active("IntroductionPanel") || Active("CancelButton"));
	}

	[Fact]
	public void StartInfoHidesAfterItsSecondsOrWhenTapped()
	{
		OpenMain();
		// StartInfo is visible at 2.9 s and gone by 3.1 s; a tap hides it at once.
		Play.Do("wait 2.9");
		Assert.True(Active("StartInfo"));
		Play.Do("wait 0.2");
		Assert.False(Active("StartInfo"));
		OpenMain();
		Play.Do("click StartInfo");
		Assert.False(Active("StartInfo"));
	}

	[Fact]
	public void CodeMenuStaysUntilTheRightPinWhichIsSavedForTheNextStart()
	{
		OpenMain();
		// Opening the menu before unlocking shows the code menu instead, with neither the failure
		// note nor the main menu.
		Play.Do("click CancelButton", "wait 1.2", "click MenuButton");
		Assert.True(Active("CodeMenu"));
		Assert.False(Active("UnlockFailed") || Active("MainMenu"));
		Play.Do("type CodeInput 1010", "click UnlockButton");
		Assert.False(Active("CodeMenu"));
		// After the right PIN, a reload of main no longer shows the code menu.
		Host.LoadScene("main");
		Play.Do("wait 0.1");
		Assert.False(Active("CodeMenu") || Active("UnlockFailed"));
	}

	[Theory]
	[InlineData("1234")]
	[InlineData("abc")]
	public void CodeSecurity_WrongPinOrTextShowsTheFailureNote(string entered)
	{
		OpenMain();
		// A wrong number and non-digits both keep the code menu open and show the failure note.
		Play.Do("click CancelButton", "wait 1.2", "type CodeInput " + entered, "click UnlockButton");
		Assert.True(Active("UnlockFailed"));
		Assert.True(Active("CodeMenu"));
	}

	[Fact]
	public void BackButton_QuitCloseImpressumAndGotoMain()
	{
		OpenMain();
		Unlock();
		// With the initial 'quit' action the back key requests quit, and the scene keeps running
		// for the steps that follow.
		Play.Do("key escape");
		Assert.True(Application.quitRequested);
		// From the legal notice, the back key closes it and resets the action to quit.
		Play.Do("click MenuButton", "click LegalNoticeButton", "key escape");
		Assert.False(Active("ImpressumPanel"));
		Assert.Equal("quit", BackButton.currentBackButtonAction);
		// Setting goto-main directly tests that action alone: it logs one scene opening, the menu
		// stays closed and the action returns to quit.
		BackButton.currentBackButtonAction = "goto-main";
		Play.Do("key escape", "wait 0.1");
		Assert.Equal(1, Count("Opening Scene: Main"));
		Assert.False(Active("MainMenu"));
		Assert.Equal("quit", BackButton.currentBackButtonAction);
	}

	/// <summary>
	/// With the default URL the check passes and loads registration. With the failing one, main
	/// stays and the note shows fully opaque on an enabled canvas.
	/// </summary>
	[Theory]
	[InlineData(null, "registration")]
	[InlineData(Offline, "main")]
	public void SignUpChecksTheConnection(string url, string scene)
	{
		OpenMain();
		Unlock();
		GameObject note = Any("InternetConnection");
		if (url != null) note.GetComponent<CheckForInternetConnection>().url = url;
		Play.Do("click MenuButton", "click SignUpButton", "wait 0.5");
		Assert.Equal(scene, Host.ActiveScene);
		Assert.Equal("goto-main", BackButton.currentBackButtonAction);
		// The remaining checks read the note in main, so the registration case stops here.
		if (url == null) return;
		Assert.True(note.activeSelf && note.GetComponent<Canvas>().enabled);
		Assert.Equal(1f, note.GetComponent<CanvasGroup>().alpha);
	}
}
