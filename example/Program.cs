// The start: plays the Unity engine's part for the game's scripts. It builds the scene, runs its
// first frame, then reads one command a line from standard input (see README.md) and prints what
// each changed on the screen and what was logged.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The player's profile lives in this file between runs; deleting it starts a new player.
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "sniper-prefs.txt");
		GameScene scene = new GameScene();
		Console.Write(scene.Run("wait 0"));
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) {
				Console.WriteLine("> " + line);
				Console.Write(scene.Run(line));
			}
		}
	}
}
