/*
 * Slides this object onto or off the screen with iTween and then runs a caller-supplied callback.
 * MakeMoveIn and MakeMoveOut store the callback and call a direction method by the name of the
 * serialized enum value. That method sets the shared direction field before MoveIn or MoveOut
 * reads it. When the tween ends, iTween calls SetNextTurnIn or SetNextTurnOut by name on this
 * object.
 */
using UnityEngine;

public class MoveInOut : MonoBehaviour
{
    public delegate void NextTurnIn();

    public delegate void NextTurnOut();

    [SerializeField] MoveInType moveInType;

    [SerializeField] public int showLevel;

    [SerializeField] MoveOutType moveOutType;

    [SerializeField] public int hideLevel;
    [SerializeField] float delai = 0.5f;
    [SerializeField] float delaiOut = 0.5f;
    [SerializeField] float time = 0.5f;
    [SerializeField] float timeOut = 0.5f;
    [SerializeField] iTween.EaseType inEaseType = iTween.EaseType.easeOutExpo;
    [SerializeField] iTween.EaseType outEaseType = iTween.EaseType.easeInBack;

    public NextTurnIn nextTurnIn;
    public NextTurnOut nextTurnOut;

    private Vector3 direction;

    /// <summary>
    /// Found in Start, so a move-in that completes with no callback needs Start to have run first.
    /// </summary>
    private UiInOutEffecotor uiInOutEffector;

    
    void Start()
    {
        uiInOutEffector = FindObjectOfType<UiInOutEffecotor>();
    }
    
    public void MakeMoveIn(NextTurnIn _nextTurnIn)
    {
        nextTurnIn = _nextTurnIn;
        // Invoke looks the method up by the enum member's name, so every MoveInType member must
        // match one of the direction methods below.
        Invoke(moveInType.ToString(), 0f);
    }

    public void MakeMoveOut(NextTurnOut _nextTurnOut)
    {
        nextTurnOut = _nextTurnOut;
        Invoke(moveOutType.ToString(), 0f);
    }

    void MoveIn()
    {
        Vector3 startingPosition = gameObject.transform.position;

        // Jumps one full screen width or height away along direction, then tweens back. For
        // example, with direction left, width 1920 and x 100, it starts at -1820 and returns to
        // 100.
        gameObject.transform.position = new Vector3((Screen.width * direction.x) + startingPosition.x,
            (Screen.height * direction.y) + startingPosition.y,
            startingPosition.z);

        gameObject.SetActive(true);

        iTween.MoveTo(gameObject,
            iTween.Hash("x", startingPosition.x, "y", startingPosition.y,
                "delay", delai, "time", time, "oncomplete", "SetNextTurnIn", "oncompletetarget", gameObject,
                "easetype", inEaseType));
    }

    void MoveOut()
    {
        Vector3 startingPosition = gameObject.transform.position;

        // The target is one screen away from the current position. Nothing here deactivates the
        // object once it arrives.
        Vector3 targetPosition = new Vector3((Screen.width * direction.x) + startingPosition.x,
            (Screen.height * direction.y) + startingPosition.y,
            startingPosition.z);

        gameObject.SetActive(true);

        iTween.MoveTo(gameObject,
            iTween.Hash("x", targetPosition.x, "y", targetPosition.y,
                "delay", delaiOut, "time", timeOut, "oncomplete", "SetNextTurnOut", "oncompletetarget", gameObject,
                "easetype", outEaseType));
    }

    void SetNextTurnIn()
    {
        if (nextTurnIn != null)
        {
            nextTurnIn();
        }
        else
        {
            // With no callback, the fallback is the effector's ResetAll.
            uiInOutEffector.ResetAll();
        }
    }

    void SetNextTurnOut()
    {
        if (nextTurnOut != null)
        {
            nextTurnOut();
        }
    }

    void LEFT_IN()
    {
        direction = Vector3.left;
        MoveIn();
    }

    void TOP_IN()
    {
        direction = Vector3.up;
        MoveIn();
    }

    void BOTTOM_IN()
    {
        direction = Vector3.down;
        MoveIn();
    }

    void RIGHT_IN()
    {
        direction = Vector3.right;
        MoveIn();
    }

    void LEFT_OUT()
    {
        direction = Vector3.left;
        MoveOut();
    }

    void TOP_OUT()
    {
        direction = Vector3.up;
        MoveOut();
    }

    void BOTTOM_OUT()
    {
        direction = Vector3.down;
        MoveOut();
    }

    void RIGHT_OUT()
    {
        direction = Vector3.right;
        MoveOut();
    }
}
