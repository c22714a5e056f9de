/*
 * Drives a homing missile that is reused rather than destroyed: StartMoving arms it, and
 * StopMoving, FadeOut or Explode hide and disable it so it can start again. Awake finds the
 * target, either the Player-tagged object offline or the local networked player found by polling
 * online. FixedUpdate then steers toward the target's sampled position by setting angular
 * velocity, scaled by the player's multiplier. A lifetime coroutine fades the missile out, and a
 * missile-to-missile hit stops both and plays a pooled explosion and a boom sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Missile : NetworkBehaviour {
	public float speed = 15;
	[SerializeField]
	private bool unlockWhenVisible;
	[SerializeField]
	private bool followPlayer = true;
	/// <summary>
	/// While true the missile keeps turning toward the player; UnlockRotation clears it once the
	/// missile is on screen, after which it flies straight.
	/// </summary>
	private bool currentFollowState = true;
	public float rotatingSpeed = 150;
	[SerializeField]
	private ParticleSystem[] trails;
	public ParticleSystem explosion;
	private Animator missileExplosion;
	private SpriteRenderer explosionRenderer;
	private Vector3 startScale;
	[SerializeField]
	private Transform centeredTransform;

	private PlayerInfo player;

	[HideInInspector]
	public GameObject target;

	[HideInInspector]
	public bool moving = true;
	/// <summary>
	/// Vector from the target to the missile, refreshed every 11th physics step rather than on each
	/// step.
	/// </summary>
	private Vector2 targetOldPos;
	private int countForTargetPos = 0;

	[HideInInspector]
	public int firstDirection;

	private SpriteRenderer spriteRenderer;
	private bool firstTime = true;

	[SerializeField]
	private float timeToLive = 20;

	public float damping = 10;

	private Rigidbody2D rb2d;
	private BoxCollider2D b2d;
	private Color my_color;

	private Camera camera;

	/// <summary>
	/// FixedUpdate does nothing until a target is known; online, that happens only after
	/// LoadForOnline finds the local player.
	/// </summary>
	private bool started = false;

	private IsOnlineGameOrNot isOnlineGame;



	private MissileExplosions missileExplosions;
	[SerializeField]
	private AudioClip boomSound1;
	[SerializeField]
	private AudioClip boomSound2;

	// Use this for initialization
	void Awake () {

		isOnlineGame = FindObjectOfType<IsOnlineGameOrNot> ();
		missileExplosions = FindObjectOfType<MissileExplosions> ();

		if (!isOnlineGame.IsOnlineScene) {
			target = GameObject.FindGameObjectWithTag ("Player");
			player = target.GetComponent<PlayerInfo> ();
			targetOldPos = transform.position - target.transform.position;
			started = true;
		} else {
			StartCoroutine (LoadForOnline ());
		}
		
		rb2d = GetComponent<Rigidbody2D> ();
		b2d = GetComponent<BoxCollider2D> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		my_color = spriteRenderer.color;
		camera = Camera.main;
		startScale = transform.localScale;
		missileExplosion = transform.Find ("MissileExplosion").GetComponent<Animator> ();
		explosionRenderer = missileExplosion.GetComponent<SpriteRenderer> ();
		explosionRenderer.enabled = false;
		// Created here so that StartMoving always has an enumerator to pass to StopCoroutine
		// before restarting the lifetime timer.
		waitToFree = WaitToFree ();
	}

	private IEnumerator LoadForOnline(){
		PlayerInfo[] players = FindObjectsOfType<PlayerInfo>();
		// Polls every 0.3 s until at least one PlayerInfo exists in the scene.
		while (players == null || players.Length == 0) {
			players = FindObjectsOfType<PlayerInfo> ();
			yield return new WaitForSeconds (.3f);
		}

		// The player whose NetworkIdentity reports isLocalPlayer becomes the target; if several
		// do, the last one found wins.
		foreach(PlayerInfo p in players){
			if (p.GetComponent<NetworkIdentity> ().isLocalPlayer) {
				player = p;
			} 
		}

		target = player.gameObject;

		targetOldPos = transform.position - target.transform.position;
		started = true;
	}

	public void StartMoving(){
		currentFollowState = true;
		moving = true;
		spriteRenderer.enabled = true;
		b2d.enabled = true;
		explosionRenderer.enabled = false;
		explosion.gameObject.SetActive (false);
		// Stopping and re-creating the enumerator restarts the full timeToLive countdown on each
		// reuse, so an old countdown cannot fade the missile early.
		StopCoroutine (waitToFree);
		waitToFree = WaitToFree ();
		StartCoroutine (waitToFree);
	    foreach (ParticleSystem t in trails) {
			t.Play ();
		}
	}

	public void StopMoving(){
		
		b2d.enabled = false;
		// Cancels running fade tweens so they stop changing color and scale before the reset
		// below.
		LeanTween.cancel (gameObject);
		moving = false;
		rb2d.angularVelocity = 0;
		spriteRenderer.enabled = false;
		rb2d.velocity = Vector3.zero;
		// Full alpha and the original scale undo FadeOut, so a restarted missile looks new.
		spriteRenderer.color = new Color (my_color.r, my_color.g, my_color.b, 1);
		transform.localScale = startScale;
		foreach (ParticleSystem t in trails) {
			t.Stop ();
		}
	}

	private void SetFirstRotation(){
		// Initial heading by spawn side: from the right it faces 180° (leftward), from the top
		// -95°, and from the left 0°; any other value keeps the current rotation.
		if(firstDirection == AllMissilesManager.RIGHT){
			transform.localRotation = Quaternion.AngleAxis(-180, Vector3.forward);

		} else if(firstDirection == AllMissilesManager.TOP){
			transform.localRotation = Quaternion.AngleAxis(-95, Vector3.forward);

		} else if(firstDirection == AllMissilesManager.LEFT){
			transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
		}
	}

	Vector3 screenPos;
	private void UnlockRotation(){
		// Viewport coordinates run 0 to 1 across the screen, so this tests whether the missile's
		// center is visible; a hidden sprite also ends steering.
		screenPos = camera.WorldToViewportPoint(centeredTransform.position);
		if( (screenPos.x >=0 && screenPos.x <= 1 &&
			screenPos.y >=0 && screenPos.y <= 1) ||
			!spriteRenderer.enabled){
			rb2d.angularVelocity = 0;
			currentFollowState = false;
		}
	}
	IEnumerator waitToFree;
	private IEnumerator WaitToFree(){
		yield return new WaitForSeconds (timeToLive);
		FadeOut ();
	}

	public void FadeOut(){
		// The collider goes off first, so a fading missile can no longer hit anything.
		b2d.enabled = false;
		rb2d.angularVelocity = 0;
		// Alpha goes from 1 to 0 over 3 s and StopMoving then runs; the 4 s scale tween is
		// cancelled by StopMoving, which restores the scale.
		LeanTween.value (gameObject, SetColor, 1, 0, 3).setOnComplete (StopMoving);
		LeanTween.scale (gameObject, Vector3.zero, 4);
	}

	private void SetColor(float val){
		spriteRenderer.color = new Color (my_color.r, my_color.g, my_color.b, val);
	}

	private void FixedUpdate()
	{
		if (started) {
			if (moving) {

				// firstTime is never set back, so the spawn-side rotation is applied only on the
				// first flight, and later StartMoving calls do not reapply it here.
				if (firstTime) {
					SetFirstRotation ();
					firstTime = false;
				}

				if (unlockWhenVisible) {
					if (currentFollowState) {
						UnlockRotation ();
					}
				}
						
				if (currentFollowState) {
					if (!player.gameOver) {
						countForTargetPos++;
						if (countForTargetPos > 10) {
							countForTargetPos = 0;
							targetOldPos = transform.position - target.transform.position;
						}
						Vector2 vec = targetOldPos;
						vec.Normalize ();
						// The z of the cross product between the normalized target-to-missile
						// vector and the missile's right axis picks the turn; positive spins
						// counterclockwise at rotatingSpeed times the multiplier, negative
						// clockwise, and zero stops turning.
						float normalpoint = Vector3.Cross (vec, transform.right).z;

						if (normalpoint > 0f) {
							// target going right of us
							rb2d.angularVelocity = rotatingSpeed * player.multiplicateur;
						} else if (normalpoint < 0f) {
							// target going left of us
							rb2d.angularVelocity = -rotatingSpeed * player.multiplicateur;
						} else {
							rb2d.angularVelocity = 0;
						}
					} else {
						
						// After game over the missile stops turning but keeps flying straight.
						rb2d.angularVelocity = 0;
					}

				}
				// Velocity is reassigned on each step along the current facing, so outside
				// impulses do not persist; e.g. speed 15 with multiplier 1.2 gives 18 units/s.
				rb2d.velocity = transform.right * speed * player.multiplicateur;
			}
		}
	}

	private float SmoothRotate(float rotatingSpeed){
		return Mathf.Lerp(rb2d.angularVelocity, rotatingSpeed, Time.deltaTime  * damping);
	}

	void OnTriggerEnter2D(Collider2D other){
		// Only a moving missile reacts, so in a collision the first to handle the trigger stops
		// the other, whose own callback then skips, and the pair makes one explosion.
		if (other.CompareTag ("Missile") && moving) {
			other.GetComponent<Missile> ().StopMoving ();
			Explode ();
		}
	}

	public void Explode(){
		StopMoving ();
		missileExplosions.Explode (centeredTransform);
		SoundManager.instance.PlayRandom (new AudioClip[2] {boomSound1, boomSound2});
	}
}//class
