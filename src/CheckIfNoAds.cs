/*
 * Greys out and disables the remove-ads button once ads are off (zeroPub), and forwards presses to
 * Purchaser's remove-ads purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckIfNoAds : MonoBehaviour {
  [SerializeField] private Image bg;
  [SerializeField] private Text txt;

  private void Start() {
    if (DataManager.instance.playerData.zeroPub) {
      HideButton();
    }
  }

  public void HideButton() {
    GetComponent<Button>().enabled = false;
    bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, .5f);
    txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, .5f);
  }

  public void PressButtonRemoveAds() {
    Purchaser.instance.BuyRemoveAds();
  }
}
