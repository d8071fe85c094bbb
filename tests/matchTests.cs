/*
 * xUnit tests that play whole matches through the play helper and check the board, texts, log
 * lines and die, variant by variant. Each test starts with play.match, fixes dice results with
 * play.roll and play.botRolls, and moves time on with play.run lines in the host's command
 * language; most finish with play.noErrors. Places are checked in the same terms that
 * ludoScenes.where gives: "base", "hidden", a square's name or null. Route positions follow Blue's
 * route from mWayPoint1 and Orange's from mWayPoint25.
 */
using UnityEngine;
using Xunit;

public class matchTests {
	/// <summary>
	/// The start squares of Blue, Red, Orange and Green, in the order of ludoScenes.colors; each is
	/// square(12c + 1) on the built track.
	/// </summary>
	static readonly string[] startSquares = { "mWayPoint1", "mWayPoint13", "mWayPoint25", "mWayPoint37" };

	[Fact]
	public void eachVariantSetsUpItsBoard() {
		// Indexed by variant 1 to 8, with the empty first entries keeping index and variant number
		// in line. Variants 2 and 3 share the Classic label and blue rails with 1, and 7 and 8
		// share the Battles label and grey rails.
		string[] names = { "", "Classic Ludo", "Classic Fast Start", "Classic EZ Rules", "Timed Score", "One Cube Blitz", "Deathmatch", "Minefield", "Battlefield" };
		string[] labels = { "", "Classic", "Classic", "Classic", "Timed", "Blitz", "Death", "Battles", "Battles" };
		string[] rails = { "", "railBlue", "railBlue", "railBlue", "railGreen", "railRed", "railRed", "railGrey", "railGrey" };
		for (int v = 1; v <= 8; v++) {
			play.match(v, 3);
			Assert.Equal(v == 4 ? "[<color=#00CAFFFF>Timed Score</color>: Round 1 of 20]" : "[<color=#00CAFFFF>Game:</color> " + names[v] + "]", play.text("GameNameTxt"));
			Assert.NotNull(GameObject.Find("d3Text" + labels[v]));
			Assert.Equal(rails[v], GameObject.Find("Mantinel1").GetComponent<Renderer>().material.name);
			for (int c = 0; c < 4; c++) {
				string color = ludoScenes.colors[c];
				// Blitz (5) expects token 3 hidden with its light in the seat's colour and token 4
				// on the start square. Variants 2, 3, 4, 6 and 7 start token 1 on the start square
				// instead.
				if (v == 5) {
					Assert.Equal("hidden", play.at("plr" + color + "3"));
					Assert.Equal(color, GameObject.Find("lights" + color + "3").GetComponent<Renderer>().material.name);
				}
				bool onePlaced = v >= 2 && v <= 7 && v != 5;
				Assert.Equal(onePlaced ? startSquares[c] : v == 5 ? "hidden" : "base", play.at("plr" + color + "1"));
				Assert.Equal(v == 5 ? startSquares[c] : "base", play.at("plr" + color + "4"));
			}
			GameObject mine = GameObject.Find("gameMine1");
			// Only Minefield raises gameMine1 above the board.
			Assert.Equal(v == 7, mine != null && mine.transform.position.y > 0);
			Assert.Equal(1, play.count("ad requested"));
			Assert.Equal("WELCOME TO LUDO ARENA! Please wait...", play.text("GameProgressTxt"));
			play.run("wait 1.5");
			// After 1.5 s the progress line begins with Blue's score: 1 pts in Timed Score, 75% in
			// Blitz and 0% in the rest.
			Assert.StartsWith("[<color=#1BB2FFFF>Blue Player</color>: " + (v == 4 ? "1 pts" : v == 5 ? "75%" : "0%") + "]", play.text("GameProgressTxt"));
			play.noErrors();
		}
		// With two players the Orange seat is empty, so its token reads as null, while Green still
		// plays.
		play.match(1, 2);
		Assert.Null(play.at("plrOrange1"));
		Assert.Equal("base", play.at("plrGreen1"));
		Assert.DoesNotContain("Orange", play.text("GameProgressTxt"));
	}

	[Fact]
	public void theDieRollsOnceAndOnlyOnTheHumansTurn() {
		// cheatRoll fixes the roll at 6. 0.1 s after the click the die is up at y 1.25 and
		// turning. A second click 1 s later must not start another roll, so 2.4 s after the first
		// click the die lies back at 0.64 upside down (up.y -1), with 10 rattle sounds logged, and
		// the 6 makes the base token blink.
		play.match(1, 1);
		play.die.cheatRoll = 6;
		play.run("click DiceWrp", "wait 0.1");
		Assert.Equal(1.25f, play.die.transform.position.y, 3);
		Assert.NotEqual(0f, play.die.transform.rotation.x);
		play.run("wait 1", "click DiceWrp", "wait 1.3");
		Assert.Equal(0.64f, play.die.transform.position.y, 3);
		Assert.Equal(-1f, play.die.transform.up.y, 3);
		Assert.Equal(10, play.count("sound sndDiceSound"));
		Assert.True(play.token("plrBlue1").isBlink);

		// On the bot's turn a click on the die adds no rattle, and the die keeps Orange's colour.
		play.match(1, 1);
		play.roll(3);
		play.botRolls(2);
		int rattles = play.count("sound sndDiceSound");
		play.run("click DiceWrp", "wait 0.5");
		Assert.Equal(rattles, play.count("sound sndDiceSound"));
		Assert.Equal("Orange", play.dieColor);
		play.noErrors();
	}

	[Fact]
	public void aRollMovesATokenAndPassesTheTurn() {
		// In a one-player match Blue plays against Orange's bot. A 3 with every token at base
		// moves nothing, and the turn passes after about 1.5 s.
		play.match(1, 1);
		play.roll(3);
		Assert.Equal("Blue", play.dieColor);
		play.run("wait 1.5");
		Assert.Equal("Orange", play.dieColor);
		play.botRolls(1);
		play.run("wait 1.6");
		Assert.Equal("Blue", play.dieColor);

		// A 6 makes only Blue's tokens blink. Choosing plrBlue2 puts it on mWayPoint1, stops the
		// blinking and leaves the die unlocked for another roll. The next 4 takes it to 1 + 4 =
		// mWayPoint5, and the turn passes only some time after the move ends.
		play.roll(6);
		foreach (string c in ludoScenes.colors) Assert.Equal(c == "Blue", play.token("plr" + c + "2").isBlink);
		play.run("click plrBlue2", "wait 0.5");
		Assert.Equal("mWayPoint1", play.at("plrBlue2"));
		Assert.False(play.token("plrBlue1").isBlink);
		Assert.True(play.die.isUnlocked);
		play.roll(4);
		play.run("wait 1");
		Assert.Equal("mWayPoint5", play.at("plrBlue2"));
		Assert.Equal("Blue", play.dieColor);
		play.run("wait 1.5");
		Assert.Equal("Orange", play.dieColor);
		play.noErrors();
	}

	// The bot, Orange, rolls a 4 with its tokens on these squares of its route; Blue's token 1
	// stands on mWayPoint30, Orange's square 6.
	static string botMovesWith(params int[] orangeSquares) {
		play.match(1, 1, 5);
		play.roll(3);
		play.token("plrBlue1").fastMoveTo(30);
		for (int i = 0; i < orangeSquares.Length; i++) play.token("plrOrange" + (i + 1)).fastMoveTo(orangeSquares[i]);
		play.botRolls(4);
		play.run("wait 1");
		for (int i = 0; i < orangeSquares.Length; i++) {
			if (play.token("plrOrange" + (i + 1)).plr_currentPosition != orangeSquares[i]) return "plrOrange" + (i + 1);
		}
		return "";
	}

	[Fact]
	public void botsPlayByThemselvesInTheirOrder() {
		// From square 2 the 4 lands on square 6, where Blue's token stands; that move is chosen
		// over the token on 45, and Blue1 goes back to base. With 9 and 45 the token on 45 moves.
		// With 3, 5 and 9 the token on 9 moves, and the turn then returns to Blue with the die
		// unlocked.
		Assert.Equal("plrOrange2", botMovesWith(45, 2));
		Assert.Equal("base", play.at("plrBlue1"));
		Assert.Equal("plrOrange2", botMovesWith(9, 45));
		Assert.Equal("plrOrange3", botMovesWith(3, 5, 9));
		play.run("wait 1.6");
		Assert.Equal("Blue", play.dieColor);
		Assert.True(play.die.isUnlocked);
		play.noErrors();
	}

	[Fact]
	public void landingOnAnEnemySendsItHome() {
		// Blue1 on 29 plus 3 lands on mWayPoint32, which is Orange's square 8 (24 + 8). Orange1
		// therefore goes to base at position 0, with one explosion sound and 27 orange kill-cube
		// pieces named after it that are gone 2.6 s later. Blue keeps the turn.
		play.match(1, 1);
		play.token("plrBlue1").fastMoveTo(29);
		play.token("plrOrange1").fastMoveTo(8);
		play.roll(3);
		play.run("wait 0.7");
		Assert.Equal("base", play.at("plrOrange1"));
		Assert.Equal(0, play.token("plrOrange1").plr_currentPosition);
		Assert.Equal(1, play.count("sound snd8bitExplosion"));
		for (int k = 1; k <= 27; k++) Assert.Equal("Orange", GameObject.Find("plrOrange1killCube" + k).GetComponent<Renderer>().material.name);
		play.run("wait 2.6");
		Assert.Null(GameObject.Find("plrOrange1killCube1"));
		Assert.Equal("Blue", play.dieColor);
		Assert.True(play.die.isUnlocked);

		// Orange's square 37 wraps to mWayPoint13 (24 + 37 - 48), and Blue's 10 + 3 is also 13.
		// Both tokens stay there and there is no capture.
		play.token("plrOrange2").fastMoveTo(37);
		play.token("plrBlue1").fastMoveTo(10);
		play.roll(3);
		play.run("wait 0.7");
		Assert.Equal("mWayPoint13", play.at("plrOrange2"));
		Assert.Equal("mWayPoint13", play.at("plrBlue1"));

		// In Deathmatch Blue1 starts on mWayPoint1, and a 4 takes it to mWayPoint5 past Orange2 on
		// mWayPoint3 (24 + 27 - 48). Orange2 goes to base even though Blue1 did not land on it.
		play.match(6, 1);
		play.token("plrOrange2").fastMoveTo(27);
		play.roll(4);
		play.run("wait 1");
		Assert.Equal("base", play.at("plrOrange2"));
		Assert.Equal("mWayPoint5", play.at("plrBlue1"));
		play.noErrors();
	}

	[Fact]
	public void aMineSendsTheTokenHomeAndPassesTheTurn() {
		// A 4 from mWayPoint1 ends on mWayPoint5, above gameMine1 (square(5) in ludoScenes). The
		// token goes back to base, the mine stays raised at y 0.165 and Orange gets the turn.
		play.match(7, 1);
		play.roll(4);
		play.run("wait 1");
		Assert.Equal("base", play.at("plrBlue1"));
		Assert.Equal(0.165f, GameObject.Find("gameMine1").transform.position.y, 3);
		play.run("wait 1.5");
		Assert.Equal("Orange", play.dieColor);
		play.noErrors();
	}

	[Fact]
	public void easyRulesPutATokenOnTheBoard() {
		// Orange1 is set to position 0, and Orange plays after Blue's 3. In Classic EZ Rules (3)
		// it ends on its start square mWayPoint25; in Classic Ludo (1) it stays at base.
		foreach (int v in new[] { 3, 1 }) {
			play.match(v, 1);
			play.token("plrOrange1").teleportToZero();
			play.roll(3);
			play.run("wait 2.2");
			Assert.Equal(v == 3 ? "mWayPoint25" : "base", play.at("plrOrange1"));
			play.noErrors();
		}
	}

	[Fact]
	public void timedScoreEndsAtRoundTwenty() {
		// Blue starts at 1 pts, and a 2 makes 3. Each loop is one bot roll and one Blue roll, and
		// the round number rises by one with each bot roll while no game-over panel shows. After
		// the 19th bot roll, when the count reaches 20, the game ends in Blue's victory.
		play.match(4, 1);
		play.roll(2);
		play.run("wait 2");
		Assert.StartsWith("[<color=#1BB2FFFF>Blue Player</color>: 3 pts]", play.text("GameProgressTxt"));
		for (int round = 1; round < 19; round++) {
			play.botRolls(1);
			play.run("wait 2");
			Assert.Equal("[<color=#00CAFFFF>Timed Score</color>: Round " + (round + 1) + " of 20]", play.text("GameNameTxt"));
			Assert.Null(GameObject.Find("GameOverPanel"));
			play.roll(2);
			play.run("wait 2");
		}
		play.botRolls(1);
		play.run("wait 2");
		Assert.Equal("[YOU ARE VICTORIOUS!]", play.text("GameOverPanelTxt1"));
		play.noErrors();
	}

	[Fact]
	public void fourTokensHomeWinTheGame() {
		// Blitz starts plrBlue4 on square 1, so eight 6s and a 4 take it to 1 + 48 + 4 = 53, the
		// last square. There it is hidden with its light lit, the win follows 1.5 s later, and the
		// ad shows only after a further 0.4 s.
		play.match(5, 1);
		for (int i = 0; i < 8; i++) {
			play.roll(6);
			play.run("wait 1.2");
		}
		play.roll(4);
		play.run("wait 1");
		Assert.Equal("hidden", play.at("plrBlue4"));
		Assert.Equal("Blue", GameObject.Find("lightsBlue4").GetComponent<Renderer>().material.name);
		play.run("wait 1.5");
		Assert.Equal("[YOU ARE VICTORIOUS!]", play.text("GameOverPanelTxt1"));
		Assert.Contains("Blue Player", play.text("GameOverPanelTxt2"));
		Assert.Equal(1, play.count("sound sndGameWin"));
		Assert.Equal(0, play.count("ad shown"));
		play.run("wait 0.4");
		Assert.Equal(1, play.count("ad shown"));
		play.run("press InGameMenu gameOverbackToMain", "wait 0.1");
		Assert.NotNull(GameObject.Find("MainMenu"));
		play.noErrors();

		// The bot rolls eight 6s and a 4, so Orange finishes first and the panel reports defeat.
		play.match(5, 1);
		play.roll(3);
		play.botRolls(6, 6, 6, 6, 6, 6, 6, 6, 4);
		play.run("wait 2.6");
		Assert.Equal("[YOU HAVE FAILED!]", play.text("GameOverPanelTxt1"));
		Assert.Contains("Orange Bot", play.text("GameOverPanelTxt2"));
		Assert.Equal(1, play.count("sound sndGameLose"));

		// In Battlefield, three tokens home and the fourth reaching 49 + 4 = 53 don't end the
		// game, and the turn passes to Orange.
		play.match(8, 1);
		for (int i = 1; i <= 3; i++) play.token("plrBlue" + i).fastMoveToHome(53);
		play.token("plrBlue4").fastMoveTo(49);
		play.roll(4);
		play.run("wait 2.6");
		Assert.Null(GameObject.Find("GameOverPanel"));
		Assert.Equal("Orange", play.dieColor);
		play.noErrors();
	}

	[Fact]
	public void inGameMenuTogglesSoundShowsRulesAndQuits() {
		// Option 1 opens and closes InGameMenuWrap, and option 2 toggles sound, which the label
		// and the silent next roll show. Option 3 swaps the menu for the rules panel, 333 closes
		// that panel, and 4 shows an ad and reaches the main menu between 0.4 and 0.6 s later.
		play.match(1, 1);
		play.run("press InGameMenu OnInGameMenuClick 1");
		Assert.NotNull(GameObject.Find("InGameMenuWrap"));
		play.run("press InGameMenu OnInGameMenuClick 1");
		Assert.Null(GameObject.Find("InGameMenuWrap"));
		play.run("press InGameMenu OnInGameMenuClick 1", "press InGameMenu OnInGameMenuClick 2", "press InGameMenu OnInGameMenuClick 1");
		Assert.Equal("+ [ Enable Sound ]", play.text("inGameMenuOption1"));
		play.run("press InGameMenu OnInGameMenuClick 1");
		play.roll(3);
		Assert.Equal(0, play.count("sound sndDiceSound"));
		play.run("press InGameMenu OnInGameMenuClick 1", "press InGameMenu OnInGameMenuClick 2", "press InGameMenu OnInGameMenuClick 1");
		Assert.Equal("+ [ Disable Sound ]", play.text("inGameMenuOption1"));
		play.run("press InGameMenu OnInGameMenuClick 3");
		Assert.Null(GameObject.Find("InGameMenuWrap"));
		Assert.NotNull(GameObject.Find("GameRulesPanel"));
		play.run("press InGameMenu OnInGameMenuClick 333");
		Assert.Null(GameObject.Find("GameRulesPanel"));
		play.run("press InGameMenu OnInGameMenuClick 4");
		Assert.Equal(1, play.count("ad shown"));
		play.run("wait 0.4");
		Assert.NotNull(GameObject.Find("LUDOBRAIN"));
		play.run("wait 0.2");
		Assert.NotNull(GameObject.Find("MainMenu"));
		play.noErrors();
	}

	[Fact]
	public void theCameraTurnsAboutTheVertical() {
		play.match(1, 1);
		// The signed horizontal turn from the old forward vector to the new one is atan2 of the
		// cross and dot products of their x and z parts, in degrees. It must be -10 to one decimal
		// place after 1 s, with the height of forward unchanged.
		Transform cam = Camera.main.transform;
		Vector3 before = cam.forward;
		play.run("wait 1");
		Vector3 after = cam.forward;
		Assert.Equal(before.y, after.y, 3);
		double turned = System.Math.Atan2(before.x * after.z - before.z * after.x, before.x * after.x + before.z * after.z) * 180 / System.Math.PI;
		Assert.Equal(-10, turned, 1);
	}
}
