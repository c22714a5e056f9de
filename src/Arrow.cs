/*
 * Shows an off-screen indicator for centeredTransform. While the target is outside the camera
 * viewport, myImage is placed on a box around the player in the target's direction and rotated to
 * point at it. Offline, WaitToInit polls InitPlayer until it exposes a player and then sets
 * started; Update does nothing until then.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {
  public Transform myImage;
  public Transform centeredTransform;
  private SpriteRenderer spriteRenderer;
  private PlayerInfo player;
  private Transform playerTransform;
  private Vector3 screenPos;
  private Vector2 onScreenPos;
  private float max;
  private new Camera camera;
  private float semiWidth;
  private float semiHeight;
  private bool started;
  private RectTransform rectTransform;
  IsOnlineGameOrNot isOnlineGame;
  InitPlayer initPlayer;
  Color myImageColor, transparentColor;
  SpriteRenderer myImageRenderer;
  bool showing;

  void Start() {
    initPlayer = FindObjectOfType<InitPlayer>();
    isOnlineGame = FindObjectOfType<IsOnlineGameOrNot>();

    if (!isOnlineGame.IsOnlineScene) {
      StartCoroutine(WaitToInit());
    }
    else {
      //it will be initiliazed on the its method later
    }

    camera = Camera.main;
    spriteRenderer = GetComponent<SpriteRenderer>();
    // Detached from its parent so that its world position is not dragged along with that parent.
    transform.parent = null;
    myImage.gameObject.SetActive(false);
  }

  IEnumerator WaitToInit() {
    while (player == null) {
      player = initPlayer.playerInfo;
      yield return new WaitForSeconds(0.3f);
    }

    playerTransform = player.transform;

    started = true;
  }

  //fade the image in slowly
  void ShowSlowly() {
    showing = true;
    LeanTween.value(myImage.gameObject, UpdateOpacity, 0.0f, 1.0f, 10);
  }

  //depends on the starting value on leantween, min and max. How its going to show ( fade is from 0 to 1)
  void UpdateOpacity(float value) {
    myImageRenderer.color = new Color(myImageColor.r, myImageColor.g, myImageColor.b, value);
  }

  void SetOpacityToZero() {
    transparentColor = new Color(myImageColor.r, myImageColor.g, myImageColor.b, 0);
  }

  void Update() {
    if (started) {
      screenPos = camera.WorldToViewportPoint(centeredTransform.position);
      
      // The indicator is hidden when the target is inside the viewport or when this object's own
      // sprite is disabled.
      if ((screenPos.x >= 0 && screenPos.x <= 1 && screenPos.y >= 0 && screenPos.y <= 1) || !spriteRenderer.enabled) {
        myImage.gameObject.SetActive(false);
        return;
      }

      myImage.gameObject.SetActive(true);

      //translate [0 ; 1] to [-1 ; 1].
      onScreenPos = new Vector2(screenPos.x - 0.5f, screenPos.y - 0.5f) * 2;

      // Dividing by the larger magnitude pushes the point onto the edge of the square. For
      // example, viewport (1.5, 0.75) becomes (2, 0.5) with max 2, then (0.5, 0.125) + 0.5 = (1,
      // 0.625).
      max = Mathf.Max(Mathf.Abs(onScreenPos.x), Mathf.Abs(onScreenPos.y));

      //translate [-2 ; 2] to [0 ; 1]
      onScreenPos = (onScreenPos / (max * 2)) + new Vector2(0.5f, 0.5f);


      float x;
      float y;

      // All three branches amount to player x + (onScreenPos.x - 0.5) * 2 * stageDimensions.x. For
      // the example above, x = player x + stageDimensions.x and y = player y + 0.25 *
      // stageDimensions.y.
      if (onScreenPos.x > 0.5) {
        x = initPlayer.playerInfo.transform.position.x + (onScreenPos.x - 0.5f) * initPlayer.playerInfo.stageDimensions.x * 2;
      }
      else if (onScreenPos.x < 0.5) {
        x = initPlayer.playerInfo.transform.position.x - (0.5f - onScreenPos.x) * initPlayer.playerInfo.stageDimensions.x * 2;
      }
      else {
        x = initPlayer.playerInfo.transform.position.x;
      }

      if (onScreenPos.y > 0.5) {
        y = initPlayer.playerInfo.transform.position.y + (onScreenPos.y - 0.5f) * initPlayer.playerInfo.stageDimensions.y * 2;
      }
      else if (onScreenPos.y < 0.5) {
        y = initPlayer.playerInfo.transform.position.y - (0.5f - onScreenPos.y) * initPlayer.playerInfo.stageDimensions.y * 2;
      }
      else {
        y = initPlayer.playerInfo.transform.position.y;
      }

      myImage.position = new Vector3(x, y, 1);

      // Angle of the player-to-target vector about z, so the image's local x axis points toward
      // the target.
      Vector3 dir = centeredTransform.position - initPlayer.playerInfo.transform.position;
      float Angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
      myImage.transform.rotation = Quaternion.AngleAxis(Angle, Vector3.forward);
    }
  }
}
