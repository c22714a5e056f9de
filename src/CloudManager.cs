/*
 * Scatters two layers of cloud sprites once, at Start, over an area 1.5 times the camera view,
 * centered on the world origin. CloudUnit then wraps each cloud around the player, so the field
 * never runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManager : MonoBehaviour {
  [SerializeField] private GameObject[] cloudPrefabs;
  private List<GameObject> allClouds = new List<GameObject>();
  /// <summary>
  /// Static so that CloudUnit.InitMe can read it. It must be set before InitAll calls InitMe.
  /// </summary>
  public static Vector2 renderDistance;
  private PlayerMovement player;
  private Transform playerTransform;

  void Start() {
    player = FindObjectOfType<PlayerMovement>();
    playerTransform = player.transform;

    renderDistance = new Vector2(
      (Camera.main.orthographicSize * 2 * Camera.main.aspect) + ((Camera.main.orthographicSize * 2 * Camera.main.aspect) / 2),
      (Camera.main.orthographicSize * 2) + ((Camera.main.orthographicSize * 2) / 2)
    );

    InitAll();
  }

  void InitAll() {
    // One cloud per 10x10 area, per layer. For example, orthographicSize 10 and aspect 2 give
    // renderDistance (60, 30), so each layer gets 6 * 3 = 18 clouds.
    int numberOfClouds = (int)((renderDistance.x / 10) * (renderDistance.y / 10));

    for (int i = 0; i < numberOfClouds; i++) {
      float _x = Random.Range(0.0f, renderDistance.x);
      float _y = Random.Range(0.0f, renderDistance.y);
      // cloudPrefabs must not be empty, since the picked index is used directly.
      int _random = Random.Range(0, cloudPrefabs.Length);
      GameObject cloud = Instantiate(cloudPrefabs[_random]);
      cloud.transform.parent = transform;
      // Back layer: z 1, 60% opacity, double scale. The second loop builds a front layer at z
      // -0.5, with 20% opacity and normal scale.
      cloud.transform.position = new Vector3(_x - renderDistance.x / 2, _y - renderDistance.y / 2, 1);
      cloud.GetComponent<CloudUnit>().InitMe();
      Color _c = cloud.GetComponent<SpriteRenderer>().color;
      _c.a = 0.6f;
      cloud.GetComponent<SpriteRenderer>().color = _c;
      cloud.transform.localScale = new Vector3(2, 2, 1);
      allClouds.Add(cloud);
    }

    for (int i = 0; i < numberOfClouds; i++) {
      float _x = Random.Range(0.0f, renderDistance.x);
      float _y = Random.Range(0.0f, renderDistance.y);
      int _random = Random.Range(0, cloudPrefabs.Length);
      GameObject _newCloud = Instantiate(cloudPrefabs[_random]);
      _newCloud.transform.parent = transform;
      _newCloud.transform.position = new Vector3(_x - renderDistance.x / 2, _y - renderDistance.y / 2, -.5f);
      _newCloud.GetComponent<CloudUnit>().InitMe();
      Color _c = _newCloud.GetComponent<SpriteRenderer>().color;
      _c.a = 0.2f;
      _newCloud.GetComponent<SpriteRenderer>().color = _c;
      _newCloud.transform.localScale = new Vector3(1, 1, 1);
      allClouds.Add(_newCloud);
    }
  }
}
