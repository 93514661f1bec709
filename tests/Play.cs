using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's host as the program does, in a fresh world, and keeps what it prints.
/// </summary>
public static class Play
{
	public static StringWriter Output = new StringWriter();

	public static void Start(string scene, SystemLanguage language = SystemLanguage.English)
	{
		Host.Reset();
		BackButton.currentBackButtonAction = "quit";
		Output = new StringWriter();
		Host.Out = Output;
		Game.Boot(language);
		if (scene != null) Host.LoadScene(scene);
		Host.Step();
	}

	/// <summary>Runs typed commands, one a line, as the example reads them.</summary>
	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Execute(line);
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
