/*
 * Runs one Ludo match on a Unity scene: it seats the four colours, sets up pieces and the board
 * for the chosen game mode, then drives the roll, pick, move and next-turn cycle. Seats are
 * numbered 1 to 4 and index the parallel arrays gm_PlayerType and gm_PlayerColors. Each piece is
 * found by a name such as "plrBlue3", and its position is read from playerScript. A finished roll
 * enters at diceRollFinished, goes through piecesThatCanMove, then either moves at once or lets
 * the human or the AI pick, and ends in movePlayer. movePlayerFinished leads to switchTurn, which
 * checks for game over, passes the turn and unlocks or starts the dice. whosTurn, lastRolled,
 * extraRollForHit and pickableCubes carry state between these calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityScript.Lang;


[System.Serializable]
public class gameBrain : MonoBehaviour
{
	/// <summary>
	/// Seat types indexed 1 to 4, so a seat number or whosTurn can be used directly; index 0 is an
	/// unused blank. Values read are "Human", "Bot" and "None".
	/// </summary>
	string[] gm_PlayerType;
	/// <summary>
	/// Seat colours in the same order; they form the piece names "plr" + colour + 1..4 and pick the
	/// colour checks in aiCanHitPlayer.
	/// </summary>
	string[] gm_PlayerColors;
	/// <summary>
	/// Seat whose turn it is, kept in 1..4 by the wrap in switchTurn.
	/// </summary>
	int whosTurn;
	/// <summary>
	/// Die value of the current roll. Move rules, the AI, and the extra turn on a 6 in
	/// movePlayerFinished and switchTurn all read it.
	/// </summary>
	int lastRolled;
	/// <summary>
	/// Counts turn cycles; it grows each time whosTurn wraps from 4 back to 1.
	/// </summary>
	int nrOfRounds;
	int nrOfRoundsMax;
	/// <summary>
	/// Pending bonus turns from hits. While above zero, switchTurn keeps the same seat, then resets
	/// it, so several hits in one move still give one extra turn.
	/// </summary>
	int extraRollForHit;
 
	/// <summary>
	/// Names of the pieces offered for the current roll, kept so cubePickedToMove can undo
	/// makePickable on them.
	/// </summary>
	Array pickableCubes;
 
	/// <summary>
	/// Mode names indexed by gmd_MainGameType, 0 to 8.
	/// </summary>
	string[] tofGames;
 
	public GameObject gameProgressUiText;
	public GameObject killCubePrefab;
	public GameObject gui_GameOverPanel;
	public GameObject gui_GameNameGo;
	public GameObject d3_Text_Classic;
	public GameObject d3_Text_Blitz;
	public GameObject d3_Text_Death;
	public GameObject d3_Text_Timed;
	public GameObject d3_Text_Battles;
	public GameObject gameData;
	/// <summary>
	/// Mode id; without a GameData object it keeps the value set in the inspector.
	/// </summary>
	public int gmd_MainGameType;
	/// <summary>
	/// Opponent count; only 1, 2 or 3 change the seating in loadLevelFromGameData.
	/// </summary>
	public int gmd_GameOpons;
	public Material mantinelMat_Blue;
	public Material mantinelMat_Red;
	public Material mantinelMat_Green;
	public Material mantinelMat_Grey;
	
	//---[ START OF AWAKE ]---------------------
	public virtual void Awake()
	{
		tofGames = new [] {"Ludo Game","Classic Ludo","Classic Fast Start","Classic EZ Rules","Timed Score","One Cube Blitz","Deathmatch","Minefield","Battlefield"};
		
		gameProgressUiText.GetComponent<Text>().text = "WELCOME TO LUDO ARENA! Please wait...";
		
		// Default seating: Blue human, Red and Green bots, Orange empty.
		gm_PlayerType = new [] {"","Human","Bot","None","Bot"};
		gm_PlayerColors = new [] {"","Blue","Red","Orange","Green"};
 
		// When no GameData object exists, the mode and opponent count stay at their inspector
		// values.
		gameData = GameObject.Find("GameData");
		if(!gameData)
		{
			// CONTINUE AS USUAL
			gm_PlayerType = new [] {"","Human","Bot","None","Bot"};
			gm_PlayerColors = new [] {"","Blue","Red","Orange","Green"};
		}
		else
		{
			// LOAD FROM GAME DATA
			loadLevelFromGameData();
		}
	}
	//---[ END OF AWAKE ]---------------------
	
	//---[ START OF loadLevelFromGameData ]---------------------
	public virtual void  loadLevelFromGameData ()
	{
		// Seat 1 is Human in every branch below, so a seat always exists to take turns.
		gmd_MainGameType = gameData.GetComponent<gameDataScript>().gdscr_MainGameId;
		gmd_GameOpons = gameData.GetComponent<gameDataScript>().gdscr_NrOfOpponents;
		// With one opponent the two players sit in seats 1 and 3; any other count keeps the
		// seating set in Awake.
		if(gmd_GameOpons == 1)
		{
			gm_PlayerType = new [] {"","Human","None","Bot","None"};
		}
		else if(gmd_GameOpons == 2)
		{
			gm_PlayerType = new [] {"","Human","Bot","None","Bot"};
		}
		else if(gmd_GameOpons == 3)
		{
			gm_PlayerType = new [] {"","Human","Bot","Bot","Bot"};
		}
	}
	//---[ END OF loadLevelFromGameData ]---------------------
	
	//---[ START OF Start ]---------------------
	public virtual void Start()
	{
		// Unity runs Start after Awake, so the seating loaded from GameData is already in place
		// here.
		whosTurn = 1;
		extraRollForHit = 0;
		nrOfRounds = 1;
		nrOfRoundsMax = 20;
 
		// Absent seats are hidden, and pieces learn the mode through broadcastGameType before any
		// move is made.
		RemovePlayersNotInGame();
		broadcastGameType();
		DropMines();
		
		// Modes 2, 3, 4, 6 and 7 begin with piece 1 of each active seat on square 1; modes 0, 1
		// and 8 start every piece at 0.
		if(gmd_MainGameType == 2 || gmd_MainGameType == 3 || gmd_MainGameType == 4 || gmd_MainGameType == 6 || gmd_MainGameType == 7)
		{
			for(int i = 1; i <= 4; i++)
			{
				if(gm_PlayerType[i] != "None")
				{
					GameObject.Find(("plr" + gm_PlayerColors[i]) + 1).GetComponent<playerScript>().fastMoveTo(1);
				}
			}
		}
		
		// In blitz mode, pieces 1 to 3 are sent straight home to 53, so only piece 4 races from
		// position 1. Each seat therefore starts at 159 of the 212 points.
		if(gmd_MainGameType == 5)
		{
			for(int i = 1; i <= 4; i++)
			{
				if(gm_PlayerType[i] != "None")
				{
					GameObject.Find(("plr" + gm_PlayerColors[i]) + 1).GetComponent<playerScript>().fastMoveToHome(53);
					GameObject.Find(("plr" + gm_PlayerColors[i]) + 2).GetComponent<playerScript>().fastMoveToHome(53);
					GameObject.Find(("plr" + gm_PlayerColors[i]) + 3).GetComponent<playerScript>().fastMoveToHome(53);
					GameObject.Find(("plr" + gm_PlayerColors[i]) + 4).GetComponent<playerScript>().fastMoveTo(1);
				}
			}
		}
		
		delayedProgressGui();
		printGameName();
		showLabel3dText();
		// Needs an object named ADMASTER in the scene; the message is sent by name.
		GameObject.Find("ADMASTER").SendMessage("RequestInter");
	}
	//---[ END OF Start ]---------------------
	
	//---[ START OF RemovePlayersNotInGame ]---------------------
	public virtual void  RemovePlayersNotInGame ()
	{
		// Pieces of "None" seats are only lowered to y = -0.15, not removed, so later name lookups
		// still find them and their positions stay 0.
		GameObject myP1 = null;
		Vector3 newPos = new Vector3();
		for(int i = 1; i <= 4; i++)
		{
			if(gm_PlayerType[i] == "None")
			{
				myP1 = GameObject.Find(("plr" + gm_PlayerColors[i]) + 1);
				newPos = myP1.transform.position;
				newPos.y = -0.15f;
				myP1.transform.position = newPos;
				myP1 = GameObject.Find(("plr" + gm_PlayerColors[i]) + 2);
				newPos = myP1.transform.position;
				newPos.y = -0.15f;
				myP1.transform.position = newPos;
				myP1 = GameObject.Find(("plr" + gm_PlayerColors[i]) + 3);
				newPos = myP1.transform.position;
				newPos.y = -0.15f;
				myP1.transform.position = newPos;
				myP1 = GameObject.Find(("plr" + gm_PlayerColors[i]) + 4);
				newPos = myP1.transform.position;
				newPos.y = -0.15f;
				myP1.transform.position = newPos;
			}
		}
	}
	//---[ END OF RemovePlayersNotInGame ]---------------------
	
	//---[ START OF diceRollFinished ]---------------------
	public virtual void  diceRollFinished ( int inRolledNumber  )
	{
		// Stored first because piecesThatCanMove and movePlayer read lastRolled rather than the
		// argument.
		lastRolled = inRolledNumber;
		Array arrayTemp = piecesThatCanMove();
		// A single candidate moves without asking, even for a human. No candidate goes straight to
		// movePlayerFinished, so a 6 still gives the same seat another roll.
		if(arrayTemp.length == 1)
		{
			movePlayer(inRolledNumber, ((string) (arrayTemp[0])));
		}
		else if(arrayTemp.length > 1)
		{
			if(gm_PlayerType[whosTurn] == "Human")
			{
				makeCubesPickable(arrayTemp);
			}
			else if(gm_PlayerType[whosTurn] == "Bot")
			{
				// Stored for bots too, although cubePickedToMove skips the un-pick loop for them.
				pickableCubes = arrayTemp;
				doAiMove(arrayTemp);
			}
		}
		else if(arrayTemp.length < 1)
		{
			movePlayerFinished();
		}
	}
	//---[ END OF diceRollFinished ]---------------------
	
	//---[ START OF makeCubesPickable ]---------------------
	public virtual void  makeCubesPickable ( Array inArray  )
	{
		// Kept so the same pieces can be made unpickable once one is chosen.
		pickableCubes = inArray;
		for (int i = 0; i < inArray.length; i++)
		{
			GameObject.Find((string)inArray[i]).GetComponent<playerScript>().makePickable();
		}
	}
	//---[ END OF makeCubesPickable ]---------------------
	
	//---[ START OF cubePickedToMove ]---------------------
	public virtual void  cubePickedToMove ( string inPickedName  )
	{
		// Bot pieces were never made pickable, so only a human pick needs the reset. The list is
		// cleared in both cases.
		if(gm_PlayerType[whosTurn] != "Bot")
		{
			for (int i = 0; i < pickableCubes.length; i++)
			{
				GameObject.Find((string)pickableCubes[i]).GetComponent<playerScript>().makeUnPickable();
			}
		}
		pickableCubes = new Array();
		movePlayer(lastRolled, inPickedName);
	}
	//---[ END OF cubePickedToMove ]---------------------
	
	//---[ START OF piecesThatCanMove ]---------------------
	public virtual Array  piecesThatCanMove ()
	{
		// A piece at 0 qualifies only on a 6. A piece on the board qualifies if it would not pass
		// 53: at 50 a roll of 3 reaches 53 and is allowed, while a 4 would reach 54 and is not. A
		// piece at 53 can never qualify.
		Array movablePieces = new Array();
		GameObject curTemp = null;
		int curPos;
		bool stopLook;
		for(int i = 1; i <= 4; i++)
		{
			// stopLook keeps each piece from being added twice in one pass.
			stopLook = false;
			curTemp = GameObject.Find(("plr" + gm_PlayerColors[whosTurn]) + "" + i);
			curPos = curTemp.GetComponent<playerScript>().plr_currentPosition;
			if(curPos == 0 && lastRolled == 6 && !stopLook)
			{
				movablePieces.push(curTemp.name);
				stopLook = true;
			}
			if(curPos > 0 && (lastRolled + curPos) <= 53 && !stopLook)
			{
				movablePieces.push(curTemp.name);
				stopLook = true;
			}
		}
		return movablePieces;
	}
	//---[ END OF piecesThatCanMove ]---------------------
	
	//---[ START OF doAiMove ]---------------------
	public virtual void  doAiMove ( Array inArrayNames )
	{
		// AI priority: first a move that hits an opponent, then one landing on 49 to 53, then one
		// landing on waypoint 1, 13, 25 or 37, else a random pick. Each branch returns after one
		// move.
		for(int i = 0; i < inArrayNames.length; i++)
		{
			if(aiCanHitPlayer(((string) (inArrayNames[i]))) != "")
			{
				cubePickedToMove(((string) (inArrayNames[i])));
				return;
			}
		}
		
		for(int i = 0; i < inArrayNames.length; i++)
		{
			// Position plus roll; for a piece at 0 this is the roll itself, not the square
			// movePlayer will actually use.
			int landingPos = GameObject.Find(((string) (inArrayNames[i]))).GetComponent<playerScript>().plr_currentPosition + lastRolled;
			if(landingPos >= 49 && landingPos <= 53)
			{
				cubePickedToMove(((string) (inArrayNames[i])));
				return;
			}
		}
		
		for(int i = 0; i < inArrayNames.length; i++)
		{
			string futurePos = GameObject.Find(((string) (inArrayNames[i]))).GetComponent<playerScript>().getFutureWpName(lastRolled);
			if(futurePos == "mWayPoint1" || futurePos == "mWayPoint13" || futurePos == "mWayPoint25" || futurePos == "mWayPoint37")
			{
				cubePickedToMove(((string) (inArrayNames[i])));
				return;
			}
		}
		
		// The integer Random.Range excludes its upper bound, so the index is 0 to length-1.
		int rndNr = Random.Range(0,inArrayNames.length);
		cubePickedToMove(((string) (inArrayNames[rndNr])));
	}
	//---[ END OF doAiMove ]---------------------
	
	//---[ START OF aiCanHitPlayer ]---------------------
	public virtual string  aiCanHitPlayer ( string inStrName  )
	{
		GameObject curTemp = null;
		// Compares the waypoint the moving piece would reach with the current waypoint of every
		// piece of the other three colours. The first match in Blue, Red, Orange, Green order is
		// returned; "" means no hit.
		string futureWpName = GameObject.Find(inStrName).GetComponent<playerScript>().getFutureWpName(lastRolled);
		string curWpName = null;
		if(gm_PlayerColors[whosTurn] != "Blue" && gm_PlayerType[whosTurn] != "None")
		{
			for(int i = 1; i <= 4; i++)
			{
				curTemp = GameObject.Find("plrBlue" + i);
				curWpName = curTemp.GetComponent<playerScript>().getCurWpName();
				if(curWpName == futureWpName)
				{
					return curTemp.name;
				}
			}
		}
		
		if(gm_PlayerColors[whosTurn] != "Red" && gm_PlayerType[whosTurn] != "None")
		{
			for(int i = 1; i <= 4; i++)
			{
				curTemp = GameObject.Find("plrRed" + i);
				curWpName = curTemp.GetComponent<playerScript>().getCurWpName();
				if(curWpName == futureWpName)
				{
					return curTemp.name;
				}
			}
		}
		
		if(gm_PlayerColors[whosTurn] != "Orange" && gm_PlayerType[whosTurn] != "None")
		{
			for(int i = 1; i <= 4; i++)
			{
				curTemp = GameObject.Find("plrOrange" + i);
				curWpName = curTemp.GetComponent<playerScript>().getCurWpName();
				if(curWpName == futureWpName)
				{
					return curTemp.name;
				}
			}
		}
		
		if(gm_PlayerColors[whosTurn] != "Green" && gm_PlayerType[whosTurn] != "None")
		{
			for(int i = 1; i <= 4; i++)
			{
				curTemp = GameObject.Find("plrGreen" + i);
				curWpName = curTemp.GetComponent<playerScript>().getCurWpName();
				if(curWpName == futureWpName)
				{
					return curTemp.name;
				}
			}
		}
		
		return "";
	}
	//---[ END OF aiCanHitPlayer ]---------------------
	
	//---[ START OF movePlayer ]---------------------
	public virtual void  movePlayer ( int inByHowMany, string inPlayerName  )
	{
		GameObject objTemp = GameObject.Find(inPlayerName);
		int curPos = objTemp.GetComponent<playerScript>().plr_currentPosition;
		// Entering the board always moves one step to square 1, whatever inByHowMany says; the
		// test uses lastRolled.
		if(curPos == 0 && lastRolled == 6)
		{
			objTemp.GetComponent<playerScript>().startMovingOnBoard(1);
		}
		else
		{
			objTemp.GetComponent<playerScript>().startMovingOnBoard(inByHowMany);
		}
	}
	//---[ END OF movePlayer ]---------------------
	
	//---[ START OF movePlayerFinished ]---------------------
	public virtual void  movePlayerFinished ()
	{
		// On a 6 the turn is settled at once and the dice colour is left as is, since switchTurn
		// keeps the same seat. Other rolls wait 1.5 s, then switch and recolour the dice for the
		// new seat.
		if(lastRolled == 6)
		{
			switchTurn();
		}
		else
		{
			StartCoroutine(slowCallSwitchPlayer(1.5f));
		}
	}
	//---[ END OF movePlayerFinished ]---------------------
	
	//---[ START OF slowCallSwitchPlayer ]---------------------
	public virtual IEnumerator  slowCallSwitchPlayer ( float inDelay  )
	{
		yield return new WaitForSeconds(inDelay);
		switchTurn();
		GameObject.Find("DiceWrp").GetComponent<diceBrain>().changeDiceColor(gm_PlayerColors[whosTurn] + "");
	}
	//---[ END OF slowCallSwitchPlayer ]---------------------
	
	//---[ START OF switchTurn ]---------------------
	public virtual void  switchTurn ()
	{
		// Game over is checked for the seat that just moved, before whosTurn changes.
		calculateShowProgress();
		if(checkGameOver(whosTurn) == true)
		{
			doGameOverThingy(whosTurn);
		}
		else
		{
			// The turn passes only when no 6 was rolled and no hit bonus is pending. The loop
			// skips "None" seats; from seat 4 with Orange empty it goes 4→1 and adds a round. It
			// stops only if some seat is active, and every seating set in Awake has seat 1 active.
			if(lastRolled != 6 && extraRollForHit <= 0)
			{
				while(true){
					whosTurn++;
					if(whosTurn > 4)
					{
						whosTurn = 1;
						nrOfRounds++;
					}
					if(gm_PlayerType[whosTurn] != "None")
					{
						break;
					}
				}
			}
			if(gmd_MainGameType == 4) printGameName();
			// nrOfRounds starts at 1, so the timed game ends when the count wraps to 20, after 19
			// full cycles. The seat with the highest sum wins.
			if(gmd_MainGameType == 4 && nrOfRounds >= nrOfRoundsMax)
			{
				doGameOverThingy(whoWinsTimed());
				return;
			}
			extraRollForHit = 0;
			// In modes 3, 5 and 7, a seat with no piece on squares 1 to 52 gets one placed on
			// square 1 before rolling.
			if(gmd_MainGameType == 3 || gmd_MainGameType == 7 || gmd_MainGameType == 5)
			{
				if(ezRuleCheckNoPlayersOnBoard(whosTurn) == true)
				{
					ezRulePlaceOneOnBoard(whosTurn);
				}
			}
			if(gm_PlayerType[whosTurn] == "Human")
			{
				// Humans roll themselves through the unlocked dice; bots start their roll here.
				GameObject.Find("DiceWrp").GetComponent<diceBrain>().isUnlocked = true;
			}
			else if(gm_PlayerType[whosTurn] == "Bot")
			{
				GameObject.Find("DiceWrp").GetComponent<diceBrain>().initRoll();
			}
		}
	}
	//---[ END OF switchTurn ]---------------------
	
	//---[ START OF ezRuleCheckNoPlayersOnBoard ]---------------------
	public virtual bool  ezRuleCheckNoPlayersOnBoard ( int inPlrId  )
	{
		GameObject obj0 = null;
		int i;
		for(i = 1; i <= 4; i++)
		{
			obj0 = GameObject.Find(("plr" + gm_PlayerColors[inPlrId]) + "" + i);
			// Pieces at 0 and at 53 both count as off the board.
			if(obj0.GetComponent<playerScript>().plr_currentPosition >= 1 && obj0.GetComponent<playerScript>().plr_currentPosition <= 52)
			{
				return false;
			}
		}
		return true;
	}
	//---[ END OF ezRuleCheckNoPlayersOnBoard ]---------------------
	
	//---[ START OF ezRulePlaceOneOnBoard ]---------------------
	public virtual void  ezRulePlaceOneOnBoard ( int inPlrId  )
	{
		GameObject obj0 = null;
		for(int i = 1; i <= 4; i++)
		{
			obj0 = GameObject.Find(("plr" + gm_PlayerColors[inPlrId]) + "" + i);
			// Takes the lowest-numbered piece still at 0; if every idle piece is at 53, nothing is
			// placed.
			if(obj0.GetComponent<playerScript>().plr_currentPosition == 0)
			{
				obj0.GetComponent<playerScript>().fastMoveTo(1);
				break;
			}
		}
	}
	//---[ END OF ezRulePlaceOneOnBoard ]---------------------
	
	//---[ START OF doGameOverThingy ]---------------------
	public virtual void  doGameOverThingy ( int inPlrId  )
	{
		string gameOverText;
		// Any non-Bot winner gets the victory text, and a "None" seat never reaches this point.
		if(gm_PlayerType[inPlrId] == "Bot")
		{
			GameObject.Find("SoundMaster").GetComponent<sndMasterScript>().playSound(100);
			gameOverText = (getNameAndColor(inPlrId) + " has defeated everyone including you! \n GLORIOUS VICTORY! \n Better Luck Next Time!");
			gui_GameOverPanel.SetActive(true);
			GameObject.Find("GameOverPanelTxt1").GetComponent<Text>().text = "[YOU HAVE FAILED!]";
			GameObject.Find("GameOverPanelTxt2").GetComponent<Text>().text = gameOverText;
		}
		else
		{
			GameObject.Find("SoundMaster").GetComponent<sndMasterScript>().playSound(101);
			gui_GameOverPanel.SetActive(true);
			gameOverText = "Ludo Master, " + getNameAndColor(inPlrId) + ", wins this game! \n MARVELOUS VICTORY! \n All Hail " + getNameAndColor(inPlrId) + " !";
			GameObject.Find("GameOverPanelTxt1").GetComponent<Text>().text = "[YOU ARE VICTORIOUS!]";
			GameObject.Find("GameOverPanelTxt2").GetComponent<Text>().text = gameOverText;
		}
		// Invoke finds ShowAdNow by its string name, so renaming that method would break the call.
		Invoke("ShowAdNow", 0.35f);
	}
	//---[ END OF doGameOverThingy ]---------------------
	
	//---[ START OF ShowAdNow ]---------------------
	public virtual void  ShowAdNow ()
	{
		GameObject.Find("ADMASTER").SendMessage("DisplayInter");
	}
	//---[ END OF ShowAdNow ]---------------------
	
	//---[ START OF checkGameOver ]---------------------
	public virtual bool  checkGameOver ( int inPlrId  )
	{
		// The sum reaches 212 only when all four pieces sit on 53 (4 × 53). Modes 0 and 8 never
		// end through this check.
		return (gmd_MainGameType >= 1 && gmd_MainGameType <= 7) && returnProgressSumInt(inPlrId) >= 212;
	}
	//---[ END OF checkGameOver ]---------------------
	
	//---[ START OF playerWasHit ]---------------------
	public virtual void  playerWasHit ( string inPlayerString )
	{
		// Grants the mover a bonus turn through switchTurn. The hit piece is sunk 5.5 units below
		// the board, and a kill cube spawned 1.5 above it is told its name, colour and id.
		extraRollForHit++;
		GameObject objTemp1 = GameObject.Find(inPlayerString);
		Vector3 copyPos = objTemp1.transform.position;
		copyPos.y += 1.50f;
		GameObject killCubeCopy = GameObject.Instantiate(killCubePrefab,copyPos,objTemp1.transform.rotation);
		Vector3 hiddenPos = objTemp1.transform.position;
		hiddenPos.y = objTemp1.transform.position.y - 5.50f;
		objTemp1.transform.position = hiddenPos;
		string idColor = objTemp1.GetComponent<playerScript>().plr_Color;
		int idNr = objTemp1.GetComponent<playerScript>().plr_Id;
		killCubeCopy.GetComponent<destroyCube>().startDestroying(inPlayerString,idColor,idNr);
	}
	//---[ END OF playerWasHit ]---------------------
	
	//---[ START OF playerWasHitByMine ]---------------------
	public virtual void  playerWasHitByMine ( string inPlayerString )
	{
		// Same handling as playerWasHit but without a bonus turn.
		GameObject objTemp1 = GameObject.Find(inPlayerString);
		Vector3 copyPos = objTemp1.transform.position;
		copyPos.y += 1.50f;
		GameObject killCubeCopy = GameObject.Instantiate(killCubePrefab,copyPos,objTemp1.transform.rotation);
		Vector3 hiddenPos = objTemp1.transform.position;
		hiddenPos.y = objTemp1.transform.position.y - 5.50f;
		objTemp1.transform.position = hiddenPos;
		string idColor = objTemp1.GetComponent<playerScript>().plr_Color;
		int idNr = objTemp1.GetComponent<playerScript>().plr_Id;
		killCubeCopy.GetComponent<destroyCube>().startDestroying(inPlayerString,idColor,idNr);
	}
	//---[ END OF playerWasHitByMine ]---------------------
	
	//---[ START OF delayedProgressGui ]---------------------
	public virtual void  delayedProgressGui ()
	{
		StartCoroutine(slowCallGuiAtStart(1.5f));
	}
	//---[ END OF delayedProgressGui ]---------------------
	
	//---[ START OF slowCallGuiAtStart ]---------------------
	public virtual IEnumerator  slowCallGuiAtStart ( float inDelay  )
	{
		yield return new WaitForSeconds(inDelay);
		calculateShowProgress();
	}
	//---[ END OF slowCallGuiAtStart ]---------------------
	
	//---[ START OF calculateShowProgress ]---------------------
	public virtual void  calculateShowProgress ()
	{
		string newProgResult = "";
		for(int i = 1; i <= 4; i++)
		{
			// Timed mode shows raw position sums as points; every other mode shows a percentage.
			if(gm_PlayerType[i] != "None" && gmd_MainGameType != 4)
			{
				float tempFloat = returnProgressFor(gm_PlayerColors[i]);
				newProgResult += ("[" + getNameAndColor(i) + ": " + Mathf.RoundToInt(tempFloat) + "%] - ");
			}
			if(gm_PlayerType[i] != "None" && gmd_MainGameType == 4)
			{
				int tempInt = returnProgressSumInt(i);
				newProgResult += ("[" + getNameAndColor(i) + ": " + tempInt + " pts] - ");
			}
		}
		// Trims the trailing " - " of the last entry. It relies on at least one active seat, or
		// Substring gets a negative length.
		gameProgressUiText.GetComponent<Text>().text = newProgResult.Substring(0,newProgResult.Length - 3);
	}
	//---[ END OF calculateShowProgress ]---------------------
	
	//---[ START OF getNameAndColor ]---------------------
	public virtual string  getNameAndColor ( int inPlrId  )
	{
		// Wraps the label in a Unity rich-text colour tag; any seat not typed "Human" is labelled
		// Bot.
		string colorNameAndType = "";
		if(gm_PlayerColors[inPlrId] == "Blue")
		{
			colorNameAndType += "<color=#1BB2FFFF>";
			colorNameAndType += "Blue ";
			if(gm_PlayerType[inPlrId] == "Human")
			{
				colorNameAndType += "Player";
			}
			else
			{
				colorNameAndType += "Bot";
			}
			colorNameAndType += "</color>";
		}
		if(gm_PlayerColors[inPlrId] == "Red")
		{
			colorNameAndType += "<color=#FF2328FF>";
			colorNameAndType += "Red ";
			if(gm_PlayerType[inPlrId] == "Human")
			{
				colorNameAndType += "Player";
			}
			else
			{
				colorNameAndType += "Bot";
			}
			colorNameAndType += "</color>";
		}
		if(gm_PlayerColors[inPlrId] == "Orange")
		{
			colorNameAndType += "<color=#FFAB23FF>";
			colorNameAndType += "Orange ";
			if(gm_PlayerType[inPlrId] == "Human")
			{
				colorNameAndType += "Player";
			}
			else
			{
				colorNameAndType += "Bot";
			}
			colorNameAndType += "</color>";
		}
		if(gm_PlayerColors[inPlrId] == "Green")
		{
			colorNameAndType += "<color=#8FC254FF>";
			colorNameAndType += "Green ";
			if(gm_PlayerType[inPlrId] == "Human")
			{
				colorNameAndType += "Player";
			}
			else
			{
				colorNameAndType += "Bot";
			}
			colorNameAndType += "</color>";
		}
		return colorNameAndType;
	}
	//---[ END OF getNameAndColor ]---------------------
	
	//---[ START OF returnProgressFor ]---------------------
	public virtual float  returnProgressFor ( string inColor  )
	{
		float curPos = 0;
		GameObject tempObjLdo = null;
		for(int i = 1; i <= 4; i++)
		{
			tempObjLdo = GameObject.Find(("plr" + inColor) + "" + i);
			curPos += tempObjLdo.GetComponent<playerScript>().plr_currentPosition;
		}
		// Dividing by 2.12 turns a sum out of 212 into a percent: a sum of 106 gives 50. Sums of 0
		// or 1 show 0%, so one piece on square 1 reads as 0.
		if(curPos > 1)
		{
			return curPos / 2.12f;
		}
		else
		{
			return 0;
		}
	}
	//---[ END OF returnProgressFor ]---------------------
	
	//---[ START OF returnProgressSumInt ]---------------------
	public virtual int  returnProgressSumInt ( int inPlayerId  )
	{
		int totalSum = 0;
		for(int i = 1; i <= 4; i++)
		{
			totalSum += GameObject.Find(("plr" + gm_PlayerColors[inPlayerId]) + "" + i).GetComponent<playerScript>().plr_currentPosition;
		}
		return totalSum;
	}
	//---[ END OF returnProgressSumInt ]---------------------
	
	//---[ START OF printGameName ]---------------------
	public virtual void  printGameName ()
	{
		if(gmd_MainGameType == 4)
		{
			gui_GameNameGo.GetComponent<Text>().text = "[<color=#00CAFFFF>" + getGameName() + "</color>: Round " + nrOfRounds + " of " + nrOfRoundsMax + "]";
		}
		else
		{
			gui_GameNameGo.GetComponent<Text>().text = "[<color=#00CAFFFF>Game:</color> " + getGameName() + "]";
		}
	}
	//---[ END OF printGameName ]---------------------
	
	//---[ START OF getGameName ]---------------------
	public virtual string  getGameName ()
	{
		// gmd_MainGameType outside 0 to 8 would throw here.
		return tofGames[gmd_MainGameType];
	}
	//---[ END OF getGameName ]---------------------
	
	//---[ START OF showLabel3dText ]---------------------
	public virtual void  showLabel3dText ()
	{
		// Modes 0 to 3 get the Classic label with blue rails, 4 Timed with green, 5 and 6 red, and
		// 7 and 8 the Battles label with grey.
		if(gmd_MainGameType >= 0 && gmd_MainGameType <= 3)
		{
			d3_Text_Classic.SetActive(true);
			changeMantinelMats(1);
		}
		if(gmd_MainGameType == 4)
		{
			d3_Text_Timed.SetActive(true);
			changeMantinelMats(3);
		}
		if(gmd_MainGameType == 5)
		{
			d3_Text_Blitz.SetActive(true);
			changeMantinelMats(2);
		}
		if(gmd_MainGameType == 6)
		{
			d3_Text_Death.SetActive(true);
			changeMantinelMats(2);
		}
		if(gmd_MainGameType == 7 || gmd_MainGameType == 8)
		{
			d3_Text_Battles.SetActive(true);
			changeMantinelMats(4);
		}
	}
	//---[ END OF showLabel3dText ]---------------------
	
	//---[ START OF changeMantinelMats ]---------------------
	public virtual void  changeMantinelMats ( int inMatId  )
	{
		Material matTemp = null;
		// Rail material ids: 2 red, 3 green, 4 grey, any other value blue. It is applied to the
		// objects Mantinel1 to Mantinel4.
		if(inMatId == 2)
		{
			matTemp = mantinelMat_Red;
		}
		else if(inMatId == 3)
		{
			matTemp = mantinelMat_Green;
		}
		else if(inMatId == 4)
		{
			matTemp = mantinelMat_Grey;
		}
		else
		{
			matTemp = mantinelMat_Blue;
		}
		GameObject objT2 = null;
		for(int i = 1; i <= 4; i++)
		{
			objT2 = GameObject.Find("Mantinel" + i);
			objT2.GetComponent<Renderer>().material = matTemp;
		}
	}
	//---[ END OF changeMantinelMats ]---------------------
	
	//---[ START OF whoWinsTimed ]---------------------
	public virtual int  whoWinsTimed ()
	{
		int lastTopInt = 0;
		int topInt = 0;
		for(int i = 1; i <= 4; i++)
		{
			if(gm_PlayerType[i] != "None")
			{
				// Uses >=, so a tie goes to the higher seat number. Since topInt starts at 0, the
				// first active seat always qualifies, and 0 comes back only if no seat is active.
				if(returnProgressSumInt(i) >= topInt)
				{
					topInt = returnProgressSumInt(i);
					lastTopInt = i;
				}
			}
		}
		return lastTopInt;
	}
	//---[ END OF whoWinsTimed ]---------------------
	
	//---[ START OF broadcastGameType ]---------------------
	public virtual void  broadcastGameType ()
	{
		for(int i = 1; i <= 4; i++)
		{
			// Only active seats' pieces are told the mode.
			if(gm_PlayerType[i] != "None")
			{
				GameObject.Find(("plr" + gm_PlayerColors[i]) + 1).GetComponent<playerScript>().glb_GameType = gmd_MainGameType;
				GameObject.Find(("plr" + gm_PlayerColors[i]) + 2).GetComponent<playerScript>().glb_GameType = gmd_MainGameType;
				GameObject.Find(("plr" + gm_PlayerColors[i]) + 3).GetComponent<playerScript>().glb_GameType = gmd_MainGameType;
				GameObject.Find(("plr" + gm_PlayerColors[i]) + 4).GetComponent<playerScript>().glb_GameType = gmd_MainGameType;
			}
		}
	}
	//---[ END OF broadcastGameType ]---------------------
	
	//---[ START OF DropMines ]---------------------
	public virtual void  DropMines ()
	{
		// Minefield (mode 7) sets the four mines to height 0.165; every other mode deletes them.
		// The mines must exist in the scene either way.
		if(gmd_MainGameType == 7)
		{
			Vector3 minePos = GameObject.Find("gameMine1").transform.position;
			minePos.y = 0.165f;
			GameObject.Find("gameMine1").transform.position = minePos;
			minePos = GameObject.Find("gameMine2").transform.position;
			minePos.y = 0.165f;
			GameObject.Find("gameMine2").transform.position = minePos;
			minePos = GameObject.Find("gameMine3").transform.position;
			minePos.y = 0.165f;
			GameObject.Find("gameMine3").transform.position = minePos;
			minePos = GameObject.Find("gameMine4").transform.position;
			minePos.y = 0.165f;
			GameObject.Find("gameMine4").transform.position = minePos;
		}
		else
		{
			DestroyMines();
		}
	}
	//---[ END OF DropMines ]---------------------
	
	//---[ START OF DestroyMines ]---------------------
	public virtual void  DestroyMines ()
	{
		Destroy(GameObject.Find("gameMine1"));
		Destroy(GameObject.Find("gameMine2"));
		Destroy(GameObject.Find("gameMine3"));
		Destroy(GameObject.Find("gameMine4"));
	}
	//---[ END OF DestroyMines ]---------------------
}
