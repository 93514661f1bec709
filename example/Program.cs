// The program's start: does Unity's part for the scripts on the console. Options: --lang de|en.
// Reads one typed command a line from standard input (see README) until quit or end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int lang = Array.IndexOf(args, "--lang");
		Game.Boot(lang >= 0 && lang + 1 < args.Length ? Game.Language(args[lang + 1]) : (SystemLanguage?)null);
		Host.LoadScene("splash");
		Host.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			if (!Commands.Execute(line)) break;
		}
	}
}

public static class Game
{
	/// <summary>Registers the scenes, starts the local web server and sets the system language.</summary>
	public static void Boot(SystemLanguage? language)
	{
		Application.language = language;
		Scenes.RegisterAll();
		LocalWebServer.Start();
	}

	public static SystemLanguage Language(string code)
	{
		return code.StartsWith("de") ? SystemLanguage.German : SystemLanguage.English;
	}
}
