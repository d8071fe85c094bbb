/*
 * Drives the main menu. Button ids open and close panels and choose a game type and an opponent
 * count. These choices are written to the gameDataScript on the GameData object, and then a
 * coroutine shows the loading screen and loads scene game0. Game ids index tofGames for the
 * labels, and the random option picks a game id from 1–7 and 1–3 opponents. The rules and options
 * panels have their own click handlers with separate id sets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class mainMenuScript : MonoBehaviour {

	public GameObject gameDataObject;
	public GameObject ui_gameSelPanel;
	public GameObject ui_oponSelPanel;
	public GameObject ui_loadingScreen;
	public GameObject ui_RulesPanel;
	public GameObject ui_OptionsPanel;
	private GameObject sndManager;
	/// <summary>
	/// Game names indexed by game id, so ids used by the buttons and the random pick must stay in
	/// step with these slots.
	/// </summary>
	public Array tofGames;

	public void Start() {
		gameDataObject = GameObject.Find("GameData");
		sndManager = GameObject.Find("SoundMaster");
		tofGames = new Array();
		tofGames[0] = "Random Ludo Game";
		tofGames[1] = "Classic Ludo";
		tofGames[2] = "Classic Fast Start";
		tofGames[3] = "Classic EZ Rules";
		tofGames[4] = "Classic: Timed Score";
		tofGames[5] = "One Cube Blitz";
		tofGames[6] = "Deathmatch";
		tofGames[7] = "Minefield";
		tofGames[8] = "Battlefield";
	}

	public void PickAGame(int inId) {
		sndManager.GetComponent<sndMasterScript>().playSound(500);

		if (inId == 501) {
			ui_gameSelPanel.SetActive(true);
		}
		if (inId == 100) {
			ui_gameSelPanel.SetActive(false);
		}
		if (inId == 101) {
			ui_oponSelPanel.SetActive(false);
		}

		if (inId == 502) { // RANDOM GAME
			// A float in 1–7.1 rounds to 1–7, e.g. 4.6 gives 5. Ids 1 and 7 each cover only about
			// half the span of the middle ids.
			float fGameId = Random.Range(1f, 7.1f);
			fGameId = Mathf.RoundToInt(fGameId);
			if (fGameId < 1 || fGameId > 7) {
				fGameId = 4;
			}
			gameDataObject.GetComponent<gameDataScript>().gdscr_MainGameId = (int)fGameId;

			// Same scheme for the opponent count, e.g. 3.1 still rounds to 3.
			float fOp = Random.Range(1f, 3.1f);
			fOp = Mathf.RoundToInt(fOp);
			if (fOp < 1 || fOp > 3) fOp = 2;

			gameDataObject.GetComponent<gameDataScript>().gdscr_NrOfOpponents = (int)fOp;
			showLoadingScreen();
		}

		if (inId == 503) { // open rules
			ui_RulesPanel.SetActive(true);
		}

		if (inId == 504) { // open options
			ui_OptionsPanel.SetActive(true);
		}

		// Stores the game type and switches to the opponent panel, labelled from tofGames, e.g. id
		// 6 shows "Deathmatch".
		if (inId >= 1 && inId <= 8) { // this is a game type
			ui_gameSelPanel.SetActive(false);
			ui_oponSelPanel.SetActive(true);
			gameDataObject.GetComponent<gameDataScript>().gdscr_MainGameId = inId;
			GameObject.Find("openentSelectorLabelTxt1").GetComponent<Text>().text = tofGames[inId] + "";
		}

		// These ids encode the opponent count as the id minus 1000, e.g. 1002 stores 2 before
		// loading starts.
		if (inId == 1001 || inId == 1002 || inId == 1003) {
			ui_gameSelPanel.SetActive(false);
			ui_oponSelPanel.SetActive(false);
			gameDataObject.GetComponent<gameDataScript>().gdscr_NrOfOpponents = inId - 1000;
			showLoadingScreen();
		}
	}

	/// <summary>
	/// Fills the rules label by id: 301–307 each pick one text, and any other id above 300 writes
	/// the still-null cl. Id 300 closes the panel.
	/// </summary>
	public void GameRulesClicks(int inId) {
		string cl = null;
		sndManager.GetComponent<sndMasterScript>().playSound(500);

		if (inId == 301) {
			cl = "";
			cl += "<color=yellow>Classic Ludo Cubes Rules:</color>\n\n";
			cl += "Players must  roll a 6 to enter new game tokens (cubes) into play. If the player has no cubes yet in play and doesn't roll a 6, the turn passes to the next player.\n";
			cl += "When a player rolls a 6 he/she may choose to advance a cube already in play, or enter another cube to its starting square. Rolling a 6 awards one extra turn.\n";
			cl += "If the advance of a cube ends on a square occupied by an opponent's cube (except for Blue,Orange, Red and Green squares), the opponent's cube is returned to its starting position AND the player is awarded an extra turn.\n\n";
			cl += "To win the game, each of player's tokens must successfully reach the last waypoint.";
		}

		if (inId == 302) {
			cl = "";
			cl += "<color=yellow>Fast Start Ludo:</color>\n\n";
			cl += "Same as Classic, but each player starts with ONE (1) cube already in play. A 6 must be rolled in order to enter additional cubes into play.";
		}

		if (inId == 303) {
			cl = "";
			cl += "<color=yellow>Easy Rules Ludo:</color>\n\n";
			cl += "Same as Classic, but each player starts with ONE (1) cube already in play. In addition: rolling a 6 is NOT required if the player has no cubes in play.";
		}

		if (inId == 304) {
			cl = "";
			cl += "<color=yellow>Timed Score Ludo:</color>\n\n";
			cl += "Same as Easy Rules Ludo, but the game only lasts for 20 rounds and the winner is determined by score";
		}

		if (inId == 305) {
			cl = "";
			cl += "<color=yellow>(One Cube) Blitz:</color>\n\n";
			cl += "All players start with only one cube. The first player reaching his/her final waypoint wins the game. Rolling a 6 is not required if your cube is destroyed.";
		}

		if (inId == 306) {
			cl = "";
			cl += "<color=yellow>Deathmatch Ludo:</color>\n\n";
			cl += "Same as Fast Start, but cubes can destroy other cubes in their path while moving.";
		}

		if (inId == 307) {
			cl = "";
			cl += "<color=yellow>Minefield Ludo:</color>\n\n";
			cl += "Easy Start rules. In addition: four mines are placed on the game board - landing on those squares is not recommended.";
		}

		if (inId > 300) {
			GameObject.Find("RulesLabelMainTxt").GetComponent<Text>().text = cl;
		}
		if (inId == 300) {
			ui_RulesPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Every branch except the first closes the options panel, id 1 toggles the shared sound flag,
	/// and 3 and 4 open a web page. The click sound plays last, so turning sound off with id 1 also
	/// silences its own click.
	/// </summary>
	public void OptionsClicks(int inId) {
		if (inId == 100) {
			ui_OptionsPanel.SetActive(false);
		}

		if (inId == 1) {
			sndManager.GetComponent<sndMasterScript>().isSoundEnabled = !sndManager.GetComponent<sndMasterScript>().isSoundEnabled;
			ui_OptionsPanel.SetActive(false);
		}

		if (inId == 2) {
			ui_OptionsPanel.SetActive(false);
		}

		if (inId == 3) {
			Application.OpenURL("https://store.example/developer");
			ui_OptionsPanel.SetActive(false);
		}

		if (inId == 4) {
			Application.OpenURL("https://store.example/developer");
			ui_OptionsPanel.SetActive(false);
		}

		sndManager.GetComponent<sndMasterScript>().playSound(500);
	}

	public void CandyBlitzClick() {
		Application.OpenURL("https://store.example/apps/candyblitz");
	}

	public void showLoadingScreen() {
		ui_loadingScreen.SetActive(true);
		string cl = "Loading Ludo Arena Game: ";
		cl += "<color=#009CD0FF>" + tofGames[gameDataObject.GetComponent<gameDataScript>().gdscr_MainGameId] + "</color>";
		StartCoroutine(loadCorrectGameScene(3.5f));
	}

	/// <summary>
	/// Waits inDelay seconds and loads game0, then hides the loading screen after a further inDelay
	/// + 0.33 seconds, which is 3.83 s for the 3.5 s call.
	/// </summary>
	public IEnumerator loadCorrectGameScene(float inDelay) {
		yield return new WaitForSeconds(inDelay);
		Application.LoadLevel("game0");
		yield return new WaitForSeconds(inDelay + 0.33f);
		ui_loadingScreen.SetActive(false);
	}
}
