/*
 * Creates and loads a bottom banner ad unless the player has bought ad removal (zeroPub). The
 * BannerView is kept in InterSceneData, so with autoStart only the first scene to run creates it.
 * Show and Hide then act on that shared banner.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class BannerAddManager : MonoBehaviour {
  [SerializeField] private bool autoStart;
  void Start() {
    if (!DataManager.instance.playerData.zeroPub) {
      if (autoStart) {
        if (InterSceneData.instance.bannerView == null) {
          InitBanner();
          RequestBanner();
        }
      }
    }
  }

  void InitBanner() {
    string _bannerId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    InterSceneData.instance.bannerView = new BannerView(_bannerId, AdSize.Banner, AdPosition.Bottom);
  }

  void RequestBanner() {
    if (!DataManager.instance.playerData.zeroPub) {
      AdRequest _request = new AdRequest.Builder().Build();
      InterSceneData.instance.bannerView.LoadAd(_request);
    }
  }

  public void Show() {
    if (!DataManager.instance.playerData.zeroPub) {
      InterSceneData.instance.bannerView.Show();
    }
  }

  public void Hide() {
    if (InterSceneData.instance.bannerView != null) {
      InterSceneData.instance.bannerView.Hide();
    }
  }
}
