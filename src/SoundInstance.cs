/*
 * Holds a name alongside an AudioSource, so a sound can be looked up by its name.
 */
using UnityEngine;

public class SoundInstance : MonoBehaviour {

    public string myName;
    public AudioSource audioSource;
}
