/*
 * Represents one plane card in the store UI. Awake reads the name, stats and price from the
 * attached plane prefab's PlayerInfo and fills the card. Start marks the card as bought if its
 * smallName is in the saved purchase list, and the store shows a card through isMe. Buying deducts
 * stars, records and selects the plane, refreshes the star display and saves through DataManager;
 * selecting also updates the plane image and closes the store.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyProduct : MonoBehaviour
{
	[SerializeField]
	private AnimPropellerUi[] animPropeller;
	public GameObject planePrefab;
	private string myName;
	private string smallName;
	private float speed;
	private float rotationSpeed;
	private int price;



	[HideInInspector]
	public PlayerInfo pi;


	[SerializeField]
	private RectTransform rectTrans;
	[SerializeField]
	private Text textName;
	[SerializeField]
	private Text textPrice;
	[SerializeField]
	private StoreManager storeManager;

	[SerializeField]
	private StatLevel[] statLevels;

	[SerializeField]
	private GameObject btnBuy;

	[SerializeField]
	private GameObject dejeAchete;
	[SerializeField]
	private GameObject valeur;

	[SerializeField]
	private GameObject BgWhite;

	private HomePageManager homePageManager;
	private ShowBuy1000Stars show1000Stars;
	private PlaneImageSelector planeImageSelector;
	ShowStore showStore;
	// Use this for initialization
	void Awake(){
		homePageManager = FindObjectOfType<HomePageManager> ();
		show1000Stars = FindObjectOfType<ShowBuy1000Stars> ();
		planeImageSelector = FindObjectOfType<PlaneImageSelector> ();
		showStore = FindObjectOfType<ShowStore> ();
		GetComponent<Image> ().enabled = false;
		GetProductInfos ();
		ShowProductInfos ();
		BgWhite.SetActive (false);
	}

	void Start(){
		CheckIfDejaAchete ();
	}

	private void CheckIfDejaAchete(){
		// Resets to not bought first; a match in planesAchetes then disables the buy button, hides
		// the price and shows the bought marker.
		dejeAchete.SetActive (false);
		foreach (string s in DataManager.instance.playerData.planesAchetes) {
			if(s == smallName){
				
				btnBuy.GetComponent<Button> ().enabled = false;
				valeur.SetActive (false);
				dejeAchete.SetActive (true);
			}
		}
	}


	private void GetProductInfos(){
		pi = planePrefab.GetComponent<PlayerInfo> ();
		myName = pi.myName;
		smallName = pi.smallName;
		speed = pi.speed;
		rotationSpeed = pi.rotationSpeed;
		price = pi.price;
		SetStatsLevel ();
	}

	private void SetStatsLevel(){
		// Needs at least two StatLevel entries: index 0 shows speed and index 1 shows rotation
		// speed.
		statLevels [0].SetLevel (speed);
		statLevels [1].SetLevel (rotationSpeed);
	}

	public void ResetText(){
		textName.text = string.Empty;
	}

	private void ShowProductInfos(){
		
		textPrice.text = price.ToString ();
	}

	public bool isMe(string _planeName){
		// Each card asked stops its propellers; only the card whose smallName matches is shown,
		// moved to the store's display position and given an updated highlight, with its name
		// cleared for the typing animation.
		StopPropeller ();
		if(_planeName == smallName){
			textName.text = string.Empty;
			gameObject.SetActive (true);
			SetPos (storeManager.showPos);
			ChecIfSelected ();

			return true;
		}
		return false;
	}

	public void ActivatePropeller(){
		foreach (AnimPropellerUi p in animPropeller) {
			p.StartMe ();
		}
	}

	public void StopPropeller(){
		foreach (AnimPropellerUi p in animPropeller) {
			p.StopMe ();
		}
	}

	public void ChecIfSelected(){
		BgWhite.SetActive (false);
		if(DataManager.instance.playerData.plane == smallName)
			BgWhite.SetActive (true);
	}

	/// <summary>
	/// Clears the stat bars first so they animate again once the name finishes typing.
	/// </summary>
	public void ShowStatAndNameAnim(float delay){
		ResetStatAnim ();
		StartCoroutine (ShowNameProgressivement (delay));
	}

	private void ResetStatAnim(){
		foreach (StatLevel s in statLevels) {
			s.ResetLevel ();
		}
	}

	private void ShowStatAnim(){
		foreach (StatLevel s in statLevels) {
			s.ShowLevel ();
		}
	}

	public void SetPos(RectTransform posTr){
		rectTrans.localPosition = posTr.localPosition;
	}

	public void BuyMe(){
		int totalMoney = DataManager.instance.playerData.stars;
		// Stars equal to the price are enough; e.g. 500 stars for a 500-star plane leaves 0. With
		// too few stars, the buy-stars store opens instead.
		if (totalMoney >= price) {
			DataManager.instance.playerData.plane = smallName;
			DataManager.instance.playerData.stars = totalMoney - price;
			// The Contains check keeps the purchase list free of duplicates when a plane is bought
			// again.
			if(!DataManager.instance.playerData.planesAchetes.Contains(smallName))
				DataManager.instance.playerData.planesAchetes.Add (smallName);
			OnlySelectMe ();
			CheckIfDejaAchete ();
			homePageManager.UpdateTotalStars ();
		} else {
			show1000Stars.ShowTheStore ();
			print ("No enought stars");
		}
		DataManager.instance.Save ();
	}

	/// <summary>
	/// Selects without buying: stores the plane, highlights this card, updates the plane image,
	/// closes the store and saves.
	/// </summary>
	public void OnlySelectMe(){
		DataManager.instance.playerData.plane = smallName;
		ChecIfSelected ();
		planeImageSelector.ChangeImage ();
		showStore.CloseStore ();
		DataManager.instance.Save ();
	}

	IEnumerator ShowNameProgressivement(float delay){
		// A zero delay starts the typing at once.
		if(delay != 0)
			yield return new WaitForSeconds (delay);
		string newText = string.Empty;
		int index = 0;
		textName.text = "|";
		// Reveals myName one character every 0.1 s, e.g. "Jet" takes 0.3 s after the delay, with
		// "|" shown until the first letter, then plays the stat animations; an empty myName skips
		// straight to the stats.
		while (newText != myName) {
			yield return new WaitForSeconds (.1f);
			newText += myName [index];
			textName.text = newText;
			index++;
		}
		ShowStatAnim ();
	}
}
