/*
 * Controls one playing cube. On Awake it records its start pose, derives its colour and id from
 * its object name and builds a 53-step list of waypoint names for that colour. FixedUpdate moves
 * it either back to its start pose or along the board one waypoint at a time until
 * plr_currentPosition reaches plr_TargetPosition. Trigger contacts with other colours' cubes
 * report hits to the LUDOBRAIN object, and a pickable cube blinks and reports clicks there. Helper
 * methods place the cube directly at a waypoint index.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public partial class playerScript : MonoBehaviour {

	public string plr_Color;
	public int plr_Id;
	/// <summary>
	/// Index into plr_waypoints: 0 is the start spot, 1–48 the shared track, 49–52 the home lane
	/// and 53 LastWaypoint.
	/// </summary>
	public int plr_currentPosition;
	public int plr_TargetPosition;
	private Vector3 plr_myStartPosition;
	private Quaternion plr_myStartRotation;
	private bool isMovingToStart;
	private float speedtohome;
	// movement path
	private bool isMovingOnBoard;
	public bool isBlink;
	private GameObject nextMoveTarget;
	private float speedonboard;
	private Array plr_waypoints;
	private bool isPickable;
	private GameObject soundPlayer;
	public int glb_GameType;


	public void Awake() {
		plr_myStartPosition = transform.position;
		plr_myStartRotation = transform.rotation;
		plr_currentPosition = 0;
		plr_TargetPosition = 0;
		isPickable = false;
		isBlink = false;
		// Slot 0 is an empty name, so board steps begin at index 1.
		plr_waypoints = new Array(new object[] { "" });
		getMyBasicIds();
		isMovingToStart = false;
		speedtohome = 12;
		speedonboard = 10;
	}


	/// <summary>
	/// IndexOf must be above 0, so the colour has to follow a prefix, as in plrBlue2. The text left
	/// after removing "plr" plus the colour is parsed as the id, e.g. plrRed4 gives Red and 4.
	/// </summary>
	public void getMyBasicIds() {
		if (gameObject.name.IndexOf("Blue") > 0) plr_Color = "Blue";
		if (gameObject.name.IndexOf("Red") > 0) plr_Color = "Red";
		if (gameObject.name.IndexOf("Orange") > 0) plr_Color = "Orange";
		if (gameObject.name.IndexOf("Green") > 0) plr_Color = "Green";
		plr_Id = int.Parse(gameObject.name.Replace("plr" + plr_Color, ""));
		createWaypointArray();
	}


	public void createWaypointArray() {
		if (plr_Color == "Blue") {
			for (int i = 1; i < 49; i++) {
				plr_waypoints[i] = "mWayPoint" + i;
			}
			plr_waypoints[49] = "homeWpBlue1";
			plr_waypoints[50] = "homeWpBlue2";
			plr_waypoints[51] = "homeWpBlue3";
			plr_waypoints[52] = "homeWpBlue4";
			plr_waypoints[53] = "LastWaypoint";
		}

		// Each colour walks the 48 shared waypoints starting 12 further round than the previous
		// colour and wraps from 49 to 1. For Red (c = 12), step 1 is mWayPoint13, step 36 is
		// mWayPoint48, step 37 is mWayPoint1 and step 48 is mWayPoint12.
		int c = 12;
		if (plr_Color == "Red") {
			for (int i = 1; i < 49; i++) {
				c++;
				if (c >= 49) c = 1;
				plr_waypoints[i] = "mWayPoint" + c;
			}
			plr_waypoints[49] = "homeWpRed1";
			plr_waypoints[50] = "homeWpRed2";
			plr_waypoints[51] = "homeWpRed3";
			plr_waypoints[52] = "homeWpRed4";
			plr_waypoints[53] = "LastWaypoint";
		}

		c = 24;
		if (plr_Color == "Orange") {
			for (int i = 1; i < 49; i++) {
				c++;
				if (c >= 49) c = 1;
				plr_waypoints[i] = "mWayPoint" + c;
			}
			plr_waypoints[49] = "homeWpOrange1";
			plr_waypoints[50] = "homeWpOrange2";
			plr_waypoints[51] = "homeWpOrange3";
			plr_waypoints[52] = "homeWpOrange4";
			plr_waypoints[53] = "LastWaypoint";
		}

		c = 36;
		if (plr_Color == "Green") {
			for (int i = 1; i < 49; i++) {
				c++;
				if (c >= 49) c = 1;
				plr_waypoints[i] = "mWayPoint" + c;
			}
			plr_waypoints[49] = "homeWpGreen1";
			plr_waypoints[50] = "homeWpGreen2";
			plr_waypoints[51] = "homeWpGreen3";
			plr_waypoints[52] = "homeWpGreen4";
			plr_waypoints[53] = "LastWaypoint";
		}
	}

	public void Update() {
	}

	public void FixedUpdate() {
		if (isMovingToStart == true) {
			if (transform.position != plr_myStartPosition) {
				float step = speedtohome * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, plr_myStartPosition, step);
			} else {
				isMovingToStart = false;
				doneMovingToStart();
			}
		}

		if (isMovingOnBoard == true) {
			// The target height is fixed at 0.65 whatever the waypoint's own height.
			Vector3 sp = nextMoveTarget.transform.position;
			sp.y = 0.65f;
			// MoveTowards returns the target itself once a step covers the remaining distance, so
			// this comparison eventually matches.
			if (transform.position != sp) {
				float step = speedonboard * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, sp, step);
			} else {
				doneMovingOnBoardStep();
			}
		}
	}

	/// <summary>
	/// Advances one index per waypoint reached, and the next target is current + 1. Moving from 5
	/// with a target of 8 passes 6 and 7 and stops at 8.
	/// </summary>
	public void doneMovingOnBoardStep() {
		plr_currentPosition++;
		if (plr_currentPosition == plr_TargetPosition) {
			isMovingOnBoard = false;
			movingFinished();
		} else {
			nextMoveTarget = GameObject.Find(plr_waypoints[plr_currentPosition + 1] + "");
		}

		soundPlayer.GetComponent<sndMasterScript>().playSound(4);
	}

	/// <summary>
	/// Jumps to a waypoint index with no animation and ends 20 units below it. It then asks the
	/// dice object to update the home lights for this colour and id.
	/// </summary>
	public void fastMoveToHome(int inPosition) {
		plr_currentPosition = inPosition;
		plr_TargetPosition = inPosition;
		GameObject toGo = GameObject.Find(plr_waypoints[plr_currentPosition] + "");
		transform.position = toGo.transform.position;
		Vector3 tmpV3 = transform.position;
		tmpV3.y -= 20;
		transform.position = tmpV3;

		GameObject.Find("DiceWrp").GetComponent<diceBrain>().changeHomeLights(plr_Color, "lights" + plr_Color + "" + plr_Id);
	}

	public void OnTriggerEnter(Collider other) {
		// Outside game type 6, a hit needs several things at once. This cube must be moving, and
		// the other object must not be a kill object or this colour. This cube must still be on
		// the shared track (index 48 or less). The other cube must stand on this move's target
		// waypoint, and that target must not be mWayPoint1, 13, 25 or 37.
		if (isMovingOnBoard == true && glb_GameType != 6 && other.gameObject.name.IndexOf("kill") < 0 && other.gameObject.name.IndexOf(plr_Color) < 0 && plr_currentPosition <= 48 && (string)plr_waypoints[plr_TargetPosition] == other.gameObject.GetComponent<playerScript>().getCurrentWaypointStr() && (string)plr_waypoints[plr_TargetPosition] != "mWayPoint1" && (string)plr_waypoints[plr_TargetPosition] != "mWayPoint13" && (string)plr_waypoints[plr_TargetPosition] != "mWayPoint25" && (string)plr_waypoints[plr_TargetPosition] != "mWayPoint37") {
			GameObject.Find("LUDOBRAIN").GetComponent<gameBrain>().playerWasHit(other.gameObject.name);
			soundPlayer.GetComponent<sndMasterScript>().playSound(3);
		}

		// Game type 6 drops the target match, so any other-colour cube touched on the way is hit
		// unless it stands on one of those four waypoints.
		if (isMovingOnBoard == true && glb_GameType == 6 && other.gameObject.name.IndexOf("kill") < 0 && other.gameObject.name.IndexOf(plr_Color) < 0 && plr_currentPosition <= 48) {
			string cWp = other.gameObject.GetComponent<playerScript>().getCurrentWaypointStr();
			if (cWp != "mWayPoint1" && cWp != "mWayPoint13" && cWp != "mWayPoint25" && cWp != "mWayPoint37") {
				GameObject.Find("LUDOBRAIN").GetComponent<gameBrain>().playerWasHit(other.gameObject.name);
				soundPlayer.GetComponent<sndMasterScript>().playSound(3);
			}
		}
	}


	public string getCurrentWaypointStr() {
		return plr_waypoints[plr_currentPosition] + "";
	}

	/// <summary>
	/// Clearing isPickable first means further clicks are ignored until makePickable runs again.
	/// </summary>
	public void OnMouseUp() {
		if (isPickable == true) {
			isPickable = false;
			GameObject.Find("LUDOBRAIN").GetComponent<gameBrain>().cubePickedToMove(gameObject.name);
		}
	}

	/// <summary>
	/// Raises the cube by 1, and makeUnPickable lowers it by 1, so the two calls must pair or the
	/// height drifts.
	/// </summary>
	public void makePickable() {
		isPickable = true;
		Vector3 tmpV3 = transform.position;
		tmpV3.y += 1;
		transform.position = tmpV3;
		isBlink = true;
		StartCoroutine(blink());
	}



	public void makeUnPickable() {
		isBlink = false;
		unBlink();
		isPickable = false;
		Vector3 tmpV3 = transform.position;
		tmpV3.y -= 1;
		transform.position = tmpV3;
	}

	public void moveToStart() {
		isMovingToStart = true;
		plr_currentPosition = 0;
		plr_TargetPosition = 0;
	}

	public void doneMovingToStart() {
		transform.position = plr_myStartPosition;
		transform.rotation = plr_myStartRotation;
	}

	/// <summary>
	/// Like fastMoveToHome, but restores the start height and leaves the home lights alone.
	/// </summary>
	public void fastMoveTo(int inPosition) {
		plr_currentPosition = inPosition;
		plr_TargetPosition = inPosition;
		GameObject toGo = GameObject.Find(plr_waypoints[plr_currentPosition] + "");
		transform.position = toGo.transform.position;
		Vector3 tmpV3 = transform.position;
		tmpV3.y = plr_myStartPosition.y;
		transform.position = tmpV3;
	}

	public void teleportToZero() {
		transform.position = plr_myStartPosition;
		transform.rotation = plr_myStartRotation;
		plr_currentPosition = 0;
		plr_TargetPosition = 0;
	}


	/// <summary>
	/// Toggles the renderer every 0.25 s. The loop exits at its next check after isBlink clears,
	/// which can leave the mesh hidden; unBlink re-enables it.
	/// </summary>
	public IEnumerator blink() {
		MeshRenderer myRend = GetComponent<MeshRenderer>();
		bool myState = true;
		while (isBlink == true) {
			myState = !myState;
			myRend.enabled = myState;
			yield return new WaitForSeconds(0.25f);
		}
	}


	public void unBlink() {
		isBlink = false;
		MeshRenderer myRend = GetComponent<MeshRenderer>();
		myRend.enabled = true;
	}

	public string getCurWpName() {
		return plr_waypoints[plr_currentPosition] + "";
	}


	/// <summary>
	/// Looks ahead only on the shared track, e.g. at 45 a roll of 3 gives the name at 48 and a roll
	/// of 4 gives "na".
	/// </summary>
	public string getFutureWpName(int inRoll) {
		string cStr;
		if (plr_currentPosition + inRoll <= 48) {
			cStr = plr_waypoints[plr_currentPosition + inRoll] + "";
		} else {
			cStr = "na";
		}
		return cStr;
	}
}
