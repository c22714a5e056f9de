/*
 * Holds the player's persistent progress in a serializable PlayerData object and keeps one
 * DataManager alive across scene loads. When enabled, DataManager reads playerInfo.dat from
 * Unity's persistent data folder with BinaryFormatter, or builds fresh defaults when the file is
 * absent. Other scripts reach the data through the static instance and call Save after changing
 * it. PlayerData also tracks the best score and whether enough days have passed since its creation
 * to offer a rating prompt.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable]
public class PlayerData {
	
	public int score;
	public int bestScore;
	public int stars;
	public string plane;
	public List<string> planesAchetes;
	public bool zeroPub;
	public bool soundOn;
	public bool rated;
	public bool want_to_rate;
	public bool ready_to_rate;
	public bool shared;
	public bool want_to_share;
	public int nextRandomAdShow;
	public int countForAdShow;
	public int countDayPlayed;
	DateTime lastTimeOpened;

	public PlayerData () {
		stars = 0;
		plane = "default";
		planesAchetes = new List<string>();
		planesAchetes.Add ("default");
		zeroPub = false;
		rated = false;
		want_to_rate = true;
		ready_to_rate = false;
		shared = false;
		want_to_share = true;
		soundOn = true;
		lastTimeOpened = DateTime.Now;
	}

	/// <summary>
	/// Stores the latest score and raises bestScore only when it is beaten; e.g. with best 40,
	/// SetScore(55) makes both 55, and a later SetScore(30) leaves best at 55.
	/// </summary>
	public void SetScore(int _score){
		score = _score;
		if (score > bestScore) {
			bestScore = score;
		}
	}

	/// <summary>
	/// lastTimeOpened is assigned only in the constructor, so the gap is measured from when this
	/// data was first created; ready_to_rate turns true once more than two whole days have passed,
	/// and then the check is skipped.
	/// </summary>
	public void AddDay(){
		if (!ready_to_rate) {
			DateTime now = DateTime.Now;

			TimeSpan difference = now.Subtract(lastTimeOpened);
			if(difference.Days > 2){
				ready_to_rate = true;
			}
		}
	}
}

public class DataManager : MonoBehaviour {
	public static DataManager instance;
	public PlayerData playerData;

	/// <summary>
	/// The first instance survives scene loads, and a duplicate created when a scene is loaded
	/// again destroys itself, so DataManager.instance stays the same object.
	/// </summary>
	void Awake(){
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void OnEnable(){
		Load ();
	}

	public void Save(){
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/playerInfo.dat");
		bf.Serialize (file, playerData);
		file.Close ();
	}

	public void Load(){
		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")){
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			playerData = (PlayerData)bf.Deserialize (file);
			file.Close ();
		} else {
			playerData = new PlayerData ();
			// Fresh data on two specific devices starts with 100000 stars.
			if (SystemInfo.deviceUniqueIdentifier == "<TESTER_DEVICE_ID_1>" || SystemInfo.deviceUniqueIdentifier == "<TESTER_DEVICE_ID_2>") {
				
				playerData.stars = 100000;
			}
		}

		// Zero means no threshold is stored yet; the int overload of Random.Range excludes the
		// max, so the value lands in 3 to 6.
		if (playerData.nextRandomAdShow == 0) {
			playerData.nextRandomAdShow = UnityEngine.Random.Range (3,7);
		}
	}

}//class
