/*
 * Pools explosion effects: one is created at start, and Explode asks each pooled ExplodeManager in
 * turn to play at the given transform. Only when each of them returns false is a new one
 * instantiated, added to the pool and used.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissileExplosions : MonoBehaviour
{

	[SerializeField]
	private GameObject explosionPrefab;

	private List<ExplodeManager> explosions;
	// Use this for initialization
	void Start () {
		explosions = new List<ExplodeManager> ();
		GameObject tmpE = Instantiate (explosionPrefab);
		tmpE.transform.parent = transform;
		explosions.Add (tmpE.GetComponent<ExplodeManager> ());


	}
	public void Explode(Transform _transform){
		foreach (ExplodeManager e in explosions) {
			bool success = e.Explode (_transform);
			if (success) {
				return;
			}
		}
		GameObject tmpE = Instantiate (explosionPrefab);
		tmpE.transform.parent = transform;
		ExplodeManager em = tmpE.GetComponent<ExplodeManager> ();
		explosions.Add (em);
		em.Explode (_transform);
	}
}
