using UnityEngine;

public class PreventScreenSleeping : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the display on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
}
