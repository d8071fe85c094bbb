/*
 * Runs a clickable die. A click when the die is idle and unlocked lifts it, spins it in
 * FixedUpdate and repeats a rolling sound until, after 2.3 seconds, a face is picked. The die is
 * then turned to show that face, set back down and the value sent to LUDOBRAIN as
 * diceRollFinished. Players are shown by swapping the materials of the pips and home lights.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class diceBrain : MonoBehaviour
{
    public Material plrColorsBlue;
    public Material plrColorsRed;
    public Material plrColorsOrange;
    public Material plrColorsGreen;

    public bool isRolling;
    public bool isSpinning;
    /// <summary>
    /// Each roll clears isUnlocked; in this class it is set back to true only in Start.
    /// </summary>
    public bool isUnlocked;
    /// <summary>
    /// When nonzero, cheatRoll replaces the random result of the next roll and is then reset to 0.
    /// </summary>
    public int cheatRoll;

    private GameObject soundPlayer;

	public virtual void Start ()
	{
		string curColor = "Blue";
        soundPlayer = GameObject.Find("SoundMaster");
        isRolling = false;
        isSpinning = false;
        cheatRoll = 0;
        isUnlocked = true;
        changeDiceColor (curColor);
	}
	
	public virtual void FixedUpdate ()
	{
        if(isRolling == true && isSpinning == true)
        {
            // The spin is only for show; the final face is set outright in doneRolling.
            transform.Rotate(Vector3.up, 2000 * Time.deltaTime);
            transform.Rotate(Vector3.left, 2000 * Time.deltaTime);
        }
	}

    public virtual void OnMouseUp ()
    {
        if(isRolling == false && isSpinning == false && isUnlocked == true)
        {
            initRoll ();
        }
    }

    public virtual void initRoll ()
    {
        Vector3 curPos = transform.position;
        curPos.y = 1.25f;
        transform.position = curPos;
        isRolling = true;
        isSpinning = true; 
        isUnlocked = false;

        StartCoroutine(doneRolling (2.3f));
        StartCoroutine(playDiceSound (0.2f));
    }

    /// <summary>
    /// Plays sound 333 and then schedules itself again 0.21 seconds later. The sound keeps
    /// repeating until doneRolling clears isSpinning.
    /// </summary>
    public virtual System.Collections.IEnumerator playDiceSound (float inD)
    {
        yield return new WaitForSeconds (inD);
        if(isSpinning)
        {
            soundPlayer.GetComponent<sndMasterScript>().playSound (333);
            redoSound ();
        }
    }

    public virtual void redoSound ()
    {
        StartCoroutine(playDiceSound (0.21f));
    }

    public virtual System.Collections.IEnumerator doneRolling (float waitTime)
    {   
        yield return new WaitForSeconds (waitTime);
        isRolling = false;
        isSpinning = false;

         float rnNumOut;
         // Rounding a value from 1 to 6.2 gives 1 to 6, but not evenly. 1 covers only 1 to 1.5 and
         // 6 covers 5.5 to 6.2; 4.6, for example, rounds to 5.
         rnNumOut = Random.Range (1f,6.2f);
         rnNumOut = Mathf.RoundToInt(rnNumOut);

         transform.rotation = Quaternion.Euler(0,0,0);

         if(cheatRoll != 0) rnNumOut = cheatRoll;

        switch((int)rnNumOut)
        {
            // Each set of Euler angles turns the die so that the rolled face shows. A cheatRoll
            // outside 1 to 6 falls to the default case and is reported as 1.
            case 1: transform.rotation = Quaternion.Euler(0,0,0);   break;
            case 2: transform.rotation = Quaternion.Euler(270,0,0); break;
            case 3: transform.rotation = Quaternion.Euler(0,0,270); break;
            case 4: transform.rotation = Quaternion.Euler(0,90,90); break;
            case 5: transform.rotation = Quaternion.Euler(90,0,0);  break;
            case 6: transform.rotation = Quaternion.Euler(0,0,180); break;
            default: transform.rotation = Quaternion.Euler(0,0,0); rnNumOut = 1; break;
        }

         Vector3 curPos = transform.position;
         // This lowers the die from the 1.25 height that initRoll lifts it to.
         curPos.y = 0.64f;
         transform.position = curPos;
         cheatRoll = 0;

        // The result is sent as an int, the type that the receiving diceRollFinished methods take.
        GameObject.Find("LUDOBRAIN").SendMessage ("diceRollFinished", (int)rnNumOut);
    }

    public virtual void changeDiceColor (string inColor)
    {
        Material curColor = null;
        if(inColor == "Blue") curColor = plrColorsBlue;
        if(inColor == "Red") curColor = plrColorsRed;
        if(inColor == "Orange") curColor = plrColorsOrange;
        if(inColor == "Green") curColor = plrColorsGreen;

        GameObject curCube = null;
        // There are 21 pips, since 1+2+3+4+5+6 = 21, named DicePoint1 to DicePoint21. An unknown
        // color leaves curColor null on all of them.
        for (var i = 1; i <= 21; ++i)
        {
            curCube = GameObject.Find ("DicePoint"+i);
            curCube.GetComponent<Renderer>().material = curColor;
        }
    }

    public virtual void changeHomeLights (string inColor, string inStrHomeLight)
    {
        Material curColor = null;
        if(inColor == "Blue") curColor = plrColorsBlue;
        if(inColor == "Red") curColor = plrColorsRed;
        if(inColor == "Orange") curColor = plrColorsOrange;
        if(inColor == "Green") curColor = plrColorsGreen;
        
        // Only the single object named by inStrHomeLight is recolored.
        GameObject.Find(inStrHomeLight).GetComponent<Renderer>().material = curColor;
    }
}
