/*
 * Keeps one holder of plane prefabs alive across scene loads. The first instance survives and
 * becomes instance, and any later duplicate destroys itself.
 */
using UnityEngine;

public class PrefabConteneur : MonoBehaviour {

    public static PrefabConteneur instance;
    public GameObject[] planes;
    // Use this for initialization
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
    }
}
