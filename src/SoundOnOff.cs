/*
 * Shows the sound-on or sound-off image from the saved preference and lets a button flip that
 * preference, then saves it.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {

    [SerializeField]
    private GameObject SoundOnImg, SoundOffImg;

	private SoundManager sm;

	private void Start()
	{
		sm = FindObjectOfType<SoundManager>();

		// The two images are kept mutually exclusive, so exactly one is active.
		if (DataManager.instance.playerData.soundOn)
		{
			SoundOnImg.SetActive(true);
			SoundOffImg.SetActive(false);
		}
		else
		{
			SoundOnImg.SetActive(false);
			SoundOffImg.SetActive(true);
		}
	}

	/// <summary>
	/// The flag is toggled first, so the branch below acts on the new state, and the change is
	/// persisted at the end.
	/// </summary>
	public void SwitchSound()
	{
        DataManager.instance.playerData.soundOn = !DataManager.instance.playerData.soundOn;

		if (DataManager.instance.playerData.soundOn)
		{
			SoundOnImg.SetActive(true);
			SoundOffImg.SetActive(false);
			// Turning sound back on after the game has ended updates the images only; music and
			// listener volume are left as they are.
			if (!sm.gameIsOver)
			{
				SoundManager.instance.StartBgMusic();
				AudioListener.volume = 1;
			}
		}
		else
		{
			SoundOnImg.SetActive(false);
			SoundOffImg.SetActive(true);
			SoundManager.instance.StopBgMusic();
			// Muting also zeroes the global AudioListener volume, silencing every source, not just
			// the music.
			AudioListener.volume = 0;
		}
        DataManager.instance.Save();

	}

	private void Update()
	{
	}
}
