/*
 * Holds one plane's inspector stats and, in Awake, derives runtime values: the screen's top-right
 * corner in world units, the scaled speeds, and the plane's background track through SoundManager,
 * which must already exist.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	public string myName;
	public string smallName;
    public string audioSourceName = "plane";
    public float multiplicateur = 1;
	[Range(1,2)]
	public float speed;
	[Range (1, 2)]
	public float rotationSpeed;
	public int price;

	[HideInInspector]
	public float realSpeed;
	[HideInInspector]
	public float realRotationSpeed;
	[HideInInspector]
	public bool gameOver;
	[HideInInspector]
	public Vector3 stageDimensions;
	[HideInInspector]
	public GameObject CenteredPos;

    private void Awake()
    {
        stageDimensions = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Maps the 1 to 2 inspector range onto 1.0 to 1.1; for example, speed 1.5 gives (0.5 *
        // 0.1) + 1 = 1.05.
        realSpeed = (speed - 1) * 0.1f + 1;
        realRotationSpeed = (rotationSpeed - 1) * 0.1f + 1;
        SoundManager.instance.UpdatePlaneSound(audioSourceName);
    }
}
