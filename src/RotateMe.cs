/*
 * Spins the object about its local Z axis by speed degrees on each physics step, starting from
 * Start.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {

    private bool rotating;
    [SerializeField]
    private float speed;

    private void Start() {
        StartRotating();
    }

    public void StartRotating() {
        rotating = true;
    }

    private void FixedUpdate() {
        if(rotating) {
            transform.Rotate(0, 0, speed);
        }
    }
}
