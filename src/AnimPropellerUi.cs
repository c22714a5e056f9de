/*
 * Flip-book propeller animation for UI. While running, Update calls SetNextImage every frame,
 * which shows one propeller object and hides the rest. StartMe and StopMe toggle both the flag and
 * the object's active state.
 */
using UnityEngine;
using System.Collections;

public class AnimPropellerUi : MonoBehaviour {
  [SerializeField] private GameObject[] propellers;
  [SerializeField] private float speed;
  private bool running;
  private int index;
  private int count;

  [SerializeField] private bool autoStart;
  private IEnumerator cr;

  void Start() {
    if (autoStart) {
      running = true;
    }
  }

  void Update() {
    if (running) {
      SetNextImage();
    }
  }

  public void StartMe() {
    running = true;

    gameObject.SetActive(true);
  }

  public void StopMe() {
    running = false;
    gameObject.SetActive(false);
  }

  IEnumerator AnimatePropeller() {
    running = true;
    while (running) {
      SetNextImage();
      yield return new WaitForSeconds(speed);
    }
  }

  void SetNextImage() {
    // count cycles through 0 to 3. The first image switch happens on the 4th call and then on
    // every 3rd call, and index wraps to 0 after the last propeller.
    if (count > 2) {
      count = 0;
      for (int i = 0; i < propellers.Length; i++) {
        if (i == index) {
          propellers[i].SetActive(true);
        }
        else {
          propellers[i].SetActive(false);
        }
      }

      index++;
      if (index >= propellers.Length) {
        index = 0;
      }
    }
    count++;
  }
}
