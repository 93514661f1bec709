/*
 * Builds the LWC scene: registers the Avatar prefab, fills an inactive Meshes object with 17 hair
 * and 8 body meshes, and nests the camera under the player. It then hands the AvatarInstantiator
 * the participants.csv URL, the meshes, the player and three material arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void LWC()
	{
		Resources.Register("Avatar", Host.Prefab(Avatar));
		GameObject meshes = Obj("Meshes", null, false);
		Models(Obj("HairModels", meshes.transform).transform, "hair", 17);
		Models(Obj("BodyModels", meshes.transform).transform, "body", 8);
		Obj("LWC");
		LWCSwipe swipe = Add<LWCSwipe>("Player");
		swipe.cameraContainer = Obj("CameraContainer", swipe.transform).transform;
		// The camera sits under the player as Player/CameraContainer/CameraParent/Camera.
		CameraController cam = Add<CameraController>("Camera", Obj("CameraParent", swipe.cameraContainer).transform);
		cam.gameObject.AddComponent<Camera>();
		Transform canvas = Obj("Canvas", null, true, typeof(Canvas)).transform;
		// Background gets a RectTransform and AspectRatioFitter before the RawImage is added and
		// handed to the camera controller.
		cam.background = Obj("Background", canvas, true, typeof(RectTransform), typeof(AspectRatioFitter)).AddComponent<RawImage>();
		Add<LWCLocalizationManager>("LWCLocalizationManager").info = Tmp("InfoText", canvas);
		AvatarInstantiator ai = Add<AvatarInstantiator>("AvatarInstantiator");
		ai.url = DataUrl("participants.csv");
		ai.meshes = meshes;
		ai.player = swipe.gameObject;
		// Mats("HairColor", 5) yields materials HairColor0 to HairColor4.
		ai.hairColors = Mats("HairColor", 5);
		ai.bodyColors = Mats("BodyColor", 7);
		ai.teintColors = Mats("Teint", 5);
		Add<BackButton>("BackButton");
		Add<ScenesController>("ScenesController");
	}

	static void Models(Transform parent, string name, int n)
	{
		// Children are named by index alone: Models(parent, "body", 8) makes children 0 to 7 with
		// meshes body0 to body7.
		for (int i = 0; i < n; i++) Add<MeshFilter>(i.ToString(), parent).mesh = new Mesh { name = name + i };
	}

	static Material[] Mats(string name, int n)
	{
		Material[] m = new Material[n];
		for (int i = 0; i < n; i++) m[i] = Mat(name + i);
		return m;
	}

	static GameObject Avatar()
	{
		GameObject a = Obj("Avatar", null, true, typeof(AvatarController));
		Obj("Haare", a.transform, true, typeof(MeshFilter), typeof(MeshRenderer));
		Obj("Koerper", a.transform, true, typeof(MeshFilter), typeof(MeshRenderer));
		foreach (string part in new[] { "Kopf", "Hand1", "Hand2" }) Add<MeshRenderer>(part, a.transform);
		Obj("Brille", a.transform);
		RectTransform box = Add<RectTransform>("Infobox", a.transform);
		box.sizeDelta = new Vector2(300, 220);
		// The Mask is 300×40 inside the 300×220 Infobox.
		RectTransform mask = Obj("Mask", box, true, typeof(RectTransform), typeof(Mask)).GetComponent<RectTransform>();
		mask.sizeDelta = new Vector2(300, 40);
		Transform panel = Obj("BackgroundPanel", mask).transform;
		foreach (string f in new[] { "Name", "Surname", "Company", "Focus", "DraberoMeans" }) Add<Text>(f, panel);
		// This Surname is a second object of that name, under Plattform, apart from the Text named
		// Surname in the panel.
		Add<Text>("Text", Obj("Surname", Obj("Plattform", a.transform).transform).transform);
		return a;
	}
}
