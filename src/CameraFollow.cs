/*
 * Makes the camera ease toward the PlayerMovement object while keeping the offset measured at
 * Start.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
  GameObject objectToFollow;
  public float speed = 1;
  Vector3 difference;

  void Start() {
    objectToFollow = FindObjectOfType<PlayerMovement>().gameObject;
    Vector3 thisPosition = transform.position;
    Vector3 targetPosition = objectToFollow.transform.position;
    // Offset kept from start; the camera eases toward the target plus this offset.
    difference = thisPosition - targetPosition;

  }

  void Update() {
    // Each frame closes a fraction speed * deltaTime of the gap on every axis. At speed 1 and 60
    // fps that is about 1.7% per frame, and Lerp clamps the fraction at 1.
    float interpolation = speed * Time.deltaTime;
    Vector3 position = this.transform.position;
    position.y = Mathf.Lerp(this.transform.position.y, objectToFollow.transform.position.y + difference.y, interpolation);
    position.x = Mathf.Lerp(this.transform.position.x, objectToFollow.transform.position.x + difference.x, interpolation);
    position.z = Mathf.Lerp(this.transform.position.z, objectToFollow.transform.position.z + difference.z, interpolation);
    this.transform.position = position;

  }
}
