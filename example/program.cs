// Starts in "mainMenu" and reads one command a line from standard input until it ends; an optional
// first argument seeds Random for a repeatable game.
using UnityEngine;

public static class program {
	public static void Main(string[] args) {
		if (args.Length > 0) engineHost.seed(int.Parse(args[0]));
		engineHost.onLog = line => System.Console.WriteLine(line);
		ludoScenes.start();
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			System.Console.WriteLine("> " + line);
			ludoScenes.command(line, System.Console.Out);
		}
	}
}
