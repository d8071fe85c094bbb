/*
 * Plays one of eight clips at the main camera's position, chosen by numeric id. Nothing plays when
 * isSoundEnabled is off; Start sets it on and the menus toggle it.
 */
using UnityEngine;

[System.Serializable]
public class sndMasterScript : MonoBehaviour {
	public bool isSoundEnabled;
	public AudioClip sndExplosion;
	public AudioClip sndMoveBeep;
	public AudioClip snd8bitExplosion;
	public AudioClip snd8bitMove;
	public AudioClip sndDiceSound;
	public AudioClip sndGameLose;
	public AudioClip sndGameWin;
	public AudioClip sndGuiClick;

	public void Start() {
		isSoundEnabled = true;
	}

	public void playSound(int inId) {
		if (isSoundEnabled == true) {
			// Ids not listed below, e.g. 5, leave toSay null.
			AudioClip toSay = null;

			if (inId == 1) toSay = sndExplosion;
			if (inId == 2) toSay = sndMoveBeep;
			if (inId == 3) toSay = snd8bitExplosion;
			if (inId == 4) toSay = snd8bitMove;
			if (inId == 100) toSay = sndGameLose;
			if (inId == 101) toSay = sndGameWin;
			if (inId == 333) toSay = sndDiceSound;
			if (inId == 500) toSay = sndGuiClick;
			AudioSource.PlayClipAtPoint(toSay, Camera.main.transform.position);
		}
	}
}
