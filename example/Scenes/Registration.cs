/*
 * Builds the registration scene in three panels under AvatarDataPanel: the form, the avatar
 * designer and the hidden confirmation. The Next button hides the form, shows the designer and
 * sets the back action. The designer's snaps, toggles and tone buttons call UIController, and its
 * done button calls showConfirmationMessage. The confirm button resets the back action to
 * goto-main. RegistrationLocalizationManager, InfoCollector and UIController share one root object
 * and are given the objects they are wired to.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Scenes
{
	static void Registration()
	{
		GameObject root = Obj("Registration");
		RegistrationLocalizationManager loc = root.AddComponent<RegistrationLocalizationManager>();
		InfoCollector info = root.AddComponent<InfoCollector>();
		UIController ui = root.AddComponent<UIController>();
		BackButton back = Add<BackButton>("BackButton");
		ScenesController scenes = Add<ScenesController>("ScenesController");
		Transform panel = Obj("AvatarDataPanel").transform;

		// the form
		Transform form = Obj("RegistrationPanel", panel).transform;
		loc.regis_head = Tmp("Headline", form);
		loc.regis_disc = Tmp("Description", form);
		loc.regis_formtitle = Tmp("FormTitle", form);
		loc.regis_asteriskdisc = Tmp("AsteriskNote", form);
		loc.title = Add<TMP_InputField>("Title", form);
		loc.firstname = Add<TMP_InputField>("FirstName", form);
		loc.surname = Add<TMP_InputField>("Surname", form);
		loc.company = Add<TMP_InputField>("Company", form);
		loc.email = Add<TMP_InputField>("Email", form);
		loc.mainTopics = Add<Occult.UI.MultiSelectDropdown>("MainTopics", form);
		loc.mainTopics_selectionText = Add<Text>("SelectionText", loc.mainTopics.transform);
		// MainTopics.txt is read whole from the manifest resources of
		// RegistrationLocalizationManager's assembly into a TextAsset.
		using (Stream s = typeof(RegistrationLocalizationManager).Assembly.GetManifestResourceStream("MainTopics.txt"))
			loc.mainTopicsTagList = new TextAsset(new StreamReader(s).ReadToEnd());
		loc.draberoMeans = Add<TMP_InputField>("DraberoMeans", form);
		loc.regis_accompaniedby = Tmp("AccompaniedBy", form);
		loc.regis_alumni = Tmp("Alumni", form);
		loc.regis_datadisc = Tmp("DataNote", form);
		loc.regis_wrongInputdisc = Tmp("WrongInputNote", form);
		// The wrong-input note starts hidden.
		loc.regis_wrongInputdisc.gameObject.SetActive(false);
		loc.regis_backbuttonText = Tmp("Text", Button("CancelButton", form, scenes.backToMainScene).transform);
		// NextButton gets its listeners only after the designer exists, and they run in the order
		// added.
		Button next = Button("NextButton", form, null);
		loc.regis_nextbuttonText = Tmp("Text", next.transform);

		// the avatar designer: UIController.Start turns it off once it has found the scroll snaps
		GameObject designer = Obj("CharacterCreatorPanel", panel);
		Transform d = designer.transform;
		ui.charactercreatorpanel = designer;
		info.registrationPanel = form.gameObject;
		info.avatarDesignerPanel = designer;
		next.onClick.AddListener(() => form.gameObject.SetActive(false));
		next.onClick.AddListener(() => designer.SetActive(true));
		next.onClick.AddListener(() => back.SetBackButtonAction("discontinue-avatar-creation"));
		loc.avdes_head = Tmp("DesignerHeadline", d);
		loc.avdes_disc = Tmp("DesignerDescription", d);

		Transform menu = Obj("MenuCanvas", d).transform;
		// Snap("Hair", 4, …) makes HairSnap under MenuCanvas with pages Page 0 to Page 3 and
		// sibling buttons HairNext and HairPrev, the latter not interactable.
		HorizontalScrollSnap Snap(string name, int pages, Action<HorizontalScrollSnap> onPage)
		{
			HorizontalScrollSnap s = Add<HorizontalScrollSnap>(name + "Snap", menu);
			s.gameObject.AddComponent<ScrollRect>();
			s.gameObject.AddComponent<Image>();
			Transform content = Obj("Content", s.transform).transform;
			for (int i = 0; i < pages; i++) Obj("Page " + i, content, true, typeof(Image));
			s.NextButton = Button(name + "Next", menu, null).gameObject;
			s.PrevButton = Button(name + "Prev", menu, null).gameObject;
			s.PrevButton.GetComponent<Button>().interactable = false;
			// The page number is ignored, and the handler always gets the snap itself.
			s.OnSelectionPageChangedEvent.AddListener(p => onPage(s));
			return s;
		}
		// The hair and body shape snaps are not kept in fields; only their page events reach
		// UIController.
		Snap("Hair", 4, ui.changeModel);
		Snap("Body", 3, ui.changeModel);
		ui.hairColorSnap = Snap("HairColor", 5, ui.changeHairColor);
		ui.bodyColorSnap = Snap("BodyColor", 7, ui.changeBodyColor);

		// The listener is added after isOn is set, so the starting value fires nothing.
		Toggle AddToggle(string name, Transform parent, ToggleGroup group, bool on, UnityAction<bool> changed)
		{
			Toggle t = Add<Toggle>(name, parent);
			t.group = group;
			t.isOn = on;
			t.onValueChanged.AddListener(changed);
			return t;
		}
		ToggleGroup choice = Add<ToggleGroup>("ChoiceToggles", menu);
		// Shape starts on and Color off; both call changeChoicetype and ignore the value.
		AddToggle("ShapeToggle", choice.transform, choice, true, on => ui.changeChoicetype());
		AddToggle("ColorToggle", choice.transform, choice, false, on => ui.changeChoicetype());

		// This local Mats hides Scenes.Mats and names with a space: "Hair 0" to "Hair 4".
		Material[] Mats(string name, int n)
		{
			Material[] m = new Material[n];
			for (int i = 0; i < n; i++) m[i] = Mat(name + " " + i);
			return m;
		}
		ui.hairColors = Mats("Hair", 5);
		ui.bodyColors = Mats("Body", 7);
		ui.skinColors = Mats("Skin", 5);

		// the avatar: a female and a male model, shared hands and glasses
		Transform avatar = Obj("Avatar", d).transform;
		GameObject Model(string name, Transform parent, bool active = true, Material material = null)
		{
			GameObject go = Obj(name, parent, active, typeof(MeshRenderer));
			go.GetComponent<Renderer>().material = material;
			return go;
		}
		GameObject female = Obj("Female", avatar), male = Obj("Male", avatar);
		// Index 0 is the female model and 1 the male in both arrays.
		ui.hairStyles = new[] { Model("FemaleHair", female.transform), Model("MaleHair", male.transform) };
		ui.bodyTypes = new[] { Model("FemaleBody", female.transform), Model("MaleBody", male.transform) };
		// skinColors must already be set, since the heads and hands start with its first material.
		Model("FemaleHead", female.transform, true, ui.skinColors[0]).tag = "Head";
		Model("MaleHead", male.transform, true, ui.skinColors[0]).tag = "Head";
		Model("Hand1", avatar, true, ui.skinColors[0]);
		Model("Hand2", avatar, true, ui.skinColors[0]);
		// The glasses start inactive, matching the GlassesToggle that starts off.
		ui.glasses = Model("Glasses", avatar, false);

		Button("FairTone", d, ui.fairTone);
		Button("StillFairTone", d, ui.stillFairTone);
		Button("MiddleTone", d, ui.middleTone);
		Button("LittleDarkTone", d, ui.littleDarkTone);
		Button("DarkTone", d, ui.darkTone);
		AddToggle("GlassesToggle", d, null, false, ui.toggleGlasses);

		genderChoice gender = Add<genderChoice>("GenderChoice", d);
		ToggleGroup genders = gender.gameObject.AddComponent<ToggleGroup>();
		gender.female = female;
		gender.male = male;
		// Female is on first, and both toggles share one group on the GenderChoice object.
		AddToggle("FemaleToggle", gender.transform, genders, true, on => gender.choiceChanged());
		AddToggle("MaleToggle", gender.transform, genders, false, on => gender.choiceChanged());

		ui.scroll = Add<Scrollbar>("Scrollbar", d);
		Button backToForm = Button("BackToFormButton", d, info.goBackToRegister);
		// This listener runs after goBackToRegister, which Button added first.
		backToForm.onClick.AddListener(() => back.SetBackButtonAction("goto-main"));
		loc.avdes_backbutton = Tmp("Text", backToForm.transform);
		loc.avdes_donebutton = Tmp("Text", Button("DoneButton", d, ui.showConfirmationMessage).transform);

		// the confirmation
		GameObject confirm = Obj("ConfirmationPanel", panel, false);
		ui.confirmationpanel = confirm;
		loc.avdes_sendtoagree = Tmp("PrivacyNote", confirm.transform);
		// Confirm first calls openThankYouMessage, then sets the back action to goto-main.
		Button("ConfirmButton", confirm.transform, ui.openThankYouMessage).onClick.AddListener(() => back.SetBackButtonAction("goto-main"));
	}
}
