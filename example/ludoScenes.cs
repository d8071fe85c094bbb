// The example host: it does the engine's part for the game's scripts. It builds the two scenes that
// the scripts load by name ("mainMenu" and "game0") in code, wires the fields that the engine's
// inspector would fill, and passes the player's commands in. Materials and sound clips are blank
// named placeholders.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class ludoScenes {
	/// <summary>
	/// Seat order for every per-colour loop below: index c picks the material, the home-lane names
	/// and the base spot, with Blue as 0.
	/// </summary>
	public static string[] colors = { "Blue", "Red", "Orange", "Green" };
	/// <summary>
	/// Maps each token name to its base spot. buildGame fills it and clears it at the start of
	/// every build, and look and where read it. where throws KeyNotFoundException for a name that
	/// is not a key.
	/// </summary>
	public static Dictionary<string, Vector3> baseSpots = new Dictionary<string, Vector3>();

	/// <summary>
	/// reset empties the objects and the log but keeps the registered scenes, and addScene under
	/// the same name overwrites, so start can run again. loadScene then builds mainMenu and runs
	/// Awake and then Start on its scripts.
	/// </summary>
	public static void start() {
		engineHost.reset();
		engineHost.addScene("mainMenu", buildMainMenu);
		engineHost.addScene("game0", buildGame);
		engineHost.loadScene("mainMenu");
	}

	/// <summary>
	/// Handles one command per call. Words are split on spaces with empty entries dropped, and the
	/// second word is looked up as an active object before the verb is checked. press takes exactly
	/// three words (no argument) or four (an integer argument, read by int.Parse, which throws on a
	/// non-number that this method does not catch). A press with two or five words falls through to
	/// the help line.
	/// </summary>
	public static void command(string line, TextWriter output) {
		string[] w = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject go = w.Length > 1 ? GameObject.Find(w[1]) : null;
		if ((w[0] == "press" || w[0] == "click") && go == null) {
			output.WriteLine("no object " + (w.Length > 1 ? w[1] : ""));
		} else if (w[0] == "press" && w.Length == 3) {
			engineHost.press(go, w[2]);
		} else if (w[0] == "press" && w.Length == 4) {
			engineHost.press(go, w[2], int.Parse(w[3]));
		} else if (w[0] == "click") {
			engineHost.click(go);
		} else if (w[0] == "wait" && w.Length == 2) {
			// Invariant culture makes "1.5" read as one and a half in every locale, and runFor
			// then takes 1.5 / 0.02 = 75 steps.
			engineHost.runFor(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
		} else if (w[0] == "look") {
			look(output);
		} else {
			output.WriteLine("commands: press OBJECT METHOD [NUMBER], click OBJECT, wait SECONDS, look");
		}
	}

	// The screen: the active texts, the die's colour and where each token in play stands.
	static void look(TextWriter output) {
		// scene() lists only active objects, so texts under inactive panels are not printed.
		foreach (GameObject go in engineHost.scene()) {
			Text t = go.GetComponent<Text>();
			if (t != null && !string.IsNullOrEmpty(t.text)) output.WriteLine("text " + go.name + ": " + t.text);
		}
		// The die's colour is read from DicePoint1, the first child made under DiceWrp.
		GameObject die = GameObject.Find("DicePoint1");
		if (die) output.WriteLine("die: " + die.GetComponent<Renderer>().material.name);
		foreach (string name in baseSpots.Keys) {
			GameObject token = GameObject.Find(name);
			if (token) {
				string place = where(name);
				// where gives null for the tokens of an empty seat, so they are skipped.
				if (place != null) output.WriteLine(name + ": " + place + (token.GetComponent<playerScript>().isBlink ? ", blinking" : ""));
			}
		}
	}

	// "base", "hidden", the waypoint under the token, or null for a token of an empty seat.
	public static string where(string tokenName) {
		// Compares only x and z, within 0.01, because y tells the states apart. At its base spot a
		// token above y 0 is "base", and one below 0 belongs to an empty seat (null). Away from
		// its base spot, a token below 0 is "hidden". Otherwise the first active track square,
		// home-lane square or LastWaypoint under it names the place, or "moving" when it is
		// between squares. The token must be active, since GameObject.Find otherwise gives null
		// and .transform throws.
		Vector3 p = GameObject.Find(tokenName).transform.position;
		Vector3 b = baseSpots[tokenName];
		bool atBase = System.Math.Abs(p.x - b.x) < 0.01f && System.Math.Abs(p.z - b.z) < 0.01f;
		if (atBase) return p.y < 0 ? null : "base";
		if (p.y < 0) return "hidden";
		GameObject wp = engineHost.scene().Find(o => (o.name.StartsWith("mWayPoint") || o.name.StartsWith("homeWp") || o.name == "LastWaypoint")
			&& System.Math.Abs(o.transform.position.x - p.x) < 0.01f && System.Math.Abs(o.transform.position.z - p.z) < 0.01f);
		return wp == null ? "moving" : wp.name;
	}

	/// <summary>
	/// Position is set before SetParent, so a child keeps the given world position, and later moves
	/// of the parent shift it by the same delta. An inactive object can't be found by
	/// GameObject.Find, so scripts reach such objects through the fields wired below.
	/// </summary>
	static GameObject make(string name, Vector3 position, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A UI text at the origin. Its value is what look prints and the tests read.
	/// </summary>
	static GameObject text(string name, GameObject parent, string value = "", bool active = true) {
		GameObject go = make(name, new Vector3(), parent, active);
		go.AddComponent<Text>().text = value;
		return go;
	}

	/// <summary>
	/// A null material leaves the renderer without one.
	/// </summary>
	static GameObject shape(string name, Vector3 position, Material material = null, GameObject parent = null) {
		GameObject go = make(name, position, parent);
		go.AddComponent<MeshRenderer>().material = material;
		return go;
	}

	/// <summary>
	/// A blank material whose name is the only thing that look and the tests compare.
	/// </summary>
	static Material mat(string name) {
		return new Material { name = name };
	}

	/// <summary>
	/// The scripts find this object by the name SoundMaster. Each clip's name is what
	/// AudioSource.PlayClipAtPoint logs after "sound ", and the tests count those lines.
	/// </summary>
	static void soundMaster() {
		sndMasterScript s = make("SoundMaster", new Vector3()).AddComponent<sndMasterScript>();
		s.sndExplosion = new AudioClip { name = "sndExplosion" };
		s.sndMoveBeep = new AudioClip { name = "sndMoveBeep" };
		s.snd8bitExplosion = new AudioClip { name = "snd8bitExplosion" };
		s.snd8bitMove = new AudioClip { name = "snd8bitMove" };
		s.sndDiceSound = new AudioClip { name = "sndDiceSound" };
		s.sndGameLose = new AudioClip { name = "sndGameLose" };
		s.sndGameWin = new AudioClip { name = "sndGameWin" };
		s.sndGuiClick = new AudioClip { name = "sndGuiClick" };
	}

	/// <summary>
	/// GameData is made first so that the Find for m.gameDataObject sees it. The panels start
	/// inactive and are reachable only through these fields, and their texts are made so the
	/// scripts have labels to set.
	/// </summary>
	static void buildMainMenu() {
		make("GameData", new Vector3()).AddComponent<gameDataScript>();
		soundMaster();
		make("Main Camera", new Vector3(0, 1, -10)).AddComponent<Camera>();
		GameObject canvas = make("Canvas", new Vector3());
		mainMenuScript m = make("MainMenu", new Vector3(), canvas).AddComponent<mainMenuScript>();
		m.gameDataObject = GameObject.Find("GameData");
		m.ui_gameSelPanel = make("GameSelPanel", new Vector3(), canvas, false);
		m.ui_oponSelPanel = make("OponSelPanel", new Vector3(), canvas, false);
		text("openentSelectorLabelTxt1", m.ui_oponSelPanel);
		m.ui_loadingScreen = make("LoadingScreen", new Vector3(), canvas, false);
		m.ui_RulesPanel = make("RulesPanel", new Vector3(), canvas, false);
		text("RulesLabelMainTxt", m.ui_RulesPanel);
		m.ui_OptionsPanel = make("OptionsPanel", new Vector3(), canvas, false);
	}

	// The track is a ring of 48 squares 1.5 apart round a 13 by 13 board; mWayPoint48, 12, 24 and
	// 36 lie in the middle of a side, where each colour's home lane leads in to LastWaypoint.
	static Vector3 square(int n) {
		// The shift by 6 makes p 0 a corner. n = 42 gives p 0, (-9, 0.1, -9). n = 48 gives p 6 and
		// a = 0, (0, 0.1, -9). n = 1 gives p 7, (1.5, 0.1, -9). p / 12 picks the side, and each
		// side runs 12 squares from its corner, so n = 6, 18, 30 and 42 are the corners.
		int p = (n + 6) % 48;
		float a = -9 + 1.5f * (p % 12);
		Vector3[] sides = { new Vector3(a, 0.1f, -9), new Vector3(9, 0.1f, a), new Vector3(-a, 0.1f, 9), new Vector3(-9, 0.1f, -a) };
		return sides[p / 12];
	}

	/// <summary>
	/// Clearing baseSpots first drops the previous match's tokens before new ones are registered.
	/// </summary>
	static void buildGame() {
		baseSpots.Clear();
		soundMaster();
		make("ADMASTER", new Vector3()).AddComponent<adMasterScript>();
		make("Main Camera", new Vector3(0, 20, -15)).AddComponent<Camera>().gameObject.AddComponent<camOrbit>();
		Material[] colorMats = { mat("Blue"), mat("Red"), mat("Orange"), mat("Green") };

		// Track squares mWayPoint1 to mWayPoint48, in route order round the ring.
		for (int n = 1; n <= 48; n++) make("mWayPoint" + n, square(n));
		for (int c = 0; c < 4; c++) {
			Vector3 edge = square(c == 0 ? 48 : 12 * c);
			// Each colour gets four squares from the middle of its side toward the centre, at 5/6,
			// 4/6, 3/6 and 2/6 of the distance. Blue's edge (0, 0.1, -9) gives z -7.5, -6, -4.5
			// and -3, and LastWaypoint at the origin follows.
			for (int h = 1; h <= 4; h++) make("homeWp" + colors[c] + h, new Vector3(edge.x * (1 - h / 6f), 0.1f, edge.z * (1 - h / 6f)));
		}
		make("LastWaypoint", new Vector3(0, 0.1f, 0));
		for (int m = 1; m <= 4; m++) {
			// The mines sit under squares 5, 17, 29 and 41 at y -1, below the board; the tests
			// expect only Minefield to raise gameMine1 above 0. The four Mantinel rails are blank
			// shapes at the origin whose material the game replaces.
			Vector3 p = square(12 * m - 7);
			make("gameMine" + m, new Vector3(p.x, -1, p.z));
			shape("Mantinel" + m, new Vector3(), mat("rail"));
		}

		// Each colour's base lies outside the ring beyond its start square.
		for (int c = 0; c < 4; c++) {
			Vector3 start = square(12 * c + 1);
			// outward is a unit step away from the side that the start square lies on, and along
			// is a sideways step. (i - 1) / 2 is integer division, so tokens 1 and 2 stand 2 out
			// and tokens 3 and 4 stand 3 out. For Blue the start is (1.5, 0.1, -9), outward is (0,
			// 0, -1) and along is (-1, 0, 0), so tokens 1 to 4 stand at x, z (1.5, -11), (0.5,
			// -11), (1.5, -12) and (0.5, -12), at height 0.65.
			Vector3 outward = new Vector3(System.Math.Abs(start.x) > 5 ? System.Math.Sign(start.x) : 0, 0, System.Math.Abs(start.z) > 5 ? System.Math.Sign(start.z) : 0);
			Vector3 along = new Vector3(outward.z, 0, outward.x);
			for (int i = 1; i <= 4; i++) {
				string name = "plr" + colors[c] + i;
				Vector3 spot = new Vector3(start.x, 0.65f, start.z) + outward * (2 + (i - 1) / 2) + along * ((i - 1) % 2);
				GameObject token = shape(name, spot, colorMats[c]);
				// A 0.6 box round the token, which engineHost's overlap test uses to fire
				// OnTriggerEnter between tokens and anything else with a collider.
				token.AddComponent<Collider>().size = new Vector3(0.6f, 0.6f, 0.6f);
				token.AddComponent<playerScript>();
				baseSpots[name] = spot;
				// Home lights at the origin, made unparented and showing lightOff until the game
				// changes their material.
				shape("lights" + colors[c] + i, new Vector3(), mat("lightOff"));
			}
		}

		diceBrain dice = make("DiceWrp", new Vector3(-12, 0.64f, -12)).AddComponent<diceBrain>();
		dice.plrColorsBlue = colorMats[0];
		dice.plrColorsRed = colorMats[1];
		dice.plrColorsOrange = colorMats[2];
		dice.plrColorsGreen = colorMats[3];
		// 21 children at the die's own position. As children they move with DiceWrp whenever its
		// position is set.
		for (int i = 1; i <= 21; i++) shape("DicePoint" + i, dice.transform.position, null, dice.gameObject);

		GameObject canvas = make("Canvas", new Vector3());
		gameBrain brain = make("LUDOBRAIN", new Vector3()).AddComponent<gameBrain>();
		brain.gameProgressUiText = text("GameProgressTxt", canvas);
		brain.gui_GameNameGo = text("GameNameTxt", canvas);
		// Inactive, unparented labels for the variant groups. The tests expect the game to
		// activate the one for the chosen variant.
		brain.d3_Text_Classic = text("d3TextClassic", null, "CLASSIC", false);
		brain.d3_Text_Blitz = text("d3TextBlitz", null, "BLITZ", false);
		brain.d3_Text_Death = text("d3TextDeath", null, "DEATHMATCH", false);
		brain.d3_Text_Timed = text("d3TextTimed", null, "TIMED", false);
		brain.d3_Text_Battles = text("d3TextBattles", null, "BATTLES", false);
		brain.gui_GameOverPanel = make("GameOverPanel", new Vector3(), canvas, false);
		text("GameOverPanelTxt1", brain.gui_GameOverPanel);
		text("GameOverPanelTxt2", brain.gui_GameOverPanel);
		brain.mantinelMat_Blue = mat("railBlue");
		brain.mantinelMat_Red = mat("railRed");
		brain.mantinelMat_Green = mat("railGreen");
		brain.mantinelMat_Grey = mat("railGrey");

		inGameMenuScr menu = make("InGameMenu", new Vector3(), canvas).AddComponent<inGameMenuScr>();
		menu.inGameMenuWrap = make("InGameMenuWrap", new Vector3(), canvas, false);
		text("inGameMenuOption1", menu.inGameMenuWrap, "+ [ Disable Sound ]");
		menu.gameRulesPanel = make("GameRulesPanel", new Vector3(), canvas, false);

		// The kill cube is built in the scene, and then makePrefab takes it and its 27 pieces out
		// of the object list, so Find and scene() never see them. The game reaches it only through
		// brain.killCubePrefab. The pieces form a 3 by 3 by 3 grid 0.2 apart: piece 14 has i - 1 =
		// 13, which gives x 0.2, y 0.2 and z 0.2, the centre.
		GameObject kill = make("killCube", new Vector3());
		destroyCube d = kill.AddComponent<destroyCube>();
		d.plrColorsBlue = colorMats[0];
		d.plrColorsRed = colorMats[1];
		d.plrColorsOrange = colorMats[2];
		d.plrColorsGreen = colorMats[3];
		for (int i = 1; i <= 27; i++) {
			GameObject piece = shape("piece" + i, new Vector3((i - 1) % 3 * 0.2f, (i - 1) / 9 * 0.2f, (i - 1) / 3 % 3 * 0.2f), null, kill);
			// Kinematic, and in any case nothing here is simulated.
			piece.AddComponent<Rigidbody>().isKinematic = true;
		}
		engineHost.makePrefab(kill);
		brain.killCubePrefab = kill;
	}
}
