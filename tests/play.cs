using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player does, through the example's own commands.
static class play {
	public static void start(int seed = 1) {
		engineHost.seed(seed);
		ludoScenes.start();
	}

	public static void run(params string[] lines) {
		foreach (string line in lines) ludoScenes.command(line, TextWriter.Null);
	}

	// Picks a variant and an opponent count in the menu and waits for "game0".
	public static void match(int variant, int opponents, int seed = 1) {
		start(seed);
		run("press MainMenu PickAGame 501", "press MainMenu PickAGame " + variant, "press MainMenu PickAGame " + (1000 + opponents), "wait 3.6");
	}

	public static diceBrain die {
		get { return GameObject.Find("DiceWrp").GetComponent<diceBrain>(); }
	}

	public static string dieColor {
		get { return GameObject.Find("DicePoint1").GetComponent<Renderer>().material.name; }
	}

	// The human's roll with this face, up to the moment the game has it.
	public static void roll(int face) {
		die.cheatRoll = face;
		run("click DiceWrp", "wait 2.4");
	}

	// Lets the bots roll these faces, one a roll, as long as it takes them.
	public static void botRolls(params int[] faces) {
		foreach (int face in faces) {
			for (int i = 0; i < 200 && !die.isRolling; i++) run("wait 0.1");
			die.cheatRoll = face;
			for (int i = 0; i < 200 && die.isRolling; i++) run("wait 0.1");
		}
	}

	public static playerScript token(string name) {
		return GameObject.Find(name).GetComponent<playerScript>();
	}

	public static string at(string name) {
		return ludoScenes.where(name);
	}

	public static string text(string name) {
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static int count(string line) {
		return engineHost.log.Count(l => l == line);
	}

	public static void noErrors() {
		Assert.DoesNotContain(engineHost.log, l => l.StartsWith("error"));
	}
}
