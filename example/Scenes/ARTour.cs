/*
 * Builds the AR tour scene: a sheet connector pointed at the local data server, a camera, the
 * VuMarkPicker with its top and bottom panels, labels, navigation buttons and nav-point prefab, a
 * PlayButton wired to the picker, camera and video objects, and three inactive marker holders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
	static void ARTour()
	{
		// The connector fetches sheet.json from the local server.
		Add<CloudConnectorCore>("CloudConnector").webServiceUrl = DataUrl("sheet.json");
		Add<SpreadSheetData>("SpreadSheetData");
		Camera cam = Add<Camera>("ARCamera");
		ScenesController scenes = Add<ScenesController>("ScenesController");
		Add<BackButton>("BackButton");

		VuMarkPicker picker = Add<VuMarkPicker>("VuMarkPicker");
		picker.ARCanvas = Add<Canvas>("ARCanvas");
		picker.panel = Obj("Panel", picker.ARCanvas.transform).transform;
		picker.topPanel = Obj("TopPanel", picker.panel, true, typeof(Image));
		picker.bottomPanel = Obj("BottomPanel", picker.panel, true, typeof(Image));
		Transform top = picker.topPanel.transform, bottom = picker.bottomPanel.transform;
		picker.topLbl = Obj("TopLabel", top);
		picker.bottomLbl = Obj("BottomLabel", bottom);
		// The four navigation buttons start inactive and call the picker's own next and previous
		// methods.
		picker.topNextBt = Button("TopNext", top, picker.nextTop, false);
		picker.topPrevBt = Button("TopPrev", top, picker.prevTop, false);
		picker.botNextBt = Button("BottomNext", bottom, picker.nextBot, false);
		picker.botPrevBt = Button("BottomPrev", bottom, picker.prevBot, false);
		picker.topNavPoints = Obj("TopNavPoints", top).transform;
		picker.bottomNavPoints = Obj("BottomNavPoints", bottom).transform;
		picker.threesixtyImg = Obj("360", bottom, false, typeof(Image));
		picker.navPointPrefab = Host.Prefab(() => Obj("NavPoint", null, true, typeof(Image)));
		// The prefab's Image is tinted with the picker's orange right after it is built.
		picker.navPointPrefab.GetComponent<Image>().color = picker.orange;
		picker.meka = Obj("Meka", null, false);
		picker.pepper = Obj("Pepper", null, false);
		picker.panoramaSkyboxMat = Mat("PanoramaSkybox");

		PlayButton play = Add<PlayButton>("PlayButton");
		play.vuMarkPicker = picker;
		play.cam = cam;
		play.arCanvas = picker.ARCanvas.gameObject;
		// play is created first because play.VideoBtClick binds to that instance when the listener
		// delegate is made.
		picker.playButton = Button("Play", bottom, play.VideoBtClick, false).gameObject;
		play.videoSphere = Obj("VideoSphere", null, false, typeof(VideoPlayer));
		Transform ui = Add<Canvas>("UICanvas").transform;
		play.videoPanel = Obj("VideoPanel", ui, false, typeof(VideoPlayer));
		play.titlePanel = Obj("TitlePanel", ui);
		play.sceneBt = Button("SceneButton", ui, scenes.backToMainScene).gameObject;
		Button present = Button("PresentationButton", ui, null, false);
		present.gameObject.AddComponent<PresentationButton>().pb = play;
		// Button got no listener, so PresentationButton is added to the same object and its Click
		// is hooked up afterwards.
		present.onClick.AddListener(present.GetComponent<PresentationButton>().Click);
		play.presentationBt = present.gameObject;
		Add<ARLocalizationManager>("ARLocalizationManager").info = Tmp("InfoText", play.titlePanel.transform);

		Transform markers = Add<VuMarkIDToScene>("VuMarkScenes").transform;
		// Marker holders "1", "2" and "3" are children of VuMarkScenes and start inactive.
		foreach (string id in new[] { "1", "2", "3" }) Obj(id, markers, false);
		Obj("VuMark", null, true, typeof(MeshRenderer));
		LoadContent content = Add<LoadContent>("LoadContent");
		// Each name in content.Textures gets a 4×4 texture registered under "Textures/" plus that
		// name.
		foreach (string name in content.Textures) Resources.Register("Textures/" + name, new Texture2D(4, 4) { name = name });
	}
}
