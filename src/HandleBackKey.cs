/*
 * Decides where the Escape/back key leads from the current scene, using a table that maps the
 * scene the player came from to a destination. KeyBackManager's persistent singleton carries the
 * previous scene between loads, so Start reads it before overwriting it with this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HandleBackKey : MonoBehaviour
{
	[SerializeField]
	private MyScene thisScene;
	[SerializeField]
	private MyPath[] paths = new MyPath[1];
	string sceneToGo = "None";

	[SerializeField]
	private bool enabled = true;
	// Use this for initialization
	void Start ()
	{
		// The first path is the default, and the first path whose realPrevious matches the
		// recorded previous scene overrides it.
		if (paths.Length > 0) {
			sceneToGo = paths [0].previousToGo.ToString ();
		} 
		for (int i = 0; i < paths.Length; i++) {
			if(KeyBackManager.instance.previousScene == paths[i].realPrevious){
				sceneToGo = paths [i].previousToGo.ToString ();
				break;
			}
		}

		KeyBackManager.instance.previousScene = thisScene;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (enabled) {
			if ((Input.GetKeyDown (KeyCode.Escape))) {
				GoBack ();
			}
		}
	}

	/// <summary>
	/// "Quit" exits the application; "None", which stays the value when paths is empty, leaves the
	/// scene unchanged.
	/// </summary>
	public void GoBack(){
		print (sceneToGo);
		if (sceneToGo == "Quit") {
			Application.Quit ();
		} else if(sceneToGo != "None"){
			SceneManager.LoadScene (sceneToGo);
		}
	}


}

[System.Serializable]
public class MyPath {
	public MyScene realPrevious;
	public MyScene previousToGo;
}
