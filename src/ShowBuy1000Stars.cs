/*
 * Shows the buy-1000-stars panel with a backdrop fade followed by an elastic pop, and closes it in
 * reverse order. ProcessPurchase calls CloseStore after crediting the stars. Start must have run
 * first so that the backdrop's original alpha is captured.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowBuy1000Stars : MonoBehaviour {

    [SerializeField]
    private Image bg;
    [SerializeField]
    private GameObject storePanel;
    private StoreManager sm;


    private bool showing;

    private Color bgColor;
    private float initialAlpha;

    // Use this for initialization
    private void Start(){
        bg.gameObject.SetActive(false);
        storePanel.transform.localScale = Vector3.zero;
        bg.transform.position = GameObject.Find("StorePos").transform.position;
        bgColor = bg.color;
        initialAlpha = bgColor.a;
        bg.color = new Color(bgColor.r, bgColor.g, bgColor.b, 0);

        
    }

    public void ShowTheStore() {
        bg.gameObject.SetActive(true);
        
        showing = true;
        // The backdrop fades from 0 to its original alpha in 0.2 s, and only then does the panel
        // scale from zero to full size over 1 s.
        LeanTween.value(bg.gameObject, UpdateBgAlpha, 0, initialAlpha, 0.2f).setOnComplete(ShowStorePanel);
        

    }

    public void CloseStore() {
        LeanTween.scale(storePanel, Vector3.zero, 0.5f).setEaseInBack().setOnComplete(HideBg);
    }

    private void HideBg() {
        LeanTween.value(bg.gameObject, UpdateBgAlpha, initialAlpha, 0, 0.2f).setOnComplete(DisableBg);
    }

    private void DisableBg() {
        bg.gameObject.SetActive(false);
    }

    private void ShowStorePanel() {
        storePanel.transform.localScale = Vector3.zero;
        storePanel.SetActive(true);
        LeanTween.scale(storePanel, Vector3.one, 1f).setEaseOutElastic();
    }

    private void UpdateBgAlpha(float val) {
        // Only the alpha changes; the colour channels stay as they were captured in Start.
        bg.color = new Color(bgColor.r, bgColor.g, bgColor.b, val);
    }

}
