/*
 * Counts the stars picked up during a run and combines them with the elapsed time into a score,
 * which it saves and displays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreCount : MonoBehaviour {

    [SerializeField]
    private Text BigScore;
    [SerializeField]
    private Text BestScore;
    [SerializeField]
    private Text StarNumber;

    private PlayerMovement player;
    [SerializeField]
    private TempsDefilement temps;

    private int score=0;
    private int stars = 0;
    private int savedStars = 0;

    private void Start(){
        StartCoroutine(LateStart());

    }

    private IEnumerator LateStart(){
        // Polls every half second until a PlayerMovement is found in the scene.
        while(player==null){
            player = FindObjectOfType<PlayerMovement>();
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void ShowBigScore() {
        BigScore.text = score + "";
        BestScore.text = "BEST " + DataManager.instance.playerData.bestScore + "";

    }


    public void CalculateScore() {

        if (temps == null) {
            print("temps null");
        }
        // The score is the run time plus 10 per star, so a time of 42 with 3 stars gives 72.
        score = temps.time;


        score += stars * 10;


        SaveScore();
        ShowBigScore();

    }

    /// <summary>
    /// Recalculates, saves and redraws on every call, so this is not a pure read.
    /// </summary>
    public int GetCurrentScore() {
        CalculateScore();
        return score;
    }

    public void AddStar(int val) {
        stars += val;
        StarNumber.text =  stars + "";
    }

    public void SaveScore() {
        DataManager.instance.playerData.SetScore(score);
        // Only the stars not yet saved are added, so a pause before the crash does not count them twice.
        DataManager.instance.playerData.stars += stars - savedStars;
        // If 5 stars were saved, that save added 5; at 7 stars the next save adds only 2.
        savedStars = stars;
        DataManager.instance.Save();
    }

}
