/*
 * Plays slide-in and slide-out animations of every MoveInOut in the scene in waves by level.
 * ReloadIn hides all elements, then reveals them in showLevel order. GoToSceneWithAnimation plays
 * hideLevel waves out and loads the target scene once the elements have called back. A wave starts
 * only after every element of the previous one calls back, tracked by amountThisRound and
 * amountDone. Both sequences share the counters and animatedUi, which ResetAll rebuilds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiInOutEffecotor : MonoBehaviour
{

    private MoveInOut[] animatedUi;
    private int currentAnimated;
    private int maxNumber;
    private int amountThisRound;
    private int amountDone;
    private int totalElements;
    private int totalOut;
    private bool resetting;
    private string sceneToGo;

    // Use this for initialization
    void Start()
    {
        // Restores normal game speed in case timeScale was left at 0.
        Time.timeScale = 1;
        ReloadIn();
    }

    public void ResetAll()
    {
        currentAnimated = 0;
        maxNumber = 0;
        amountThisRound = 0;
        amountDone = 0;
        totalElements = 0;
        totalOut = 0;
        animatedUi = FindObjectsOfType<MoveInOut>();
    }
    public void ReloadIn(MoveInOut element)
    {
    }

    public void ReloadIn()
    {
        // While resetting is set, a callback into the in or out chain cannot start a new wave.
        resetting = true;
        ResetAll();
        foreach (var item in animatedUi)
        {
            iTween.Stop(item.gameObject);
            if (item.showLevel > maxNumber)
            {
                maxNumber = item.showLevel;
            }
            totalElements++;
            item.gameObject.SetActive(false);

        }
        resetting = false;
        AnimateCurrentIn();
    }

    public void GoToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void GoToSceneWithAnimation(string sceneName)
    {
        sceneToGo = sceneName;

        resetting = true;
        ResetAll();
        foreach (var item in animatedUi)
        {
            iTween.Stop(item.gameObject);
            if (item.hideLevel > maxNumber)
            {
                maxNumber = item.hideLevel;
            }
            totalElements++;
        }
        resetting = false;
        GetOut();
    }

    /// <summary>
    /// Serves both as the starter and as the completion callback of each element. The first call is
    /// the kick-off, so the scene loads on call totalElements + 1; for example, with 3 elements,
    /// call 1 starts the sequence and call 4 loads the scene.
    /// </summary>
    private void GetOut()
    {
        totalOut++;
        if(totalOut > totalElements)
        {
            SceneManager.LoadScene(sceneToGo);
        }
        // On the kick-off both counters are zero, so the first wave starts at once.
        if (amountDone == amountThisRound && !resetting)
        {
            amountThisRound = 0;
            amountDone = 0;
            // Scans levels upward until one has elements, so empty levels are skipped; for
            // example, with levels 0 and 2, level 2 follows level 0 directly.
            while (currentAnimated <= maxNumber && amountThisRound == 0)
            {
                // All elements of the level are counted before any is started, so amountThisRound
                // is complete even if a callback fires immediately.
                foreach (MoveInOut item in animatedUi)
                {
                    if (item.hideLevel == currentAnimated)
                    {
                        amountThisRound++;
                    }
                }
                foreach (MoveInOut item in animatedUi)
                {
                    if (item.hideLevel == currentAnimated)
                    {
                        item.MakeMoveOut(GetOut);
                    }
                }
                currentAnimated++;
            }

        }
        // The increment comes after the check, so the kick-off's count stands in for the last
        // callback. For a wave of 3, amountDone is 1 after the start and reaches 3 when the third
        // callback arrives, which opens the next wave.
        amountDone++;
    }

    /// <summary>
    /// Uses the same wave logic as GetOut, but with showLevel and MakeMoveIn, passing itself as the
    /// callback. It stops once currentAnimated passes maxNumber and loads no scene.
    /// </summary>
    private void AnimateCurrentIn()
    {
        if (amountDone == amountThisRound && !resetting)
        {
            amountThisRound = 0;
            amountDone = 0;
            while (currentAnimated <= maxNumber && amountThisRound == 0)
            {
                foreach (MoveInOut item in animatedUi)
                {
                    if (item.showLevel == currentAnimated)
                    {
                        amountThisRound++;
                    }
                }
                foreach (MoveInOut item in animatedUi)
                {
                    if (item.showLevel == currentAnimated)
                    {
                        item.MakeMoveIn(AnimateCurrentIn);
                    }
                }
                currentAnimated++;
            }

        }
        amountDone++;
    }
}
