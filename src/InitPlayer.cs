/*
 * Spawns the selected plane at start by loading a Resources prefab named after the stored plane,
 * with "default" used when the name is empty. It then caches the plane's movement and info
 * components and initializes movement.
 */
using UnityEngine;

public class InitPlayer : MonoBehaviour {

	[HideInInspector]
	public GameObject currentPlayer;

	public PlayerMovement playerMovement;
	public PlayerInfo playerInfo;

	// Use this for initialization
	void Start () {
		string planeToLoad = DataManager.instance.playerData.plane;
		if (planeToLoad == string.Empty) {
			planeToLoad = "default";
		}
		currentPlayer = Instantiate(Resources.Load(planeToLoad) as GameObject);
		playerMovement = currentPlayer.GetComponent<PlayerMovement>();
		playerInfo = currentPlayer.GetComponent<PlayerInfo> ();
		playerMovement.InitMe ();
	}
}
