/*
 * Opens the app's store rating page when the rate button is pressed, picking the link by the
 * platform the game is running on.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {

    [HideInInspector]
    public string ANDROID_RATE_URL = "market://details?id=com.selvetor.airforceescape";
    [HideInInspector]
    public string IPHONE_RATE_URL = "itms-apps://itunes.apple.com/app/idcom.selvetor.airforceescape";

    public void PressedRateButton() {
        // Only iPhone builds take the first link; Android, the editor and every other platform
        // fall through to the second.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL(IPHONE_RATE_URL);
        } else {
            Application.OpenURL(ANDROID_RATE_URL);        
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
