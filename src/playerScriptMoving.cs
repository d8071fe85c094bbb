using UnityEngine;

public partial class playerScript {

	public void Start() {
		soundPlayer = GameObject.Find("SoundMaster");
	}

	public void startMovingOnBoard(int inSteps) {
		plr_TargetPosition = plr_currentPosition + inSteps;
		nextMoveTarget = GameObject.Find(plr_waypoints[plr_currentPosition + 1] + "");
		isMovingOnBoard = true;
	}

	public void movingFinished() {
		// A token that reached the last square is taken off the board and lights its home light.
		if (plr_currentPosition == 53) fastMoveToHome(53);
		// In Minefield a token that lands on a mine's square goes back to base; the mine stays.
		if (glb_GameType == 7) {
			for (int i = 1; i <= 4; i++) {
				GameObject mine = GameObject.Find("gameMine" + i);
				if (mine && mine.transform.position.x == transform.position.x && mine.transform.position.z == transform.position.z) {
					GameObject.Find("LUDOBRAIN").GetComponent<gameBrain>().playerWasHitByMine(gameObject.name);
				}
			}
		}
		GameObject.Find("LUDOBRAIN").GetComponent<gameBrain>().movePlayerFinished();
	}
}
