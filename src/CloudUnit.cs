/*
 * Keeps one cloud within a box of CloudManager.renderDistance around the player. When the cloud
 * leaves the box, it shifts by a full box width or height, so the cloud field repeats as the
 * player moves. InitMe must run before the first Update, because Update reads playerTransform
 * without checking it.
 */
using UnityEngine;

public class CloudUnit : MonoBehaviour {
  private PlayerMovement player;
  private Transform playerTransform;
  private Transform myTransform;
  private float SemiHeight, SemiWidth;

  public void InitMe() {
    player = FindObjectOfType<PlayerMovement>();
    if (player != null) {
      playerTransform = player.transform;
    }

    myTransform = transform;
    SemiHeight = CloudManager.renderDistance.y / 2;
    SemiWidth = CloudManager.renderDistance.x / 2;
  }

  void Update() {
    float _topLimit = playerTransform.position.y + SemiHeight;
    float _bottomLimit = playerTransform.position.y - SemiHeight;
    float _leftLimit = playerTransform.position.x - SemiWidth;
    float _rightLimit = playerTransform.position.x + SemiWidth;

    float _x = myTransform.position.x;
    float _y = myTransform.position.y;

    //top
    if (myTransform.position.y > _topLimit) {
      // For example, with SemiHeight 15 and the player at y 0, a cloud at y 16 moves to 16 - 30 =
      // -14. At most one shift per axis happens each frame.
      _y = myTransform.position.y - (SemiHeight * 2);
    }

    //bottom
    if (myTransform.position.y < _bottomLimit) {
      _y = myTransform.position.y + (SemiHeight * 2);
    }

    //right
    if (myTransform.position.x > _rightLimit) {
      _x = myTransform.position.x - (SemiWidth * 2);
    }

    //left
    if (myTransform.position.x < _leftLimit) {
      _x = myTransform.position.x + (SemiWidth * 2);
    }

    myTransform.position = new Vector3(_x, _y, myTransform.position.z);
  }
}
