/*
 * Places the shield, booster and star pickups around the player. Start makes one instance of each
 * prefab, hides it, and starts one coroutine per pickup. Each coroutine waits in real time and
 * then calls its check method. The check method moves the pickup to a point on one edge of the
 * area around the player and shows it, but only while that pickup is hidden; the shield and
 * booster also wait until the player lacks that effect. Pickups are reused rather than
 * instantiated again, so at most one of each is in play.
 */
using UnityEngine;
using System.Collections;

public class AllCollectablesManager : MonoBehaviour {
  [SerializeField] private GameObject shieldPrefab;
  [SerializeField] private GameObject boosterPrefab;
  [SerializeField] private GameObject starPrefab;

  /// <summary>
  /// One reused instance per pickup type. Hiding an instance makes it eligible to be placed again
  /// by the check methods.
  /// </summary>
  private GameObject shield;
  private GameObject booster;
  private GameObject star;

  [SerializeField] private GameObject[] starGroups;

  Vector2 renderDistance;
  PlayerMovement player;
  Transform playerTransform;
  int random;
  int countMissiles;
  int coutFastMissiles;
  float lastTimeFastMissile;
  float secondsToWait;
  private Missile currentMissile;
  private Vector3 newPos = new Vector3(0, 0, 1);
  private int[][] positionsStars;
  private float randShield;
  private float randBoost;

  void Start() {
    player = FindObjectOfType<PlayerMovement>();
    playerTransform = player.GetComponent<Transform>();

    // Screen size in pixels divided by orthographicSize. For example, a 1920x1080 view with size 5
    // gives (384, 216), which SetRandomPos then halves or quarters to place pickups.
    renderDistance = new Vector2(
      Camera.main.pixelRect.width / Camera.main.orthographicSize,
      Camera.main.pixelRect.height / Camera.main.orthographicSize
    );

    shield = Instantiate(shieldPrefab);
    booster = Instantiate(boosterPrefab);
    star = Instantiate(starPrefab);
    shield.SetActive(false);
    booster.SetActive(false);
    star.SetActive(false);

    StartCoroutine(LaunchShield());
    StartCoroutine(LaunchBooster());
    StartCoroutine(LaunchForStars());
  }

  IEnumerator LaunchShield() {
    // Loops until game over. Random.Range(6, 12) is the int overload, so the delay is 6 to 11
    // whole seconds. Realtime waits keep counting regardless of timeScale, which is why the pause
    // is checked again after the wait and before spawning. While paused, the loop polls every half
    // second.
    while (!player.playerInfo.gameOver) {
      if (Time.timeScale > 0.0f) {
        randShield = Random.Range(6, 12);
        yield return new WaitForSecondsRealtime(randShield);
        if (Time.timeScale > 0.0f) {
          CkeckForShield();
        }
      }
      else {
        yield return new WaitForSecondsRealtime(0.5f);
      }
    }
  }

  IEnumerator LaunchBooster() {
    while (!player.playerInfo.gameOver) {
      if (Time.timeScale > 0.0f) {
        randBoost = Random.Range(6, 12);
        yield return new WaitForSecondsRealtime(randBoost);
        if (Time.timeScale > 0.0f) {
          CkeckForBooster();
        }
      }
      else {
        yield return new WaitForSecondsRealtime(0.5f);
      }
    }
  }

  /// <summary>
  /// Same loop as the shield one, but with a fixed one-second interval, so a caught star reappears
  /// within about a second.
  /// </summary>
  IEnumerator LaunchForStars() {
    while (!player.playerInfo.gameOver) {
      if (Time.timeScale > 0.0f) {
        yield return new WaitForSecondsRealtime(1.0f);
        if (Time.timeScale > 0.0f) {
          CkeckForStar();
        }
      }
      else {
        yield return new WaitForSecondsRealtime(0.5f);
      }
    }
  }

  //call check if its possible to add a star
  void CkeckForStar() {
    // Only a hidden star is moved and shown. SetCatched(false) re-arms the Collectable so that its
    // next trigger counts again.
    if (!star.activeSelf) {
      SetRandomPos(star.transform);
      star.SetActive(true);
      star.GetComponent<Collectable>().SetCatched(false);
    }

    AddMoreStars();
  }

  void AddMoreStars() {
    int probability = Random.Range(0, 100);
    if (probability > 20) {
      int random = Random.Range(0, 6);
      for (int i = 0; i < random; i += 2) {
      }
    }
  }

  //check if this component isnt already being used somehow
  void CkeckForShield() {
    // Skips spawning while the shield is already out or the player is already protected, so the
    // wait simply starts over.
    if (!shield.activeSelf && !player.isProtected) {
      SetRandomPos(shield.transform);
      shield.SetActive(true);
      shield.GetComponent<Collectable>().SetCatched(false);
    }
  }

  void CkeckForBooster() {
    if (!booster.activeSelf && !player.goesFaster) {
      SetRandomPos(booster.transform);
      booster.SetActive(true);
      booster.GetComponent<Collectable>().SetCatched(false);
    }
  }

  public static int TOP = 1, RIGHT = 2, BOTTOM = 3, LEFT = 0;
  private float _x, _y;
  void SetRandomPos(Transform _transform) {
    // The int overload has an exclusive max, so this picks 0 to 3, one of the four side constants.
    int _random = Random.Range(LEFT, BOTTOM + 1);

    if (_random == LEFT) //left
    {
      // Left and right sides sit half a renderDistance away horizontally, with y within a quarter
      // of it either way. With renderDistance (384, 216), a left pick lands at player x - 192 and
      // y in [y - 54, y + 54].
      _x = playerTransform.position.x - renderDistance.x / 2;
      _y = Random.Range(playerTransform.position.y - renderDistance.y / 4, playerTransform.position.y + renderDistance.y / 4);
    }
    else if (_random == RIGHT) //right
    {
      _x = playerTransform.position.x + renderDistance.x / 2;
      _y = Random.Range(playerTransform.position.y - renderDistance.y / 4, playerTransform.position.y + renderDistance.y / 4);
    }
    else if (_random == TOP) //top
    {
      _x = Random.Range(playerTransform.position.x - renderDistance.x / 4, playerTransform.position.x + renderDistance.x / 4);
      _y = playerTransform.position.y + renderDistance.y / 2;
    }
    else if (_random == BOTTOM) //bottom
    {
      _x = Random.Range(playerTransform.position.x - renderDistance.x / 4, playerTransform.position.x + renderDistance.x / 4);
      _y = playerTransform.position.y - renderDistance.y / 2;
    }

    // z is fixed at 1 for every side.
    _transform.position = new Vector3(_x, _y, 1);
  }
}
