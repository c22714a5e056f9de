/*
 * Shows the player's current star total in every assigned Text, once at start and again whenever
 * UpdateTotalStars is called, for instance after a store purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePageManager : MonoBehaviour {
	[SerializeField]
	private Text[] totalStars;
	// Use this for initialization
	void Start () {
		UpdateTotalStars ();
	}
	
	public void UpdateTotalStars(){
		foreach (Text t in totalStars) {
			t.text = DataManager.instance.playerData.stars.ToString ();
		}
	}
}
