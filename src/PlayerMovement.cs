/*
 * Drives the player plane: each frame it turns the joystick rotation into a Rigidbody2D velocity,
 * and a hit by a moving missile runs the game-over sequence. With moveAuto set, Update initialises
 * lazily and only drifts upward, skipping all UI lookups; otherwise InitMe must run before Update
 * moves anything. SetProtected and SetFaster toggle the shield and a speed boost, and the boost
 * ends itself after seven seconds. Game over sets PlayerInfo.gameOver and SoundManager.gameIsOver
 * and counts toward an interstitial ad through DataManager's saved counters.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class PlayerMovement : MonoBehaviour
{

    public float moveSpeed = 10;
    public float multiplicateur = 1;

    /// <summary>
    /// Applied on top of the normal velocity while goesFaster is set, so a boosted plane moves at
    /// 1.5 times its usual speed.
    /// </summary>
    private float fasterMultiplicateur = 1.5f;
    private Vector2 old_dir = Vector2.zero;

    private VJHandler jsMovement;

    public bool moveAuto;

    [SerializeField]
    private GameObject[] propellers;

    private GameObject playButton;
    private GameObject bigScore;
    private GameObject bestScore;
    private GameObject bottomPanel;
    private GameObject pauseButton;
    private GameObject shieldBorder;
    private GameObject speedParticles;

    private ParticleSystem explosionSmoke;
    private Animator explosion;

    private Animator rotation;

    private SpriteRenderer explosionRenderer;

    private Vector3 direction;

    private float xMin;
    private float xMax;
    private float yMin;
    private float yMax;

    private float angle;
    private Rigidbody2D rbody;
    private BoxCollider2D b2d;
    private SpriteRenderer spriteRenderer;

    [HideInInspector]
    public bool isProtected;
    [HideInInspector]
    public bool goesFaster;
    [HideInInspector]
    public Vector3 stageDimensions;

    private TempsDefilement temps;
    [HideInInspector]
    public ScoreCount scoreCount;
    private Pause pause;
    [HideInInspector]
    public PlayerInfo playerInfo;
    private bool initiated;
    private bool colliding;

    private BannerAddManager bannerManager;

    private RewardVideoManager rewardVideoManager;
    [SerializeField]
    private AudioClip boomSound1;
    [SerializeField]
    private AudioClip boomSound2;

    /// <summary>
    /// These objects are found by type only once, here, so they must already be active in the scene
    /// when this plane awakes.
    /// </summary>
    void Awake()
    {
        temps = FindObjectOfType<TempsDefilement>();
        scoreCount = FindObjectOfType<ScoreCount>();
        playerInfo = GetComponent<PlayerInfo>();
        rotation = GetComponent<Animator>();
        bannerManager = FindObjectOfType<BannerAddManager>();
        rewardVideoManager = FindObjectOfType<RewardVideoManager>();
        pause = FindObjectOfType<Pause>();
    }

    void Start()
    {
        SoundManager.instance.StartBgMusic();

        SoundManager.instance.gameIsOver = false;

    }

    /// <summary>
    /// Finds the end-of-game UI by scene object names and the shield, smoke and explosion by child
    /// names under this transform. An autopilot plane skips all of it, so these fields stay null in
    /// that mode.
    /// </summary>
    void LoadObjects()
    {
        if (!moveAuto)
        {
            playButton = GameObject.Find("RePlayButton");
            bigScore = GameObject.Find("BigScore");
            bestScore = GameObject.Find("BestScore");
            bottomPanel = GameObject.Find("BottomPanel");
            pauseButton = GameObject.Find("PauseButton");
            shieldBorder = transform.Find("ShieldBorder").gameObject;
            speedParticles = GameObject.Find("SpeedParticle");
            explosionSmoke = transform.Find("ExplosionSmoke").GetComponent<ParticleSystem>();
            explosion = transform.Find("PlayerExplosion").GetComponent<Animator>();
            explosionRenderer = explosion.GetComponent<SpriteRenderer>();
            // The explosion sprite stays hidden until a fatal missile hit enables it.
            explosionRenderer.enabled = false;
            jsMovement = FindObjectOfType<VJHandler>();
        }
    }

    /// <summary>
    /// Update checks initiated and relies on rbody and jsMovement, so a player-controlled plane
    /// does not move until this has run.
    /// </summary>
    public void InitMe()
    {
        LoadObjects();
        rbody = GetComponent<Rigidbody2D>();
        b2d = GetComponent<BoxCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (!moveAuto)
        {
            DisableStuffs();
        }

        initiated = true;
    }

    void DisableStuffs()
    {
        playButton.SetActive(false);
        bigScore.SetActive(false);
        bestScore.SetActive(false);
        bottomPanel.SetActive(false);
        shieldBorder.SetActive(false);
        speedParticles.SetActive(false);
    }

    void Update()
    {
        if (!playerInfo.gameOver && !moveAuto && initiated)
        {
            direction = jsMovement.currentRotation * Vector3.up;

            Vector2 move = direction.normalized;
            // Speed is moveSpeed times realSpeed; for example, 10 and 1.05 give 10.5 units per
            // second, or 15.75 while boosted.
            move = new Vector2 (move.x * moveSpeed * playerInfo.realSpeed, move.y * moveSpeed * playerInfo.realSpeed);

            if (goesFaster)
            {
                move = move * fasterMultiplicateur;
            }

            rbody.velocity = move;

            old_dir = move;
        }
        else if (moveAuto)
        {
            // An autopilot plane initialises itself on its first frame, then moves straight up at
            // one unit per second.
            if (!initiated)
            {
                InitMe();
            }
            rbody.velocity = Vector2.up;
        }
    }
    /// <summary>
    /// Freezes and hides the plane after a crash. Disabling the collider stops further trigger
    /// hits, and the joystick object is deactivated.
    /// </summary>
    void StopMoving()
    {
        rbody.velocity = Vector2.zero;
        spriteRenderer.enabled = false;
        b2d.enabled = false;
        jsMovement.gameObject.SetActive(false);
        foreach (var item in propellers)
        {
            item.SetActive(false);
        }

    }

    /// <summary>
    /// The shield border's visibility always follows isProtected.
    /// </summary>
    public void SetProtected(bool _isProtected)
    {
        isProtected = _isProtected;
        shieldBorder.SetActive(_isProtected);
    }

    /// <summary>
    /// A pickup during an active boost neither extends it nor starts a second timer.
    /// </summary>
    public void SetFaster()
    {
        if (!goesFaster)
        {
            goesFaster = true;
            speedParticles.SetActive(true);
            StartCoroutine(TimerToEndSpeed());
        }
    }

    public void RemoveFaster()
    {
        goesFaster = false;
        speedParticles.SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while the game is paused with timeScale 0 the boost
    /// timer is held as well.
    /// </summary>
    IEnumerator TimerToEndSpeed()
    {
        yield return new WaitForSeconds(7);
        RemoveFaster();
    }

    /// <summary>
    /// Only missile hits before game over matter. A shield absorbs a hit from any missile,
    /// exploding it and dropping the shield; without a shield, only a missile whose moving flag is
    /// set causes the crash.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
         
        if (!playerInfo.gameOver && other.CompareTag("Missile"))
        {
            if (isProtected) {
                other.GetComponent<Missile>().Explode();
                SetProtected(false);
            }else if(other.gameObject.GetComponent<Missile>().moving)
            {
                explosionSmoke.Play();
                explosionRenderer.enabled = true;
                explosion.Play("PlayerExplosion");
                // Setting gameOver stops Update from steering the plane on later frames and makes
                // further missile triggers do nothing.
                playerInfo.gameOver = true;
                SoundManager.instance.gameIsOver = true;
                other.GetComponent<Missile>().StopMoving();
                StopMoving();
                // Each end-of-game panel starts its slide-in with no completion callback and is
                // then activated.
                playButton.GetComponent<MoveInOut>().MakeMoveIn(null);
                bigScore.GetComponent<MoveInOut>().MakeMoveIn(null);
                bestScore.GetComponent<MoveInOut>().MakeMoveIn(null);
                bottomPanel.GetComponent<MoveInOut>().MakeMoveIn(null);
                playButton.SetActive(true);
                bigScore.SetActive(true);
                bestScore.SetActive(true);
                bottomPanel.SetActive(true);
                pauseButton.SetActive(false);
                temps.StopMe();
                scoreCount.CalculateScore();
                // Shakes the camera with a small roll of one degree about its forward axis over
                // 0.2 seconds.
                LeanTween.rotateAroundLocal(Camera.main.gameObject, Vector3.forward, 1, 0.2f).setEaseShake();

                SetNextRandowAdShow();
                SoundManager.instance.PlayRandom(boomSound1, boomSound2);
                SoundManager.instance.StopBgMusic();
                bannerManager.Show();

                rewardVideoManager.HideOrShowButton();
            }
        }
    }

    void SetRotationAnim(Vector2 dir, Vector2 old_dir)
    {
        print(dir);
        if (rotation != null)
        {
            float right = LeftRightTest.AngleDir(old_dir, dir);
            rotation.SetFloat("leftright", right);
        }else
        {
            print("null");
        }

        
       
    }

    /// <summary>
    /// Counts crashes toward an interstitial unless the zeroPub flag is set. When the counter
    /// reaches the stored threshold, a new threshold from 3 to 8 is drawn (the int upper bound of
    /// Random.Range is exclusive), the counter resets, the data is saved and an ad is shown. For
    /// example, with threshold 5, crashes 1 to 4 only count and crash 5 shows the ad.
    /// </summary>
    void SetNextRandowAdShow()
    {
        if (!DataManager.instance.playerData.zeroPub)
        {
            DataManager.instance.playerData.countForAdShow++;
            if (DataManager.instance.playerData.countForAdShow >= DataManager.instance.playerData.nextRandomAdShow)
            {
                DataManager.instance.playerData.nextRandomAdShow = UnityEngine.Random.Range(3, 9);
                DataManager.instance.playerData.countForAdShow = 0;
                DataManager.instance.Save();
                Advertisement.Show();
            }
        }
    }


    /// <summary>
    /// Returns the heading of vec2 - vec1 in degrees from the +x axis, in the range 0 to 360. For
    /// example, from (0,0) to (0,-1), Angle gives 90, the sign is -1, and -90 becomes 270.
    /// </summary>
    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 diference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        float angle = Vector2.Angle(Vector2.right, diference) * sign;
        if (angle < 0)
        {
            angle += 360;
        }
        return angle;
    }
}
