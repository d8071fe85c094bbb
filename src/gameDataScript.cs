/*
 * Carries the chosen game id and opponent count across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class gameDataScript : MonoBehaviour {
	public int gdscr_MainGameId;
	public int gdscr_NrOfOpponents;

	public void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}

	public void Start() {
	}
}
