/*
 * Scene marker that missiles read to choose between offline and networked target lookup.
 */
using UnityEngine;

public class IsOnlineGameOrNot : MonoBehaviour {
	public bool IsOnlineScene;
}
