/*
 * Freezes and resumes play for the pause menu. MakePause sets paused, stops game time, swaps the
 * pause button for the panel, hides the joystick container, shows the current score and pauses
 * background music, and EndPause undoes each of these steps. The PlayerMovement whose score is
 * shown is found once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {
    
	[SerializeField]
	private GameObject pausePanel;
	[SerializeField]
	private GameObject pauseButton;
	[SerializeField]
	private GameObject JoystickConteneur;

	[SerializeField]
	private Text ScoreText;

	[HideInInspector]
	public bool paused;

	private PlayerMovement player;

	void Start () {
		pausePanel.SetActive (false);
        player = FindObjectOfType<PlayerMovement>();
    }
	
	public void MakePause(){
		paused = true;
		// A zero timeScale freezes physics and scaled-time waits until EndPause sets it back to 1.
		Time.timeScale = 0;
		pauseButton.SetActive (false);
		pausePanel.SetActive (true);
		JoystickConteneur.SetActive (false);
		ScoreText.text = "SCORE " + player.scoreCount.GetCurrentScore ();
        SoundManager.instance.PauseBgMusic(false);
    }

	public void EndPause(){
		paused = false;
		Time.timeScale = 1;
		pauseButton.SetActive (true);
		pausePanel.SetActive (false);
		JoystickConteneur.SetActive (true);
        SoundManager.instance.PauseBgMusic(true);
    }
}
