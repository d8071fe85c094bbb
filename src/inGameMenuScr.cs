/*
 * Handles in-game menu buttons by numeric id, and every click first plays GUI click sound 500. Id
 * 1 toggles the menu and 2 flips the sound flag and its label. Ids 3 and 333 open and close the
 * rules panel. Id 4 closes the menu, sends DisplayInter to the ADMASTER object and loads the main
 * menu half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class inGameMenuScr : MonoBehaviour {
	public GameObject inGameMenuWrap;
	public GameObject sndManager;
	public GameObject gameRulesPanel;

	public void Start() {
		sndManager = GameObject.Find("SoundMaster");
	}

	public void OnInGameMenuClick(int inClickId) {
		sndManager.GetComponent<sndMasterScript>().playSound(500);
		if (inClickId == 1) {
			inGameMenuWrap.SetActive(!inGameMenuWrap.active);
		}

		if (inClickId == 2) {
			if (sndManager.GetComponent<sndMasterScript>().isSoundEnabled == true) {
				// The label names the action the next click will take, so it reads Enable while
				// sound is on.
				GameObject.Find("inGameMenuOption1").GetComponent<Text>().text = "+ [ Enable Sound ]";
				sndManager.GetComponent<sndMasterScript>().isSoundEnabled = false;
			} else {
				GameObject.Find("inGameMenuOption1").GetComponent<Text>().text = "+ [ Disable Sound ]";
				sndManager.GetComponent<sndMasterScript>().isSoundEnabled = true;
			}
			forceCloseInGameMenu();
		}

		if (inClickId == 3) {
			forceCloseInGameMenu();
			gameRulesPanel.SetActive(true);
		}

		if (inClickId == 333) {
			gameRulesPanel.SetActive(false);
		}

		if (inClickId == 4) {
			forceCloseInGameMenu();
			GameObject.Find("ADMASTER").SendMessage("DisplayInter");
			// Invoke finds the method by name, so renaming ForcedGoToMain silently breaks this
			// call.
			Invoke("ForcedGoToMain", 0.5f);
		}
	}

	public void ForcedGoToMain() {
		Application.LoadLevel("mainMenu");
	}

	public void gameOverbackToMain() {
		GameObject.Find("GameOverPanel").SetActive(false);
		Application.LoadLevel("mainMenu");
	}

	public void forceCloseInGameMenu() {
		inGameMenuWrap.SetActive(false);
	}
}
