using UnityEngine;

/// <summary>
/// Runs in the editor too, so the scene view matches the device.
/// </summary>
[ExecuteInEditMode]

public class CameraFix : MonoBehaviour {

  Camera _camera;

  /// <summary>
  /// Orthographic size is half the screen height in units; e.g. 1080 px at scale 1 and 100 ppu
  /// gives 5.4, so one unit covers 100 screen pixels.
  /// </summary>
  [Range(1, 4)]
  public int pixelScale = 1;

  //the amount of distance for each pixel. e, g, 100 will make each pixel represent a distance of 1/100
  int pixelsPerUnit = 100;

  //variable used for half of screen
  float halfScreen = 0.5f;

  // Update is called once per frame
  void Update() {
    //Check if _camera is == null
    if (_camera == null) {
      //Get camera
      _camera = GetComponent<Camera>();
      //Set it to be orthographic
      _camera.orthographic = true;
    }
    // it will make each pixel in height to have the same size as we pre-defined above
    _camera.orthographicSize = Screen.height * (halfScreen / pixelsPerUnit / pixelScale);
  }
}
