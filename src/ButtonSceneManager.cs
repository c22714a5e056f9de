/*
 * Exposes a public method that replaces the current scene with the scene of the given name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class ButtonSceneManager : MonoBehaviour {
	public void GoToScene(string sceneName){
		SceneManager.LoadScene (sceneName);
	}
}
