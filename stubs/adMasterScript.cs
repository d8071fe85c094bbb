// Stand-in for the ad service on the ADMASTER object: it takes the two calls that the scripts send
// and adds a line to the log; no ad is loaded or shown.
using UnityEngine;

public class adMasterScript : MonoBehaviour {
	public void RequestInter() {
		engineHost.write("ad requested");
	}

	public void DisplayInter() {
		engineHost.write("ad shown");
	}
}
