/*
 * Drives a rewarded video ad and its button across scene loads, keeping shared counters and flags
 * in InterSceneData. Each instance registers itself there and counts one load. The ad's callbacks
 * are subscribed only once, and they reach whichever manager is current through that registration.
 * A new ad is requested only while the videoAdClicked flag is set, and showing an ad or a failed
 * load sets that flag.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class RewardVideoManager : MonoBehaviour {
    private RewardBasedVideoAd rewardBasedVideoAd;
    [SerializeField]
    private FreeStarsRecieved freeStarRecieved;
    [SerializeField]
    private GameObject videoNotAvailable;

    [SerializeField]
    private Button buttonVideoReward;


    private bool isLoading;
    [SerializeField]
    private Text debug;
    private bool clicked = true;

    private void Awake() {
        // The event handlers read the manager from here and not from this, so the newest instance
        // receives the ad callbacks.
        InterSceneData.instance.rewardVideoManager = this;
        InterSceneData.instance.countBeforeVideo++;
    }

    private void Start() {
        
        this.rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        // RewardBasedVideoAd.Instance is shared, so subscribing on every scene load would stack
        // duplicate handlers and pay each reward several times.
        if(!InterSceneData.instance.rewardBasedEventHandlersSet) {
            this.rewardBasedVideoAd.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideoAd.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideoAd.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.rewardBasedVideoAd.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.rewardBasedVideoAd.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideoAd.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideoAd.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

            InterSceneData.instance.rewardBasedEventHandlersSet = true;
        }

        LoadRewardBasedAd();
    }
    public void LoadRewardBasedAd() {
        
        // The flag is cleared before loading, so later calls make no new request until a show or a
        // failure sets it again.
        if (InterSceneData.instance.videoAdClicked) {
            InterSceneData.instance.videoAdClicked = false;
            string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

            // Create an empty ad request.
            this.rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);         
            
        }
    }
    public void ShowRewardBasedAd() {

        if (this.rewardBasedVideoAd.IsLoaded()) {
            this.rewardBasedVideoAd.Show();
            InterSceneData.instance.videoAdClicked = true;
        } else {
            LockVideo();
        }
    }

    public void HideOrShowButton() {
        buttonVideoReward.gameObject.SetActive(false);
        // The button stays hidden unless an ad is loaded and enough loads have passed. With
        // nextVideoTime 7, it appears once the count reaches 7; then a new threshold from 5 to 9
        // is drawn, because the integer upper bound is exclusive, and the count restarts at 0.
        if (this.rewardBasedVideoAd.IsLoaded() && InterSceneData.instance.countBeforeVideo >= InterSceneData.instance.nextVideoTime) {
            
            InterSceneData.instance.nextVideoTime = UnityEngine.Random.Range(5, 10);
            InterSceneData.instance.countBeforeVideo = 0;
            buttonVideoReward.gameObject.SetActive(true);
            unLockVideo();
        }
    }

    private void LockVideo() {
        // Turning off the Button component stops clicks while the object stays visible behind the
        // not-available overlay.
        buttonVideoReward.enabled = false;
        videoNotAvailable.SetActive(true);
    }

    private void unLockVideo() {
        buttonVideoReward.enabled = true;
        videoNotAvailable.SetActive(false);
    }




    // events
    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {

        InterSceneData.instance.rewardVideoManager.unLockVideo();
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        InterSceneData.instance.videoAdClicked = true;
    }

    private void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args) {

        // Five stars are granted per rewarded view, and the button stays locked until the next ad
        // loads.
        DataManager.instance.playerData.stars += 5;
        
        InterSceneData.instance.rewardVideoManager.LockVideo();

        InterSceneData.instance.freeStarRecieved.ShowTheWindow();
        
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
      
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        
    }



}
