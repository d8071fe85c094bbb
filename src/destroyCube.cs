/*
 * Breaks a player's cube into its 27 child pieces and then removes it. startDestroying records the
 * player's name, color and id, calls teleportToZero on that player's playerScript, and then runs
 * the chain of renaming, recoloring and scattering. Later steps find pieces by name, not by child
 * index. playerName must therefore be set before renameSmallCubes runs. About 2.7 seconds after
 * the pieces are released, the whole object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class destroyCube : MonoBehaviour
{
    public bool isDestroyed;
    public Transform startPos;
    /// <summary>
    /// These arrays hold each piece's position and rotation from just before it was released,
    /// indexed 1 to 27 by piece number, so that slot numbers match the number in each piece's name.
    /// </summary>
    private Array startPosArr;
    private Array startRotArr;

    public Material plrColorsBlue;
    public Material plrColorsRed;
    public Material plrColorsOrange;
    public Material plrColorsGreen;

    private string playerColor;
    private int playerId;
    /// <summary>
    /// Every piece name starts with playerName, which keeps one player's pieces apart from
    /// another's when they are found with GameObject.Find.
    /// </summary>
    private string playerName;

    public virtual void Awake ()
    {
        isDestroyed = false;
        startPosArr  = new Array(  );
        startRotArr  = new Array(  );
    }

    public virtual void startDestroying (string inName, string inColor, int inPlrId)
    {
        playerColor = inColor;
        playerId = inPlrId;
        playerName = inName;
        GameObject.Find (playerName).GetComponent<playerScript>().teleportToZero ( );
        renameSmallCubes  ();
    }

    public virtual void renameSmallCubes ()
    {
        // Children 0 to 26 are named as pieces 1 to 27; for a player named "P1", child 0 becomes
        // "P1killCube1". The object needs at least 27 children.
        for (var i = 0; i <= 26; ++i)

            gameObject.transform.GetChild(i).name = playerName + "killCube" + (i+1);

        recolorMe ();
        DestroyMe ();
    }

    public virtual void recolorMe ()
    {
        GameObject curCube;
        Material curColor = null;
        // If the color matches none of the four names, curColor stays null and that null is
        // assigned to every piece.
        if(playerColor == "Blue") curColor = plrColorsBlue;
        if(playerColor == "Red") curColor = plrColorsRed;
        if(playerColor == "Orange") curColor = plrColorsOrange;
        if(playerColor == "Green") curColor = plrColorsGreen;
        for (var k = 1; k <= 27; ++k)
        {
            curCube = GameObject.Find (playerName+"killCube"+k);
            curCube.GetComponent<Renderer>().material = curColor;
        }
    }

    public virtual void DestroyMe ()
    {
        GameObject curPiece = null;
         // Slot 0 is filled so that pieces 1 to 27 can be stored at their own numbers.
         startPosArr[0] = null;
         startRotArr[0] = null;
        
        for (var m = 1; m <= 27; ++m)
        {
            curPiece = GameObject.Find ((playerName + "killCube") + m);
            // Turning off isKinematic hands the piece to physics so that the force below can move
            // it.
            curPiece.GetComponent<Rigidbody>().isKinematic = false;
            
            startPosArr[m] = curPiece.transform.position;
            startRotArr[m] = curPiece.transform.rotation;

            // The force is uniform in -630 to 630; a draw of 2.5 gives 225. Its sign sets which
            // way along the chosen axis the piece is pushed.
            float rnForce = Random.Range(-7f,7f);
            rnForce *= 90;

            // rnDir lies in 1 to 6. Below 2 the piece is pushed along forward, from 2 to below 4
            // along right, and from 4 up along up, so forward is picked about a fifth of the time
            // and right and up about two fifths each.
            float rnDir = Random.Range(1f,6f);

            if(rnDir < 2)
                curPiece.GetComponent<Rigidbody>().AddForce (transform.forward * rnForce );
            else if(rnDir >= 2 && rnDir < 3)
                curPiece.GetComponent<Rigidbody>().AddForce (transform.right * rnForce );
			else if(rnDir >= 3 && rnDir < 4)
                curPiece.GetComponent<Rigidbody>().AddForce (transform.right * rnForce );
			else
				curPiece.GetComponent<Rigidbody>().AddForce (transform.up * rnForce );
        }

        StartCoroutine(fixMe (2.7f));
    }

    public virtual System.Collections.IEnumerator fixMe (float inDelay)
    {
        yield return new WaitForSeconds (inDelay);
        doneFixing ();
    }

    /// <summary>
    /// After the delay, this makes piece inPcId kinematic again and restores its recorded rotation
    /// and its recorded position raised by 1.5 units. Handling piece 27 also calls doneFixing.
    /// </summary>
    public virtual System.Collections.IEnumerator FixMePiece (int inPcId, float inDelay)
    {
        yield return new WaitForSeconds (inDelay);
        GameObject goToFix = GameObject.Find ((playerName + "killCube") + inPcId);
         goToFix.GetComponent<Rigidbody>().isKinematic = true;
         goToFix.transform.position = (Vector3)startPosArr[inPcId];
         Vector3 curPos = goToFix.transform.position;
         curPos.y += 1.5f;
         goToFix.transform.position = curPos;
         goToFix.transform.rotation = (Quaternion)startRotArr[inPcId];
         if(inPcId == 27) doneFixing ();
    }

    public virtual void doneFixing ()
    {
        Destroy (gameObject);
    }
}
