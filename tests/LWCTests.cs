/*
 * Drives LWCscene through the Play harness and checks the avatars built from participant rows:
 * their meshes, materials and info texts, their spots on a radius-19 sphere facing the player, tap
 * focus and return, and how drag and gyro turn the view. The helpers at the top read an avatar's
 * children by hierarchy path. Load writes the rows to a temporary CSV, loads the scene and points
 * the AvatarInstantiator at the file before the first wait. Tests that seed UnityEngine.Random run
 * on a fixed random sequence, so their index-based asserts see the same results each run.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LWCTests
{
	/// <summary>
	/// The order follows Host.Objects, and the tests that index a[0], a[1] and a[2] rely on it.
	/// </summary>
	static GameObject[] Avatars() { return Host.Objects().Where(g => g.name == "Avatar(Clone)").ToArray(); }
	/// <summary>
	/// Transform.Find returns null for a missing path, so a wrong path throws a
	/// NullReferenceException here instead of yielding empty text.
	/// </summary>
	static string Text(GameObject a, string path) { return a.transform.Find(path).GetComponent<Text>().text; }
	static string Info(GameObject a, string field) { return Text(a, "Infobox/Mask/BackgroundPanel/" + field); }
	static string Mesh(GameObject a, string part) { return a.transform.Find(part).GetComponent<MeshFilter>().mesh.name; }
	static string Mat(GameObject a, string part) { return a.transform.Find(part).GetComponent<Renderer>().material.name; }
	/// <summary>
	/// An avatar counts as placed when its distance from the world origin is 19 within 0.01; for
	/// example, (0, 19, 0) passes. The tests use this to tell placed avatars from unplaced ones.
	/// </summary>
	static bool Placed(GameObject a) { return Math.Abs(a.transform.position.magnitude - 19) < 0.01f; }

	/// <summary>LWCscene with the participant list read from a file of these rows.</summary>
	static GameObject[] Load(params string[] rows)
	{
		// The GUID gives each call its own file name, so rows from another run cannot be picked
		// up.
		string file = Path.Combine(Path.GetTempPath(), "lwc-" + Guid.NewGuid() + ".csv");
		File.WriteAllText(file, string.Join("\n", rows));
		// With a null scene, Start only resets, boots and steps, so the URL below can be set after
		// the scene loads and before the wait lets it be read.
		Play.Start(null);
		Host.LoadScene("LWCscene");
		// AbsoluteUri turns the temporary path into a file URI for the instantiator's url field.
		Play.Get<AvatarInstantiator>("AvatarInstantiator").url = new Uri(file).AbsoluteUri;
		Play.Do("wait 0.1");
		// The file is removed only after the wait, because the avatars returned next come from
		// reading it.
		File.Delete(file);
		return Avatars();
	}

	[Fact]
	public void UsableRowsBecomeAvatarsAroundThePlayer()
	{
		UnityEngine.Random.InitState(1);
		Play.Start("LWCscene");
		Play.Do("wait 0.1");
		GameObject[] a = Avatars();
		Assert.Equal(3, a.Length);
		// Hair and body meshes, then the hair, body, head and hand materials; head and hand are
		// expected to share one skin material.
		Assert.Equal(new[] { "hair4", "body3", "HairColor1", "BodyColor4", "Teint2", "Teint2" },
			new[] { Mesh(a[0], "Haare"), Mesh(a[0], "Koerper"), Mat(a[0], "Haare"), Mat(a[0], "Koerper"), Mat(a[0], "Kopf"), Mat(a[0], "Hand2") });
		Assert.True(a[0].transform.Find("Brille").gameObject.activeSelf);
		// Fields are joined with '|', and the Focus text itself contains ' | ', so it appears as
		// three parts in the expected string.
		Assert.Equal("Dr. Anna|Berger|Nordlicht GmbH|Cloud | Mobile | Data|Teamgeist, Kaffee|Berger",
			string.Join("|", Info(a[0], "Name"), Info(a[0], "Surname"), Info(a[0], "Company"), Info(a[0], "Focus"), Info(a[0], "DraberoMeans"), Text(a[0], "Plattform/Surname/Text")));
		// The second avatar shows the anonymous placeholder texts in its company field and on its
		// plate, and it has no glasses.
		Assert.Equal("Anonym|Anonymer Teilnehmer", Info(a[1], "Company") + "|" + Text(a[1], "Plattform/Surname/Text"));
		Assert.False(a[1].transform.Find("Brille").gameObject.activeSelf);
		Assert.Equal("Müller", Text(a[2], "Plattform/Surname/Text"));
		Vector3 player = GameObject.Find("Player").transform.position;
		foreach (GameObject g in a)
		{
			Assert.True(Placed(g));
			// Moving 19 units along the avatar's forward from its position lands on the player, so
			// each avatar faces the player from 19 away.
			Assert.True(Vector3.Distance(g.transform.position + g.transform.forward * 19, player) < 0.01f);
		}
		Assert.Contains("unsuited: 3 , with size: 5", Play.Output.ToString());
		Assert.Contains("code is too small! SKIPPED!", Play.Output.ToString());
	}

	[Fact]
	public void TapFocusesAnAvatarOthersWaitSecondTapSendsItBack()
	{
		UnityEngine.Random.InitState(2);
		Play.Start("LWCscene");
		Play.Do("wait 0.1");
		GameObject[] a = Avatars();
		Vector3 home = a[0].transform.position, other = a[1].transform.position;
		Quaternion turn = a[0].transform.rotation;
		RectTransform mask = a[0].transform.Find("Infobox/Mask").GetComponent<RectTransform>();
		Assert.False(mask.gameObject.activeSelf);
		// The first avatar is tapped and given 1.2 s to move; then a second avatar is tapped. That
		// avatar's unchanged position below shows the second tap does not pull it away while
		// another avatar is focused.
		Play.Do("tap Avatar(Clone) 1", "wait 1.2", "tap Avatar(Clone) 2", "wait 1.2");
		// While focused, the avatar sits under the Camera at a fixed local offset, so it stays in
		// view.
		Assert.Equal("Camera", a[0].transform.parent.name);
		Assert.True(Vector3.Distance(a[0].transform.localPosition, new Vector3(-0.8f, -1, 8.3f)) < 0.01f);
		Assert.True(mask.gameObject.activeSelf);
		Assert.Equal(220, mask.sizeDelta.y, 1);
		Assert.Equal(other, a[1].transform.position);
		// A further tap on the focused avatar reparents it under LWC and restores the world
		// position and rotation captured before the first tap.
		Play.Do("tap Avatar(Clone) 1", "wait 1.2");
		Assert.Equal("LWC", a[0].transform.parent.name);
		Assert.True(Vector3.Distance(a[0].transform.position, home) < 0.01f);
		Assert.True(Quaternion.Angle(a[0].transform.rotation, turn) < 0.1f);
		Assert.False(mask.gameObject.activeSelf);
	}

	[Fact]
	public void DragTurnsTheContainerGermanTextBackgroundAndGyro()
	{
		Play.Start("LWCscene", SystemLanguage.German);
		Assert.StartsWith("Hier sehen Sie", Play.Get<TextMeshProUGUI>("InfoText").text);
		Transform container = GameObject.Find("CameraContainer").transform;
		// A drag of (200, -100) gives (-5, -10, 0), which is x = dy / 20 and y = -dx / 20 degrees.
		Play.Do("drag 200 -100");
		Assert.True(Quaternion.Angle(container.localRotation, Quaternion.Euler(-5, -10, 0)) < 0.01f);
		// Another -1000 vertical drag would add -50 to reach -55, but x stops at -20, so the tilt
		// is clamped while y stays at -10.
		Play.Do("drag 0 -1000");
		Assert.True(Quaternion.Angle(container.localRotation, Quaternion.Euler(-20, -10, 0)) < 0.01f);
		RawImage background = Play.Get<RawImage>("Background");
		Assert.IsType<WebCamTexture>(background.texture);
		// 607.5 is 1080 divided by 16/9, the height of a 1080-wide 16:9 image.
		Assert.Equal(new Vector2(1080, 607.5f), background.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(16 / 9f, background.GetComponent<AspectRatioFitter>().aspectRatio, 3);
		// The expected CameraParent rotation differs from the raw attitude, so this one sample
		// fixes how the gyro reading is converted.
		Input.gyro.attitude = Quaternion.Euler(10, 30, 0);
		Play.Do("wait 0.02");
		Assert.True(Quaternion.Angle(GameObject.Find("CameraParent").transform.localRotation, Quaternion.Euler(-10, -120, 0)) < 0.01f);
	}

	/// <summary>
	/// In these rows the code '1-0-0-0-1-0' gives hair2 and body2, so hair is (first + 1) mod 17
	/// and body is (fifth + 1) mod 8: 16 and 7 wrap to hair0 and body0, and 15 and 6 give hair16
	/// and body7. A dash code in the ninth field wins over the last field. Dropping the trailing
	/// comma or writing 'On' gives the anonymous texts.
	/// </summary>
	[Theory]
	[InlineData("h,,MÃ¼ller,JÃ¶rg,Ã¤Ã¶Ã„ÃœÃ–ÃŸ,e,on,A<<B,D,0,0,1-0-0-0-1-0,", "Müller|Jörg|äöÄÜÖß|A | B|hair2|body2")]
	[InlineData("h,,Roth,Eva,C,e,on,A,D,0,0,1-0-0-0-1-0", "Anonymer Teilnehmer|Anonym|Anonym|Anonym|hair2|body2")]
	[InlineData("h,,Roth,Eva,C,e,On,A,D,0,0,1-0-0-0-1-0,", "Anonymer Teilnehmer|Anonym|Anonym|Anonym|hair2|body2")]
	[InlineData("h,,Roth,Eva,C,e,on,A,4-0-0-0-2-0,0,0,none,9-0-0-0-0-0", "Roth|Eva|C|A|hair5|body3")]
	[InlineData("h,,Roth,Eva,C,e,on,A,D,0,0,16-0-0-0-7-0,", "Roth|Eva|C|A|hair0|body0")]
	[InlineData("h,,Roth,Eva,C,e,on,A,D,0,0,15-0-0-0-6-0,", "Roth|Eva|C|A|hair16|body7")]
	public void Rows_GiveTextsAndMeshes(string row, string expected)
	{
		// Single throws unless exactly one avatar exists, so every row here, including the
		// anonymous ones, must yield one placed avatar.
		GameObject a = Load(row).Single();
		Assert.True(Placed(a));
		Assert.Equal(expected, string.Join("|", Text(a, "Plattform/Surname/Text"), Info(a, "Name"), Info(a, "Company"), Info(a, "Focus"), Mesh(a, "Haare"), Mesh(a, "Koerper")));
	}

	[Fact]
	public void Rows_ShortBadCodeOrColourOutOfRangeAreSkipped()
	{
		// The rows are: one with only 11 fields, one with 5 in the second code slot, one with a
		// non-number, one with only three code parts, and one valid row. The valid row's 4 in that
		// slot shows 4 is still in range while 5 fails.
		GameObject[] a = Load("h,,Kurz,Karl,C,e,on,A,D,0,0", "h,,Roth,Eva,C,e,on,A,D,0,0,0-5-0-0-0-0,", "h,,Roth,Eva,C,e,on,A,D,0,0,0-0-0-0-x-0,", "h,,Roth,Eva,C,e,on,A,D,0,0,1-2-3,", "h,,Gut,Ina,C,e,on,A,D,0,0,0-4-4-6-0-1,");
		string log = Play.Output.ToString();
		Assert.Contains("unsuited: 0 , with size: 11", log);
		Assert.Contains("avatar could not be created for user: 0 | error: System.IndexOutOfRangeException", log);
		Assert.Contains("avatar could not be created for user: 1 | error: System.FormatException", log);
		Assert.Contains("code is too small! SKIPPED!", log);
		// Skipped rows may leave unplaced avatars, so the surnames are compared only for avatars
		// that pass Placed.
		Assert.Equal(new[] { "Gut" }, a.Where(Placed).Select(g => Text(g, "Plattform/Surname/Text")));
	}

	[Fact]
	public void Spots_OnlyWithinTheHeightBandAreUsed()
	{
		// From 300 identical rows only 280 spots fit in the y band of -8.7 to 8.7 on the sphere,
		// so 20 avatars stay unplaced and no two placed ones share a position.
		GameObject[] a = Load(Enumerable.Repeat("h,,Roth,Eva,C,e,on,A,D,0,0,0-0-0-0-0-0,", 300).ToArray());
		GameObject[] placed = a.Where(Placed).ToArray();
		Assert.Equal(280, placed.Length);
		Assert.Equal(280, placed.Select(g => g.transform.position.ToString()).Distinct().Count());
		Assert.All(placed, g => Assert.InRange(g.transform.position.y, -8.7f, 8.7f));
	}

	[Fact]
	public void Focus_CameraTurnsMeanwhileBackStillReturnsToTheWorldPose()
	{
		UnityEngine.Random.InitState(3);
		Transform t = Load("h,,A,A,C,e,on,A,D,0,0,0-0-0-0-0-0,").Single().transform;
		Vector3 home = t.position;
		Quaternion turn = t.rotation;
		// Dragging and turning the gyro while the avatar is focused moves the camera, so the
		// avatar keeps its camera-local offset while its world position drifts by more than a
		// unit.
		Play.Do("tap Avatar(Clone)", "wait 1.2", "drag 700 -150");
		Input.gyro.attitude = Quaternion.Euler(20, 200, 10);
		Play.Do("wait 0.1");
		Assert.True(Vector3.Distance(t.localPosition, new Vector3(-0.8f, -1, 8.3f)) < 0.01f);
		Assert.True(Vector3.Distance(t.position, home) > 1);
		// The return tap must still restore the world pose recorded before focusing, not one
		// derived from the moved camera.
		Play.Do("tap Avatar(Clone)", "wait 1.2");
		Assert.True(Vector3.Distance(t.position, home) < 0.01f);
		Assert.True(Quaternion.Angle(t.rotation, turn) < 0.1f);
	}
}
