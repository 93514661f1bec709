/*
 * Builds the splash scene: a HandleSplash whose inactive StartButton calls startScanning.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Splash()
	{
		HandleSplash splash = Add<HandleSplash>("Splash");
		splash.startButton = Button("StartButton", splash.transform, splash.startScanning, false).gameObject;
	}
}
