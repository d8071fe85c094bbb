/*
 * Drives the main menu through the `play` helper's commands and checks its results: picking a
 * variant and opponent count, the random pick, the rules pages and the options panel. Each test
 * starts a fresh run, presses menu buttons by their ids, and asserts on panels, `gameDataScript`
 * fields, shown text and the `engineHost` log.
 */
using UnityEngine;
using Xunit;

public class menuTests {
	static gameDataScript gameData {
		// This looks the object up again on every read, so no reference from an earlier
		// `play.start` is kept.
		get { return GameObject.Find("GameData").GetComponent<gameDataScript>(); }
	}

	[Fact]
	public void choosingAGameStoresItAndLoadsTheMatch() {
		play.start();
		play.run("press MainMenu PickAGame 501", "press MainMenu PickAGame 100");
		Assert.Null(GameObject.Find("GameSelPanel"));
		// The first entry is unused, so `names[v]` matches game ids 1 to 8 directly.
		string[] names = { "", "Classic Ludo", "Classic Fast Start", "Classic EZ Rules", "Classic: Timed Score", "One Cube Blitz", "Deathmatch", "Minefield", "Battlefield" };
		for (int v = 1; v <= 8; v++) {
			play.run("press MainMenu PickAGame 501", "press MainMenu PickAGame " + v);
			Assert.Equal(v, gameData.gdscr_MainGameId);
			Assert.Equal(names[v], play.text("openentSelectorLabelTxt1"));
			play.run("press MainMenu PickAGame 101");
			Assert.Null(GameObject.Find("OponSelPanel"));
		}
		// 1003 sets three opponents, the same 1000 plus count that `play.match` uses.
		play.run("press MainMenu PickAGame 501", "press MainMenu PickAGame 1", "press MainMenu PickAGame 1003");
		Assert.Equal(3, gameData.gdscr_NrOfOpponents);
		Assert.NotNull(GameObject.Find("LoadingScreen"));
		// The 3.4 and 0.2 waits add up to the 3.6 that `play.match` waits: the menu is still there
		// after 3.4, and "game0" is logged only after the extra 0.2.
		play.run("wait 3.4");
		Assert.NotNull(GameObject.Find("MainMenu"));
		play.run("wait 0.2");
		Assert.Contains("scene game0", engineHost.log);
		foreach (string c in ludoScenes.colors) Assert.Equal("base", play.at("plr" + c + "1"));
		play.noErrors();

		// With one opponent, the red and green tokens are not placed, so `at` returns null for
		// them.
		play.match(8, 1);
		Assert.Equal("base", play.at("plrOrange1"));
		Assert.Null(play.at("plrRed1"));
		Assert.Null(play.at("plrGreen1"));
		play.noErrors();
	}

	[Fact]
	public void randomGamePicksAVariantAndOpponents() {
		// Each seed restarts; the random pick must stay within variants 1 to 7 and 1 to 3
		// opponents.
		for (int seed = 1; seed <= 30; seed++) {
			play.start(seed);
			play.run("press MainMenu PickAGame 502");
			Assert.InRange(gameData.gdscr_MainGameId, 1, 7);
			Assert.InRange(gameData.gdscr_NrOfOpponents, 1, 3);
			Assert.NotNull(GameObject.Find("LoadingScreen"));
		}
		play.run("wait 3.6");
		Assert.NotNull(GameObject.Find("LUDOBRAIN"));
		play.noErrors();
	}

	[Fact]
	public void rulesShowEachVariantsText() {
		play.start();
		play.run("press MainMenu PickAGame 503");
		string[] titles = { "Classic Ludo Cubes Rules", "Fast Start Ludo", "Easy Rules Ludo", "Timed Score Ludo", "(One Cube) Blitz", "Deathmatch Ludo", "Minefield Ludo" };
		for (int i = 0; i < 7; i++) {
			play.run("press MainMenu GameRulesClicks " + (301 + i));
			Assert.Contains(titles[i], play.text("RulesLabelMainTxt"));
		}
		play.run("press MainMenu GameRulesClicks 300");
		Assert.Null(GameObject.Find("RulesPanel"));
		play.noErrors();
	}

	[Fact]
	public void optionsToggleSoundAndOpenAddresses() {
		play.start();
		play.run("press MainMenu PickAGame 504", "press MainMenu OptionsClicks 1");
		Assert.Null(GameObject.Find("OptionsPanel"));
		int clicks = play.count("sound sndGuiClick");
		// While sound is off, these two presses add no click.
		play.run("press MainMenu PickAGame 501", "press MainMenu PickAGame 100");
		Assert.Equal(clicks, play.count("sound sndGuiClick"));
		play.run("press MainMenu PickAGame 504", "press MainMenu OptionsClicks 1", "press MainMenu PickAGame 501");
		// These three presses add two clicks, so the second toggle turned sound back on.
		Assert.Equal(clicks + 2, play.count("sound sndGuiClick"));
		play.run("press MainMenu PickAGame 504", "press MainMenu OptionsClicks 3", "press MainMenu PickAGame 504", "press MainMenu OptionsClicks 4", "press MainMenu CandyBlitzClick");
		Assert.Equal(2, play.count("url https://store.example/developer"));
		Assert.Equal(1, play.count("url https://store.example/apps/candyblitz"));
		foreach (int close in new[] { 100, 2 }) {
			play.run("press MainMenu PickAGame 504", "press MainMenu OptionsClicks " + close);
			Assert.Null(GameObject.Find("OptionsPanel"));
		}
		play.noErrors();
	}
}
