// The scenes the example builds: only the objects the scripts look up or are wired to, with their
// fields and button listeners set as the inspector would. Each scene is in a file of its own.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("splash", Splash);
		Host.RegisterScene("LWCscene", LWC);
		Host.RegisterScene("main", MainScene);
		Host.RegisterScene("registration", Registration);
		Host.RegisterScene("ARTour", ARTour);
	}

	/// <summary>Panels that cover the whole screen: while one shows a raycast-target image, what lies under it takes no clicks.</summary>
	public static readonly HashSet<GameObject> Covering = new HashSet<GameObject>();

	/// <summary>A URL on this machine's local web server for a file under stubs/data.</summary>
	public static string DataUrl(string file) { return LocalWebServer.BaseUrl + file; }

	public static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
	{
		Button b = Add<Button>(name, parent, active);
		b.gameObject.AddComponent<Image>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static TextMeshProUGUI Tmp(string name, Transform parent) { return Add<TextMeshProUGUI>(name, parent); }

	public static Material Mat(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

	public static Sprite Blank(string name) { return Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), Vector2.zero); }
}
