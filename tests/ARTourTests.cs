/*
 * Drives the ARTour scene through the test host: each test starts a scene with Play.Start, feeds
 * it markers, clicks, waits and video ends through Play.Do, and then reads objects back by name.
 * The helpers at the top turn scene state into plain values: whether an object is active, which
 * sprite a panel shows, and which navigation point is black, which is the current page. Several
 * tests set SpreadSheetData.entries or VuMarkPicker's static fields by hand, so what a test sees
 * depends on when that shared state is set relative to the waits.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;
using Xunit;
using static GSFU_Demo_Utils;

public class ARTourTests
{
	/// <summary>
	/// GameObject.Find only finds objects that are active in the hierarchy, so this is false both
	/// for a missing name and for a hidden object.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }
	static string SpriteOf(string name) { Sprite s = Play.Get<Image>(name).sprite; return s == null ? null : s.name; }
	static Color[] Points(string name) { return GameObject.Find(name).GetComponentsInChildren<Image>().Select(i => i.color).ToArray(); }

	/// <summary>
	/// Fails unless exactly one point is black, then gives that point's index; a panel on its
	/// second item gives 1.
	/// </summary>
	static int Black(string name)
	{
		Color[] points = Points(name);
		Assert.Single(points, c => c == Color.black);
		return System.Array.IndexOf(points, Color.black);
	}

	/// <summary>
	/// The sheet keeps one item per line in a cell, so each space becomes a line break.
	/// </summary>
	static string Lines(string words) { return words.Replace(' ', '\n'); }
	/// <summary>
	/// Each name becomes the data URL of name.png, while "-" passes through unchanged.
	/// </summary>
	static string Urls(string names) { return string.Join("\n", names.Split(' ').Select(n => n == "-" ? n : Scenes.DataUrl(n + ".png"))); }

	/// <summary>The scene with a sheet of one row (id 7), its marker seen until the entry shows.</summary>
	static VuMarkPicker Row(string areas, string types, string urls, string thumbs)
	{
		Play.Start("ARTour");
		Play.Do("wait 0.1");
		// The row is set after the first 0.1 s of play and before marker 7 is reported, with scale
		// 1 and a zero pose.
		SpreadSheetData.entries = new List<TableEntry> { new TableEntry { id = 7, name = "Test", contentarea = Lines(areas), datatype = Lines(types),
			contenturl = Urls(urls), thumbnailurl = Urls(thumbs), scale = "1", position = "0,0,0", rotation = "0,0,0" } };
		Play.Do("marker 7", "wait 1");
		return Play.Get<VuMarkPicker>("VuMarkPicker");
	}

	[Fact]
	public void SheetLoadsAtStartAndThePickerWaitsForIt()
	{
		// VuMarkPicker's static fields are reset by hand so that an earlier test's sheet or entry
		// cannot satisfy the checks below.
		SpreadSheetData.entries = new List<TableEntry>();
		VuMarkPicker.spriteSheetInitialized = false;
		VuMarkPicker.conEntry = default(VuMarkPicker.ContentEntry);
		Play.Start("ARTour");
		Play.Do("marker 1");
		// The sheet already holds ids 1 to 3 with no simulated time passed, but the picker has not
		// filled conEntry yet, so its areas are still null.
		Assert.Equal(new[] { 1, 2, 3 }, SpreadSheetData.entries.Select(e => e.id));
		Assert.Equal(new[] { "img", "img", "panimg", "video", "v360" }, SpreadSheetData.GetDatatypes(1));
		Assert.Null(VuMarkPicker.conEntry.areas);
		Play.Do("wait 1");
		Assert.Equal(1, VuMarkPicker.conEntry.id);
		Assert.Equal("apartment-plan", SpriteOf("TopPanel"));
	}

	[Fact]
	public void MarkerFillsThePanelFromItsEntryOnce()
	{
		Play.Start("ARTour");
		Play.Do("wait 0.1", "marker 1");
		Transform panel = GameObject.Find("Panel").transform;
		// Right after the marker the panel's scale is still near zero. After 3 s it has reached
		// entry 1's scale of 3.5, a position of (0,1,0) and a 90 degree tilt about x.
		Assert.True(panel.localScale.x < 0.1f);
		Play.Do("wait 3");
		Assert.True(panel.localScale == new Vector3(3.5f, 3.5f, 3.5f));
		Assert.True(panel.localPosition == new Vector3(0, 1, 0));
		Assert.True(panel.localRotation == Quaternion.Euler(90, 0, 0));
		// Of the five items, only the video and the v360 item have thumbnails; the three image
		// items give null.
		Assert.Equal(new[] { null, null, null, "apartment-tour-thumb", "apartment-360-thumb" }, VuMarkPicker.conEntry.thumbnailSprites.Select(s => s?.name));
		Assert.Equal(("apartment-plan", "apartment-pano"), (SpriteOf("TopPanel"), SpriteOf("BottomPanel")));
		Assert.Equal((2, 0, 3, 0), (Points("TopNavPoints").Length, Black("TopNavPoints"), Points("BottomNavPoints").Length, Black("BottomNavPoints")));
		Assert.True(Active("TopNext") && Active("TopPrev") && Active("BottomNext") && Active("BottomPrev"));
		Assert.True(Active("360") && Active("Play") && Active("Meka"));
		Assert.False(Active("Pepper") || Active("TopLabel"));

		Play.Do("click TopNext", "wait 1"); // still seen: no reload
		Assert.Equal(("apartment-kitchen", 1), (SpriteOf("TopPanel"), Black("TopNavPoints")));

		// Marker 2's entry has one top item, so the top arrows are hidden, and two bottom items.
		Play.Do("marker 2", "wait 3");
		Assert.True(GameObject.Find("Panel").transform.localScale == new Vector3(7, 7, 7));
		Assert.Equal(("lab-hall", "lab-360-thumb"), (SpriteOf("TopPanel"), SpriteOf("BottomPanel")));
		Assert.Equal((1, 2), (Points("TopNavPoints").Length, Points("BottomNavPoints").Length));
		Assert.False(Active("TopNext") || Active("Meka"));
		Assert.True(Active("BottomNext") && Active("Pepper"));
	}

	[Fact]
	public void PlayShowsPanoramaVideoAnd360AndPresentationRestores()
	{
		Play.Start("ARTour");
		Play.Do("wait 0.1", "marker 1", "wait 1", "click Play");
		Camera cam = Play.Get<Camera>("ARCamera");
		// Playing the first bottom item, a panimg, puts its image into the skybox material's _Tex
		// slot, switches the camera to skybox clearing and hides the AR canvas.
		Assert.Equal("apartment-pano", Play.Get<VuMarkPicker>("VuMarkPicker").panoramaSkyboxMat.GetTexture("_Tex").name);
		Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
		Assert.False(Active("ARCanvas") || Active("SceneButton"));
		Assert.True(Active("PresentationButton"));

		// Leave the presentation, step to the video item and play it: the flat video plays in
		// landscape and the title is hidden.
		Play.Do("click PresentationButton", "click BottomNext", "click Play");
		Assert.Equal(CameraClearFlags.SolidColor, cam.clearFlags);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Active("TitlePanel"));
		VideoPlayer video = Play.Get<VideoPlayer>("VideoPanel");
		Assert.Equal((Scenes.DataUrl("apartment-tour.mp4"), true), (video.url, video.isPlaying));

		// The v360 item plays on the sphere in portrait instead; once the host ends every clip,
		// the sphere is hidden.
		Play.Do("click PresentationButton", "click BottomNext", "click Play");
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.True(Active("TitlePanel"));
		Assert.False(Active("VideoPanel"));
		VideoPlayer sphere = Play.Get<VideoPlayer>("VideoSphere");
		Assert.Equal((Scenes.DataUrl("apartment-360.mp4"), true), (sphere.url, sphere.isPlaying));
		Play.Do("video end");
		Assert.False(Active("VideoSphere"));

		Play.Do("click PresentationButton");
		Assert.True(Active("ARCanvas") && Active("SceneButton"));
		Assert.False(Active("PresentationButton"));
	}

	[Fact]
	public void HintMarkerChildAndTextureCubes()
	{
		// The info text follows the language given to Play.Start; the second start gives none and
		// shows English.
		Play.Start("ARTour", SystemLanguage.German);
		Assert.Equal("Suchen sie im DRABERO nach diesen Markern!", Play.Get<TextMeshProUGUI>("InfoText").text);
		Play.Start("ARTour");
		Assert.Equal("Walk around and search for these markers!", Play.Get<TextMeshProUGUI>("InfoText").text);

		// When two markers are reported in turn, only the scene child named after the last one
		// stays active.
		Play.Do("marker 1", "marker 2");
		Assert.Equal(new[] { "2" }, GameObject.Find("VuMarkScenes").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Transform vuMark = GameObject.Find("VuMark").transform;
		Assert.Equal(new[] { "Apartment", "LocomotionLab", "1", "2", "3" }, vuMark.Cast<Transform>().Select(t => t.GetComponent<Renderer>().material.mainTexture.name));
		Assert.True(vuMark.GetChild(0).position == new Vector3(0, 1, 0));
		// 72 degrees is a fifth of a turn, which places the five children around a unit circle in
		// the xy plane, starting at the top.
		Assert.True(vuMark.GetChild(1).position == new Vector3(Mathf.Sin(72 * Mathf.Deg2Rad), Mathf.Cos(72 * Mathf.Deg2Rad), 0));
	}

	[Fact]
	public void VuforiaInitialisesWhenNeededTogglesAndStaysOneInstance()
	{
		// Clears the static instance and registers a scene whose only object is a manager set to
		// activate on start.
		VuforiaActivityManager.instance = null;
		Host.RegisterScene("vuforia", () => Scenes.Add<VuforiaActivityManager>("Vuforia").activateVuforiaOnStart = true);
		Play.Start("vuforia");
		// The runtime is initialised at start, but the camera behaviour is only switched on a
		// moment later.
		Assert.True(VuforiaRuntime.Instance.HasInitialized);
		Assert.False(VuforiaBehaviour.Instance.enabled);
		Play.Do("wait 0.02");
		Assert.True(VuforiaBehaviour.Instance.enabled);
		Assert.True(VuforiaActivityManager.vuforiaActive);
		VuforiaActivityManager.DeactivateVuforia();
		Assert.False(VuforiaBehaviour.Instance.enabled || VuforiaActivityManager.vuforiaActive);
		VuforiaActivityManager.instance.ActivateVuforiaInst();
		Assert.True(VuforiaBehaviour.Instance.enabled && VuforiaActivityManager.vuforiaActive);

		// Reloading the scene must leave one manager and must not initialise the runtime again:
		// the log line appears once across both loads.
		SceneManager.LoadScene("vuforia");
		Play.Do("wait 0.1");
		Assert.Single(Host.Objects(), g => g.GetComponent<VuforiaActivityManager>() != null);
		Assert.Single(Play.Output.ToString().Split('\n'), l => l == "Vuforia initialised");
	}

	[Fact]
	public void SheetGettersFallBack()
	{
		Play.Start(null);
		SpreadSheetData.entries = new List<TableEntry> {
			new TableEntry { id = 5, scale = "big", position = "1,2", autoplay = "On" },
			new TableEntry { id = 6, scale = "2", position = "0,2,1", autoplay = "on" } };
		// An unparsable scale falls back to one and a two-part position to zero, and "On" counts
		// as false, so only lower-case "on" turns autoplay on.
		Assert.Equal((Vector3.one, Vector3.zero, false), (SpreadSheetData.GetScale(5), SpreadSheetData.GetPosition(5), SpreadSheetData.GetAutoplay(5)));
		Assert.Equal((new Vector3(2, 2, 2), new Vector3(0, 2, 1), true), (SpreadSheetData.GetScale(6), SpreadSheetData.GetPosition(6), SpreadSheetData.GetAutoplay(6)));
		// An id missing from the sheet gives zero vectors, false, an empty name, null areas and a
		// default entry with id 0.
		Assert.Equal((Vector3.zero, Vector3.zero, false, ""), (SpreadSheetData.GetScale(9), SpreadSheetData.GetPosition(9), SpreadSheetData.GetAutoplay(9), SpreadSheetData.GetName(9)));
		Assert.Null(SpreadSheetData.GetContentareas(9));
		Assert.Equal(0, SpreadSheetData.GetEntry(9).id);
	}

	[Fact]
	public void FillListsPutsOnlyTopInTheTopArea()
	{
		// Only the two exact "top" areas go to the top; "bottom", "Top" and "side" all land in the
		// bottom list, in sheet order.
		VuMarkPicker picker = Row("top bottom Top side top", "video video video video video", "a b c d e", "- - - - -");
		Assert.Equal(2, Points("TopNavPoints").Length);
		Assert.Equal(new[] { "b", "c", "d" }.Select(n => Scenes.DataUrl(n + ".png")), picker.bottomList.Select(c => c.GetContentURL()));
	}

	[Fact]
	public void NextAndPrevWrapAtBothEndsAndSymbolsFollowTheType()
	{
		Row("top top top bottom bottom bottom bottom", "img img img img panimg video v360",
			"apartment-plan apartment-kitchen lab-hall lab-robot apartment-pano tour tour360", "- - - - - apartment-tour-thumb apartment-360-thumb");
		// From index 0, Prev wraps to the last top item, 2, and Next from there wraps back to 0.
		Play.Do("click TopPrev");
		Assert.Equal(("lab-hall", 2), (SpriteOf("TopPanel"), Black("TopNavPoints")));
		Play.Do("click TopNext");
		Assert.Equal(("apartment-plan", 0), (SpriteOf("TopPanel"), Black("TopNavPoints")));

		// Each row is one bottom step. An img shows neither symbol, panimg and v360 show both, and
		// video shows only Play. Stepping past item 3 wraps to 0, and stepping back from 0 returns
		// to 3.
		foreach (var (click, sprite, threesixty, play, point) in new[] {
			(null, "lab-robot", false, false, 0),
			("BottomNext", "apartment-pano", true, true, 1),
			("BottomNext", "apartment-tour-thumb", false, true, 2),
			("BottomNext", "apartment-360-thumb", true, true, 3),
			("BottomNext", "lab-robot", false, false, 0),
			("BottomPrev", "apartment-360-thumb", true, true, 3) })
		{
			if (click != null) Play.Do("click " + click);
			Assert.Equal((sprite, threesixty, play, point), (SpriteOf("BottomPanel"), Active("360"), Active("Play"), Black("BottomNavPoints")));
		}
	}
}
