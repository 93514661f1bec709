/*
 * Checks the registration scene: the localized form texts, the topics dropdown and its summary
 * text, and the avatar designer with its shape and colour snaps, arrows, skin tones and the
 * confirmation that leads to LWCscene. Designer starts a fresh registration, clicks Next and then
 * runs the given commands, so each designer test begins on the character creator. Objects are
 * looked up by name through Host.Objects, and the models' looks are read from their material
 * names.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class RegistrationTests
{
	static GameObject Find(string name) { return Host.Objects().First(g => g.name == name); }
	static string Material(string name) { return Find(name).GetComponent<Renderer>().material.name; }
	static string Selection() { return Find("SelectionText").GetComponent<Text>().text; }
	static bool Interactable(string name) { return Find(name).GetComponent<Button>().interactable; }

	static void Designer(params string[] lines)
	{
		Play.Start("registration");
		Play.Do("click NextButton");
		Play.Do(lines);
	}

	[Theory]
	[InlineData(SystemLanguage.German, "ANMELDUNG", "Vorname*", "weiter", "Meine Themenschwerpunkte")]
	[InlineData(SystemLanguage.English, "REGISTRATION", "Name*", "next", "My Main Topics")]
	public void FormInTheLanguageOffersTheTopicsList(SystemLanguage language, string head, string name, string next, string topics)
	{
		Play.Start("registration", language);
		Assert.Equal(head, Play.Get<TextMeshProUGUI>("Headline").text);
		Assert.Equal(name, Play.Get<TMP_InputField>("FirstName").text);
		Assert.Equal(next, Find("NextButton").GetComponentInChildren<TextMeshProUGUI>().text);
		Assert.Equal(topics, Selection());
		// The options must equal the embedded MainTopics.txt split on '\n', in the same order.
		string list = new StreamReader(typeof(RegistrationLocalizationManager).Assembly.GetManifestResourceStream("MainTopics.txt")).ReadToEnd();
		Assert.Equal(list.Split('\n'), Play.Get<Occult.UI.MultiSelectDropdown>("MainTopics").options.Select(o => o.text));
		// Selecting one topic replaces the default heading with that topic's name.
		Play.Do("select MainTopics 3");
		Assert.Equal("Language and Communication", Selection());
	}

	[Fact]
	public void TopicsSelectionTextJoinsSeveralAndFallsBackToTheDefault()
	{
		Play.Start("registration");
		// Three selections are joined with ' | '. Selecting the same three again clears them, and
		// with nothing selected the text falls back to the default heading.
		Play.Do("select MainTopics 8", "select MainTopics 1", "select MainTopics 4");
		Assert.Equal("Cognitive Robotics | Motion Intelligence | Virtual Reality", Selection());
		Play.Do("select MainTopics 1", "select MainTopics 4", "select MainTopics 8");
		Assert.Equal("My Main Topics", Selection());
	}

	[Fact]
	public void DesignAnAvatarConfirmAndGoToLookWhosComing()
	{
		Designer();
		Assert.False(Find("RegistrationPanel").activeSelf);
		Assert.True(Find("CharacterCreatorPanel").activeSelf);
		Assert.Equal("discontinue-avatar-creation", BackButton.currentBackButtonAction);
		// Two hair-colour steps reach index 2 on both the female and male hair, and one
		// body-colour step reaches index 1.
		Play.Do("click ColorToggle", "click HairColorNext", "click HairColorNext", "click BodyColorNext");
		Assert.Equal("Hair 2", Material("FemaleHair"));
		Assert.Equal("Hair 2", Material("MaleHair"));
		Assert.Equal("Body 1", Material("FemaleBody"));
		// DarkTone sets Skin 4 on the head and hand, GlassesToggle shows the glasses, and
		// MaleToggle swaps the visible model.
		Play.Do("click DarkTone", "click GlassesToggle", "click MaleToggle");
		Assert.Equal("Skin 4", Material("FemaleHead"));
		Assert.Equal("Skin 4", Material("Hand2"));
		Assert.True(Find("Glasses").activeSelf);
		Assert.True(Find("Male").activeSelf);
		Assert.False(Find("Female").activeSelf);
		Play.Do("click FemaleToggle");
		Assert.False(Find("Male").activeSelf);
		Assert.True(Find("Female").activeSelf);
		Play.Do("click DoneButton");
		Assert.False(Find("CharacterCreatorPanel").activeSelf);
		Assert.True(Find("ConfirmationPanel").activeSelf);
		// The panel is captured before confirming, because the confirmation changes the scene to
		// LWCscene.
		GameObject panel = Find("AvatarDataPanel");
		Play.Do("click ConfirmButton");
		Assert.False(panel.activeSelf);
		Assert.Equal("LWCscene", Host.ActiveScene);
		Assert.Equal("goto-main", BackButton.currentBackButtonAction);
	}

	[Fact]
	public void BackKeyLeavesTheDesignerForTheFormThenGoesToMain()
	{
		// The first back key leaves the designer for the form within registration; the second goes
		// to main.
		Designer("key escape");
		Assert.True(Find("RegistrationPanel").activeSelf);
		Assert.False(Find("CharacterCreatorPanel").activeSelf);
		Assert.Equal("registration", Host.ActiveScene);
		Play.Do("key escape");
		Assert.Equal("main", Host.ActiveScene);
	}

	[Theory]
	[InlineData("Hair", 4, null)]
	[InlineData("Body", 3, null)]
	[InlineData("HairColor", 5, "FemaleHair")]
	[InlineData("BodyColor", 7, "FemaleBody")]
	public void ArrowsFollowThePage(string snap, int pages, string model)
	{
		// Shape snaps need no toggle, so an empty command is sent in its place. For colour snaps
		// the model's material follows the page: replacing 'Color' with a space turns HairColor
		// page 4 into 'Hair 4'.
		Designer(model == null ? "" : "click ColorToggle", "page " + snap + "Snap 1");
		Assert.True(Interactable(snap + "Next") && Interactable(snap + "Prev"));
		// On the last page, pages - 1, Next is disabled; on page 0, Prev is disabled; in between,
		// both are enabled.
		Play.Do("page " + snap + "Snap " + (pages - 1));
		Assert.False(Interactable(snap + "Next"));
		Assert.True(Interactable(snap + "Prev"));
		if (model != null) Assert.Equal(snap.Replace("Color", " ") + (pages - 1), Material(model));
		Play.Do("page " + snap + "Snap 0");
		Assert.True(Interactable(snap + "Next"));
		Assert.False(Interactable(snap + "Prev"));
	}

	[Fact]
	public void ChoiceTogglesSwitchBetweenShapeAndColourSnaps()
	{
		Designer();
		Assert.False(Find("HairColorSnap").activeSelf);
		Play.Do("click ColorToggle");
		Assert.True(Find("HairColorSnap").activeSelf && Find("BodyColorNext").activeSelf);
		Assert.False(Find("HairNext").activeSelf || Find("BodyPrev").activeSelf);
		// In colour mode the shape snaps' scroll components are disabled as well as having their
		// arrows hidden; ShapeToggle restores both.
		Assert.False(Find("HairSnap").GetComponent<HorizontalScrollSnap>().enabled || Find("BodySnap").GetComponent<ScrollRect>().enabled);
		Play.Do("click ShapeToggle");
		Assert.False(Find("HairColorSnap").activeSelf || Find("BodyColorPrev").activeSelf);
		Assert.True(Find("HairNext").activeSelf && Find("BodyPrev").activeSelf);
		Assert.True(Find("HairSnap").GetComponent<HorizontalScrollSnap>().enabled && Find("BodySnap").GetComponent<ScrollRect>().enabled);
	}

	[Theory]
	[InlineData("FairTone", "Skin 0")]
	[InlineData("StillFairTone", "Skin 1")]
	[InlineData("MiddleTone", "Skin 2")]
	[InlineData("LittleDarkTone", "Skin 3")]
	[InlineData("DarkTone", "Skin 4")]
	public void SkinToneColoursHeadAndHands(string button, string skin)
	{
		// MiddleTone is clicked first, so each final click changes the tone, except in the
		// MiddleTone case, where repeating it must keep Skin 2.
		Designer("click MiddleTone", "click " + button);
		// The head and both hands must share the same skin material.
		Assert.Equal(new[] { skin, skin, skin }, new[] { "FemaleHead", "Hand1", "Hand2" }.Select(Material));
	}
}
