/*
 * Scatters decorative clouds over the area seen by the main orthographic camera when the scene
 * starts. The visible size is computed once into the static renderDistance, and clouds are spawned
 * in two layers from randomly chosen prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeCloudManager : MonoBehaviour
{
	[SerializeField]
	private GameObject[] cloudPrefabs;

	private List<GameObject> allClouds = new List<GameObject> ();
	public static Vector2 renderDistance;
	private PlayerMovement player;
	private Transform playerTransform;
	// Use this for initialization
	void Start () {
		// Start throws if the scene has no PlayerMovement, because the transform is read straight
		// from the result.
		player = FindObjectOfType<PlayerMovement> ();
		playerTransform = player.transform;

		// Width is orthographicSize*2*aspect and height is orthographicSize*2; e.g. size 5 at 16:9
		// gives about 17.8 by 10.
		renderDistance = new Vector2 (Camera.main.orthographicSize * 2 * Camera.main.aspect, Camera.main.orthographicSize * 2);
		InitAll ();
	}

	private void InitAll() {

		// One cloud per 10x10 world units per layer, truncated; 17.8 by 10 gives (int)(1.78*1.0) =
		// 1, and any area under 100 square units gives none.
		int numberOfClouds = (int)((renderDistance.x / 10f) * (renderDistance.y / 10f));

		

		for(int i = 0; i < numberOfClouds; i++) {
			float randomX = Random.Range (0, renderDistance.x);
			float randomY = Random.Range (0, renderDistance.y);
			int randomCloud = Random.Range (0, cloudPrefabs.Length);
			GameObject cloud = Instantiate (cloudPrefabs [randomCloud]);
			// Subtracting half the area centers the clouds on the world origin rather than on the
			// camera's position.
			cloud.transform.position = new Vector3 (randomX - renderDistance.x / 2f, randomY - renderDistance.y / 2f, 1);
			cloud.GetComponent<CloudUnit> ().InitMe ();
			Color col = cloud.GetComponent<SpriteRenderer> ().color;
			col.a = .6f;
			cloud.GetComponent<SpriteRenderer> ().color = col;
			cloud.transform.localScale = new Vector3 (2, 2, 1);
			allClouds.Add (cloud);
		}

		for(int i = 0; i < numberOfClouds; i++) {
			float randomX = Random.Range (0, renderDistance.x);
			float randomY = Random.Range (0, renderDistance.y);
			int randomCloud = Random.Range (0, cloudPrefabs.Length);
			GameObject cloud = Instantiate (cloudPrefabs [randomCloud]);
			// The second layer sits at z -0.5 with alpha 0.2 at normal scale, while the first sits
			// at z 1 with alpha 0.6 at double scale.
			cloud.transform.position = new Vector3 (randomX - renderDistance.x / 2f, randomY - renderDistance.y / 2f, -.5f);
			cloud.GetComponent<CloudUnit> ().InitMe ();
			Color col = cloud.GetComponent<SpriteRenderer> ().color;
			col.a = .2f;
			cloud.GetComponent<SpriteRenderer> ().color = col;
			cloud.transform.localScale = new Vector3 (1, 1, 1);
			allClouds.Add (cloud);
		}


	}

	// Update is called once per frame
	void Update () {
	}
}
