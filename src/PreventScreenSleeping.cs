using UnityEngine;

public class PreventScreenSleeping : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// -1 is SleepTimeout.NeverSleep, which keeps the display on during play.
		Screen.sleepTimeout = -1;
	}
	
}
