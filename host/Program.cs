// The start: stands in for the Unity player. Registers the scene set-ups, loads scene 0 and runs one typed
// command a line (see README.md) until quit or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main() {
		Engine.SceneLoaded += index => Console.WriteLine("-- scene " + index + " --");
		Scenes.Register();
		Engine.LoadScene(0);
		Commands.Settle();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Commands.Execute(line)) {
				break;
			}
		}
		PlayerPrefs.Save();
	}
}
