/*
 * Shows this plane object only when it matches the player's saved plane, and then switches the
 * background sound to this plane's sound.
 */
using UnityEngine;

public class ShowPlane : MonoBehaviour {

    [SerializeField]
    private string myName;
    [SerializeField]
    private string bgSoundName;


    [SerializeField]
    private AnimPropellerUi propellerUi;



    // Use this for initialization
    void Start() {
        TryShow();
    }

    public void StartBgSound() {
       
        SoundManager.instance.UpdatePlaneSound(bgSoundName);
        
      
    }

    public void TryShow() {
        // The names must match exactly; a plane that does not match is deactivated and plays no
        // sound.
        if (DataManager.instance.playerData.plane == myName) {
            gameObject.SetActive(true);
            StartBgSound();           

        }
        else {
            
            gameObject.SetActive(false);

        }
    }


}
