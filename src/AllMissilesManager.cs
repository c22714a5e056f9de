/*
 * Spawns missiles at the player every 8 real seconds, pooling them per type in three lists.
 * Offline, Start launches the loop directly; online scenes must call LoadForOnline, which first
 * binds to the local player. On each tick, GetMissile chooses a type from a random roll and the
 * running count. GetFromList then reuses an idle pooled missile or instantiates a new one.
 * SetRandomPos places it outside the view, above or beside the player, and records its entry side
 * in firstDirection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllMissilesManager : MonoBehaviour {
  [SerializeField] private GameObject hommingMissilePrefab;
  [SerializeField] private GameObject hommingFastMissilePrefab;
  [SerializeField] private GameObject simpleMissilePrefab;

  const int MaxAmount = 5;
  /// <summary>
  /// Pools per missile type. A missile whose moving flag is false is treated as free for reuse, and
  /// missiles stay in their list once added.
  /// </summary>
  private List<Missile> hommingMissiles = new List<Missile>();
  private List<Missile> hommingFastMissiles = new List<Missile>();
  private List<Missile> simpleMissiles = new List<Missile>();

  Vector2 renderDistance;
  PlayerInfo player;
  Transform playerTransform;
  int random;
  int countMissiles; //as soon as max in somehow reached, stop adding more
  int coutFastMissiles;
  float lastTimeFastMissile;
  float secondsToWait;
  private Missile currentMissile;
  IsOnlineGameOrNot isOnlineGame;
  private Vector3 newPos = new Vector3(0, 0, 1);

  void Start() {
    hommingMissiles = new List<Missile>();
    hommingFastMissiles = new List<Missile>();
    simpleMissiles = new List<Missile>();

    isOnlineGame = FindObjectOfType<IsOnlineGameOrNot>();

    // In an online scene nothing starts here. LoadForOnline must be called once the players exist,
    // otherwise player stays null.
    if (!isOnlineGame.IsOnlineScene) {
      player = FindObjectOfType<PlayerInfo>();
      playerTransform = player.GetComponent<Transform>();

      renderDistance = new Vector2(
        Camera.main.pixelRect.width / Camera.main.orthographicSize,
        Camera.main.pixelRect.height / Camera.main.orthographicSize
      );

      StartCoroutine(LaunchMissile());
    }
  }

  public void LoadForOnline() {
    var players = FindObjectsOfType<PlayerInfo>();
    foreach (var item in players) {
      // Keeps the last PlayerInfo whose NetworkIdentity belongs to the local player.
      if (item.GetComponent<UnityEngine.Networking.NetworkIdentity>().isLocalPlayer) {
        this.player = item;
      }
    }
    playerTransform = player.GetComponent<Transform>();

    renderDistance = new Vector2(
      Camera.main.pixelRect.width / Camera.main.orthographicSize,
      Camera.main.pixelRect.height / Camera.main.orthographicSize
    );

    StartCoroutine(LaunchMissile());
  }

  IEnumerator LaunchMissile() {
    // One missile, or one burst, per 8 real seconds while unpaused. While paused, the loop polls
    // every half second, so pausing does not spawn anything.
    while (!player.gameOver) {
      if (Time.timeScale > 0.0f) {
        random = Random.Range(0, 100);
        GetMissile(random);
        yield return new WaitForSecondsRealtime(8.0f);
      }
      else {
        yield return new WaitForSecondsRealtime(.5f);
      }
    }
  }

  IEnumerator LaunchFastMissile() {
    // A burst of MaxAmount (5) simple missiles, one every half second, counted in
    // coutFastMissiles. The counter is reset afterwards for the next burst.
    while (coutFastMissiles < MaxAmount) {
      if (Time.timeScale > 0.0f) {
        yield return new WaitForSecondsRealtime(.5f);
        currentMissile = GetFromList(simpleMissiles, simpleMissilePrefab);
        coutFastMissiles++;
      }
      else {
        yield return new WaitForSecondsRealtime(.5f);
      }
    }
    coutFastMissiles = 0;
  }

  //return the type of missile for current round, according to missiles on viewport
  void GetMissile(int random) {
    // The first 8 ticks always give a homing missile and raise countMissiles to 8. After that, the
    // 0..99 roll picks a burst for 86 to 99 (14%), a fast homing missile for 66 to 85 (20%), and a
    // homing missile otherwise.
    if (countMissiles > 7) {
      if (random > 85) {
        StartCoroutine(LaunchFastMissile());
      }
      else if (random > 65) {
        currentMissile = GetFromList(hommingFastMissiles, hommingFastMissilePrefab);
      }
      else {
        currentMissile = GetFromList(hommingMissiles, hommingMissilePrefab);
      }
    }
    else {
      currentMissile = GetFromList(hommingMissiles, hommingMissilePrefab);
      countMissiles++;
    }
  }

  //basically, get from the list a disable missile, or if has no one, create a new one.
  Missile GetFromList(List<Missile> liste, GameObject prefab) {
    // The reuse path returns the first idle missile and leaves its rotation as it was, unlike the
    // new-missile path.
    foreach (var item in liste) {
      if (!item.moving) //if allready seted position and moving = false
      {
        item.gameObject.SetActive(true);
        SetRandomPos(item);
        item.StartMoving();
        return item;
      }
    }

    GameObject _newMissile = Instantiate(prefab);
    // New missiles are parented to this manager and added to the pool before placement, so later
    // ticks can reuse them.
    _newMissile.transform.parent = transform;
    liste.Add(_newMissile.GetComponent<Missile>());

    SetRandomPos(_newMissile.GetComponent<Missile>());

    // The initial orientation is applied only when a missile is created.
    _newMissile.transform.localRotation = Quaternion.AngleAxis(-95, Vector3.down);

    _newMissile.GetComponent<Missile>().StartMoving();

    return _newMissile.GetComponent<Missile>();
  }

  public static int TOP = 1, RIGHT = 2;
  public static int LEFT = 0;
  private float _x, _y;
  void SetRandomPos(Missile _missile) {
    int _random;

    // countMissiles is raised only after GetFromList returns, so the very first missile always
    // enters from the top.
    if (countMissiles == 0) {
      _random = TOP;
    }
    else {
      // Range(0, 3) picks LEFT, TOP or RIGHT; there is no bottom side.
      _random = Random.Range(LEFT, RIGHT + 1);
    }

    if (_random == LEFT) {
      // Side entries start a full renderDistance away horizontally, and between a quarter and a
      // half of it above the player. With renderDistance (384, 216), a left entry starts at player
      // x - 384 with y in [y + 54, y + 108].
      _x = playerTransform.position.x - renderDistance.x;
      _y = Random.Range(playerTransform.position.y + renderDistance.y / 4, playerTransform.position.y + renderDistance.y / 2);
      _missile.firstDirection = LEFT;
    }
    else if (_random == RIGHT) {
      _x = playerTransform.position.x + renderDistance.x;
      _y = Random.Range(playerTransform.position.y + renderDistance.y / 4, playerTransform.position.y + renderDistance.y / 2);
      _missile.firstDirection = RIGHT;
    }
    else if (_random == TOP) {
      _x = Random.Range(playerTransform.position.x - renderDistance.x / 4, playerTransform.position.x + renderDistance.x / 4);
      _y = playerTransform.position.y + renderDistance.y;
      _missile.firstDirection = TOP;
    }

    _missile.transform.position = new Vector3(_x, _y, 1);
  }
}
