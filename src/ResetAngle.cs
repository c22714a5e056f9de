/*
 * Resets the object's world rotation to identity every frame, so it never turns with its parent.
 */
using UnityEngine;


public class ResetAngle : MonoBehaviour {
    private Transform _transform;

    void Start() {
        _transform = transform;
    }

    void Update() {
        _transform.rotation = Quaternion.identity;
    }
}
