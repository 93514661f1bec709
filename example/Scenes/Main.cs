/*
 * Builds the main scene: a scene controller with back button, the localization manager, the menu
 * and its buttons, the connection note, the legal notice, the code lock, the presenter
 * introduction and the start info. Several menu buttons act on objects built further down. Their
 * lambdas capture local variables declared null first, so they read the final objects at click
 * time. Of the Covering panels, only the code menu blocks clicks from the start.
 */
using RogoDigital.Lipsync;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void MainScene()
	{
		ScenesController scenes = Add<ScenesController>("ScenesController");
		// The BackButton shares the ScenesController's object.
		BackButton back = scenes.gameObject.AddComponent<BackButton>();
		Add<VuforiaActivityManager>("VuforiaActivityManager");

		LocalizationManager loc = Add<LocalizationManager>("Localization");
		loc.en_10years = Blank("10years_en");
		loc.de_10years = Blank("10years_de");

		// Drawn bottom to top in this order: menu, connection note, legal notice, code menu, presenter, start info.
		GameObject connection = null, impressum = null;
		// Declared here so the lambdas below can capture them before they are assigned.
		IntroductionSpeech intro = null;
		MenuController menu = Add<MenuController>("Menu");
		menu.MenuButton = Button("MenuButton", menu.transform, menu.ToggleMenu).gameObject;
		Transform m = (menu.MainMenu = Obj("MainMenu", menu.transform)).transform;
		loc.v1MenuHeadlineImage = Add<Image>("Headline", m);
		loc.v1MenuSignUp = Tmp("SignUpText", Button("SignUpButton", m, () => { connection.SetActive(true); back.SetBackButtonAction("goto-main"); }).transform);
		loc.v1MenuLookWhosComing = Tmp("LookWhosComingText", Button("LookWhosComingButton", m, scenes.openLWC).transform);
		Button("ARTourButton", m, scenes.openAR);
		Button("VRTourButton", m, scenes.openVR);
		loc.v1MenuReplayIntro = Tmp("ReplayText", Button("ReplayButton", m, () => intro.displayIntroduction(false)).transform);
		Button("LegalNoticeButton", m, () => { impressum.SetActive(true); back.SetBackButtonAction("close-impressum"); });
		Button("CloseButton", m, menu.CloseMenu);
		Button("QuitButton", m, menu.QuitApplication);

		connection = Obj("InternetConnection", null, false, typeof(Canvas), typeof(CanvasGroup));
		// Alpha starts at 0 as well as the object being inactive.
		connection.GetComponent<CanvasGroup>().alpha = 0f;
		connection.AddComponent<CheckForInternetConnection>().url = DataUrl("ping.txt");
		loc.connection_title = Tmp("ConnectionTitle", connection.transform);
		loc.connection_desc = Tmp("ConnectionText", connection.transform);

		impressum = Obj("ImpressumPanel", null, false);
		TextMeshProUGUI[] legal = new TextMeshProUGUI[8];
		// Even i gives a header and odd i a text, both numbered i / 2 + 1: i = 0 is LegalHeader1,
		// i = 7 is LegalText4.
		for (int i = 0; i < 8; i++) legal[i] = Tmp((i % 2 == 0 ? "LegalHeader" : "LegalText") + (i / 2 + 1), impressum.transform);
		loc.legalHeader = legal[0]; loc.legalText1 = legal[1]; loc.ledalHeader2 = legal[2]; loc.legalText2 = legal[3];
		loc.legalHeader3 = legal[4]; loc.legalText3 = legal[5]; loc.legalHeader4 = legal[6]; loc.legalText4 = legal[7];

		CodeSecurity code = Add<CodeSecurity>("CodeSecurity");
		code.required_pin = 1010;
		Transform c = (code.codeMenu = Obj("CodeMenu", code.transform)).transform;
		c.gameObject.AddComponent<Image>();
		// A new Image is a raycast target by default, so while CodeMenu is active CoveredBy
		// reports it over everything drawn earlier.
		Covering.Add(c.gameObject);
		TMP_InputField input = Add<TMP_InputField>("CodeInput", c);
		Button("UnlockButton", c, () => code.CheckPinAndUnlock(input));
		code.unlockFailedNote = Obj("UnlockFailed", c, false);

		intro = Add<IntroductionSpeech>("Introduction");
		GameObject panel = Obj("IntroductionPanel", intro.transform, false);
		// This panel is in Covering but only blocks once something makes its image a raycast
		// target.
		panel.AddComponent<Image>().raycastTarget = false;
		Covering.Add(panel);
		intro.introductionPanel = panel;
		intro.introcutionPanelAnim = panel.AddComponent<Animator>();
		intro.syncedLipper = Add<LipSync>("Presenter", panel.transform);
		intro.lipSyncData = ScriptableObject.CreateInstance<LipSyncData>();
		intro.lipSyncData.name = "Introduction";
		// LipSync clears playing on the first frame at least 34 seconds after Play.
		intro.lipSyncData.length = 34f;
		// The cancel button starts inactive.
		CancelButton cancel = Add<CancelButton>("CancelButton", intro.transform, false);
		cancel.introductionSpeech = intro;
		cancel.gameObject.AddComponent<Button>().onClick.AddListener(cancel.ClickButton);
		intro.cancelBt = cancel.gameObject;

		StartInfoTimer info = Add<StartInfoTimer>("StartInfo");
		info.gameObject.AddComponent<Button>().onClick.AddListener(info.ClickDisableTriggered);
	}
}
