/*
 * Copies a serialized playback speed onto the Animator on the same object when it starts.
 */
using UnityEngine;

public class SetAnimationSpeed : MonoBehaviour {

    [SerializeField]
    private float speed = 1;

    private void Start()
    {
        GetComponent<Animator>().speed = speed;
    }
}
