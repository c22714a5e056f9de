/*
 * Counts elapsed seconds once a player exists and shows them as minutes and seconds in a text
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TempsDefilement : MonoBehaviour
{

    private PlayerMovement player;
    private Text texte;
    [HideInInspector]
    public int time;
    private bool stopped;
    void Start()
    {
        StartCoroutine(WaitForPlayer());
    }

    IEnumerator WaitForPlayer()
    {
        // Polls once per second until a PlayerMovement appears, and only then finds the text and
        // starts counting.
        while (player == null)
        {
            player = FindObjectOfType<PlayerMovement>();
            yield return new WaitForSeconds(1);
        }
        texte = GameObject.Find("TempsHaut").GetComponent<Text>();
        StartCoroutine(Count());
    }

    IEnumerator Count()
    {
        while (!stopped)
        {
            yield return new WaitForSeconds(1);
            // Checked again after the wait, so stopping mid-second prevents one more increment.
            if (!stopped)
            {
                time++;
                ShowTime();
            }
        }
    }
    private void ShowTime()
    {
        // For example, time 65 gives 1 minute and 5 seconds, displayed as "1:05".
        int minutes = time / 60;
        int secondes = time % 60;
        if (secondes < 10)
        {
            texte.text = minutes + ":0" + secondes;
        }
        else
        {
            texte.text = minutes + ":" + secondes;
        }
    }

    /// <summary>
    /// Ends the Count loop at its next check; the counter keeps its current value.
    /// </summary>
    public void StopMe()
    {
        stopped = true;
    }
}
