/*
 * Persistent singleton that remembers the last scene a HandleBackKey registered, so the next scene
 * can pick its back destination.
 */
using UnityEngine;

public class KeyBackManager : MonoBehaviour
{
	public static KeyBackManager instance;
	[HideInInspector]
	public MyScene previousScene;
	void Awake(){
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}
}
