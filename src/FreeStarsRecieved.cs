/*
 * Popup for free stars. Awake registers this instance in InterSceneData, and Start hides the
 * backdrop at full transparency and the panel at zero scale. ShowTheWindow fades the backdrop in
 * to its original alpha over 0.2 s, then elastic-scales the panel in. CloseWindow runs the reverse
 * chain: it shrinks the panel, fades the backdrop, then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeStarsRecieved : MonoBehaviour {
  [SerializeField] private Image bg;
  [SerializeField] private GameObject storePanel;
  private StoreManager sm;

  private bool showing;
  private Color bgColor;
  private float initialAlpha;

  private void Awake() {
    //assign to shared memory
    InterSceneData.instance.freeStarRecieved = this;
  }

  void Start() {
    bg.gameObject.SetActive(false);
    storePanel.transform.localScale = Vector3.zero;
    // Requires a scene object named StorePos; otherwise Find returns null and this line throws.
    bg.transform.position = GameObject.Find("StorePos").transform.position;

    bgColor = bg.color;
    // The inspector alpha is kept as the fade-in target before it is zeroed below.
    initialAlpha = bgColor.a;

    bg.color = new Color(bgColor.r, bgColor.g, bgColor.b, 0);
  }

  public void ShowTheWindow() {
    bg.gameObject.SetActive(true);
    showing = true;

    LeanTween.value(bg.gameObject, UpdateBgAlpha, 0.0f, initialAlpha, .2f).setOnComplete(ShowStorePanel);
  }

  //just close it. called by buttons
  public void CloseWindow() {
    LeanTween.scale(storePanel, Vector3.zero, .5f).setEaseInBack().setOnComplete(HideBg);
  }

  void HideBg() {
    LeanTween.value(bg.gameObject, UpdateBgAlpha, initialAlpha, 0.0f, .2f).setOnComplete(DisableBg);
  }

  void DisableBg() {
    bg.gameObject.SetActive(false);
  }

  void ShowStorePanel() {
    storePanel.transform.localScale = Vector3.zero;
    storePanel.SetActive(true);

    LeanTween.scale(storePanel, Vector3.one, 1f).setEaseOutElastic();
  }

  private void UpdateBgAlpha(float val) {
    bg.color = new Color(bgColor.r, bgColor.g, bgColor.b, val);
  }
}
