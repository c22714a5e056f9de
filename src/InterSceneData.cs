/*
 * Keeps one object alive across scenes to carry ad-related state: the banner view, the
 * reward-video handlers and the video counters. Like DataManager, it survives scene loads and
 * destroys later duplicates.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class InterSceneData : MonoBehaviour
{
	public static InterSceneData instance;
	[HideInInspector]
	public bool rewardBasedEventHandlersSet = false;
	[HideInInspector]
	public BannerView bannerView;
	[HideInInspector]
	public RewardVideoManager rewardVideoManager;
	[HideInInspector]
	public FreeStarsRecieved freeStarRecieved;
	[HideInInspector]
	public int countBeforeVideo;
	[HideInInspector]
	public int nextVideoTime;

	[HideInInspector]
	public bool videoAdClicked = true;

	void Awake ()
	{
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start(){
		// The int overload of Random.Range excludes 10, so nextVideoTime lands in 5 to 9.
		nextVideoTime = UnityEngine.Random.Range (5, 10);
	}
}// class
