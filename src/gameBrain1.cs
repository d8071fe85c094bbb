/*
 * Runs the turn cycle for four colours. A finished dice roll moves the current colour's cube
 * number 3 by the rolled count. When that move finishes, the turn passes to the next seat whose
 * type isn't "None" and the dice is recoloured. A hit cube is sunk below the board, and a
 * kill-cube prefab spawned above it is handed the cube's name, colour and id.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class gameBrain1 : MonoBehaviour {
	private Array gm_PlayerType;
	private Array gm_PlayerColors;
	private int whosTurn;
	public GameObject killCubePrefab;

	public void Start() {
		whosTurn = 1;
		// Index 0 is a blank, so seats 1–4 line up with whosTurn. The colour names must match the
		// cube object names that movePlayer builds, such as plrBlue3.
		gm_PlayerType = new Array("", "Human", "Human", "Human", "Human");
		gm_PlayerColors = new Array("", "Blue", "Red", "Orange", "Green");
	}

	public void Update() {
	}

	public void diceRollFinished(int inRolledNumber) {
		movePlayer(inRolledNumber);
	}

	public void movePlayer(int inByHowMany) {
		// The name is built from the current seat's colour plus a fixed "3", e.g. seat 2 finds
		// plrRed3.
		GameObject pl = GameObject.Find("plr" + gm_PlayerColors[whosTurn] + "3");
		playerScript plr = pl.GetComponent<playerScript>();
		plr.startMovingOnBoard(inByHowMany);
	}

	public void movePlayerFinished() {
		switchTurn();
		// The dice colour is read after switchTurn, so it shows the player who moves next.
		GameObject.Find("DiceWrp").GetComponent<diceBrain>().changeDiceColor(gm_PlayerColors[whosTurn] + "");
	}

	public void switchTurn() {
		while (true) {
			whosTurn++;
			if (whosTurn > 4) whosTurn = 1;
			if ((string)gm_PlayerType[whosTurn] == "None") {
				continue;
			}
			break;
		}
	}

	public void playerWasHit(string inPlayerString) {
		GameObject hitPlayer = GameObject.Find(inPlayerString);

		Vector3 tempPos = hitPlayer.transform.position;
		tempPos.y = tempPos.y + 1.5f;
		GameObject kc = Instantiate<GameObject>(killCubePrefab, tempPos, hitPlayer.transform.rotation);

		// The position is re-read so the cube sinks 5.5 units from where it stood, not from the
		// raised spawn point.
		Vector3 tmpV3 = hitPlayer.transform.position;
		tmpV3.y -= 5.5f;
		hitPlayer.transform.position = tmpV3;

		string plrColor = hitPlayer.GetComponent<playerScript>().plr_Color;
		int plid = hitPlayer.GetComponent<playerScript>().plr_Id;
		kc.GetComponent<destroyCube>().startDestroying(inPlayerString, plrColor, plid);
	}
}
