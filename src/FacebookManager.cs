/*
 * Wraps the Facebook SDK: on Awake it initializes the SDK, or logs an app activation if it is
 * already initialized. It offers sharing of the stored best score or of an app link, plus a login
 * with publish permissions. The share callbacks ignore their results.
 */
using UnityEngine;
using Facebook.Unity;
public class FacebookManager : MonoBehaviour {

	void Awake(){
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init();
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	/// <summary>
	/// The best score is read from DataManager's singleton, so DataManager must already exist when
	/// this runs.
	/// </summary>
	public void ShareBestScore(){
		FB.ShareLink(
			null,
			"My Best Score on Air Force Escape!",
			DataManager.instance.playerData.bestScore + "!",
			null, OnShareBestScore
		);
	}

	void OnShareBestScore (IShareResult result) {}

	public void ShareApp(){
		FB.ShareLink(
			null,
			"Play Air Force Escape!",
			"https://play.google.com/store/apps/details?id=com.selvetor.airforceescape",
			null, OnShareApp
		);
	}

	void OnShareApp (IShareResult result) {}

	public void Login(){
		FB.LogInWithPublishPermissions(null, OnLogIn);
	}

	private void OnLogIn(ILoginResult result){
		if (FB.IsLoggedIn) {
			// AccessToken class will have session details
			var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
		} else {
			print ("Canceled Login");
		}
	}


}
