using UnityEngine;
using System.Collections;
/*
This script is responsible for making collectables do their job. Colectablis abilities are on player
Each Collectable has a maximum duration, and while collecting the same item it stack until maximum
Player afects to each Collectable if it has the tag of Player
*/
public class Collectable : MonoBehaviour {
  /// <summary>
  /// Guards against collecting twice before the object is disabled; the spawners reset it on reuse.
  /// </summary>
  protected bool catched;
  [HideInInspector] public PlayerInfo player;

  private bool started;
  IsOnlineGameOrNot isOnlineGame;
  [HideInInspector] public PlayerMovement playerMovement;
  protected InitPlayer initPlayer;

  void Start() {
    initPlayer = FindObjectOfType<InitPlayer>();

    isOnlineGame = FindObjectOfType<IsOnlineGameOrNot>();

    started = true;
  }

  IEnumerator LoadForOnline() {
    var players = FindObjectsOfType<PlayerInfo>();
    while (players == null || players.Length == 0) {
      players = FindObjectsOfType<PlayerInfo>();
      yield return new WaitForSeconds(.3f);
    }

    foreach (var item in players) {
      if (item.GetComponent<UnityEngine.Networking.NetworkIdentity>().isLocalPlayer) {
        this.player = item;
      }
    }

    playerMovement = FindObjectOfType<PlayerMovement>();
    started = true;
  }

  /// <summary>
  /// Only objects tagged "Player" collect this item.
  /// </summary>
  void OnTriggerEnter2D(Collider2D other) {
    if (other.CompareTag("Player")) {
      Collect();
    }
  }

  /// <summary>
  /// Base collection just hides the object so its manager can reuse it; derived types override for
  /// effects.
  /// </summary>
  public virtual void Collect() {
    if (!catched) {
      catched = true;
      gameObject.SetActive(false);
    }
  }


  public void SetCatched(bool _cached) {
    catched = _cached;
  }
}
