/*
 * Audio hub kept alive across scenes as a singleton. It plays one background track chosen from
 * planeBg by name, uses a shared boom source for one-shot clips, and has a dedicated source for
 * each collectable. PlaySingle, PlayRandom, StartBgMusic, PauseBgMusic and Start read
 * DataManager's soundOn flag, so DataManager.instance must exist before they run; StopBgMusic and
 * PlayCollectableSound do not check the flag.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public SoundInstance[] planeBg;
    public AudioSource boom;
    private AudioSource current;

    public static SoundManager instance;

    [HideInInspector]
    public bool gameIsOver;
    [SerializeField]
    private AudioSource star;
    [SerializeField]
    private AudioSource shield;
    [SerializeField]
    private AudioSource boost;

    private float lowPitchRange = .95f;
    private float highPitchRange = 1.05f;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Defaults to the first background entry, so planeBg must have at least one element.
        current = planeBg[0].audioSource;

    }

    void Start()
    {
        if (!DataManager.instance.playerData.soundOn)
        {
            AudioListener.volume = 0;
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        if (DataManager.instance.playerData.soundOn)
        {
            boom.clip = clip;
            boom.Play();
        }
    }

    public void PlayRandom(params AudioClip[] clips)
    {
        if (DataManager.instance.playerData.soundOn)
        {
            // The int overload excludes the upper bound, so indices run from 0 to Length-1. The
            // float overload gives a pitch within about 5 percent of normal.
            int randomIndex = Random.Range(0, clips.Length);
            float randomPitch = Random.Range(lowPitchRange, highPitchRange);

            // The pitch stays set on the shared boom source, so later PlaySingle calls play at
            // that same pitch.
            boom.pitch = randomPitch;
            boom.clip = clips[randomIndex];
            boom.Play();
        }
    }

    public void StartBgMusic()
    {
        if (DataManager.instance.playerData.soundOn)
        {
            // Restores full listener volume when sound is on, undoing a mute that Start may have
            // applied.
            AudioListener.volume = 1;
            if (!current.isPlaying)
            {
                current.Play();
            }
        }
    }

    public void StopBgMusic()
    {
        current.Stop();
    }
    /// <summary>
    /// isOn false pauses and true resumes the current track, keeping its play position.
    /// </summary>
    public void PauseBgMusic(bool isOn)
    {
        if (DataManager.instance.playerData.soundOn)
        {
            if (!isOn)
            {
                current.Pause();
            }
            else
            {
                current.UnPause();
            }
        }
    }

    /// <summary>
    /// Stops the old track before switching, then starts the new one only if sound is on.
    /// </summary>
    public void UpdatePlaneSound(string soundName)
    {
        StopBgMusic();
        current = GetAudioByName(soundName);
        StartBgMusic();
    }

    /// <summary>
    /// Falls back to the first entry when no name matches, so an unknown name still gets
    /// planeBg[0]'s source.
    /// </summary>
    private AudioSource GetAudioByName(string soundName)
    {
        foreach (var item in planeBg)
        {
            if (item.myName == soundName)
            {
                return item.audioSource;
            }
        }
        return planeBg[0].audioSource;
    }

    /// <summary>
    /// Unknown names are ignored, and this method does not check soundOn itself.
    /// </summary>
    public void PlayCollectableSound(string soundName)
    {
        switch (soundName)
        {
            case "star":
                star.Play();
                break;
            case "shield":
                shield.Play();
                break;
            case "boost":
                boost.Play();
                break;
            default:
                break;
        }
    }
}
