/*
 * Runs the round. A countdown coroutine shows the remaining seconds; when it reaches zero, it
 * shows the game-over screen, freezes the bird and hands the score to LeaderboardManager.
 * startGame resets the bird's offsets, points, crates and clouds and starts a new countdown.
 * addPoint keeps the running score and launches the score popup. startX/endX and startY/endY are
 * the wrap bounds that cloudScript reads.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class handler : MonoBehaviour
{
    public GameObject txt;
    TMP_Text txt_TMP;

    public GameObject pointsObj;
    TMP_Text points_TMP;
    GameObject GameoverScreeen;
    GameObject gameoverPoints;
    GameObject gameoverButton;

    GameObject birdParent;
    birdScript birdScript;

    crateSpawner crateSpawner;

    int points = 0;

    public float startX;
    public float startY;

    public float endX;
    public float endY;

    public bool restartClouds;
    

    IEnumerator startTimer(int start)
    {
        // Counts from start down to 0 inclusive, so startTimer(100) lasts about 101 seconds.
        for (int i = start; i >= 0; i--)
        {
            txt_TMP.text = i.ToString();
            yield return new WaitForSeconds(1f);

        }
        GameObject.FindWithTag("lb").GetComponent<LeaderboardManager>().visible = true;
        GameoverScreeen.GetComponent<Image>().enabled = true;
        gameoverPoints.GetComponent<TMP_Text>().enabled = true;
        gameoverButton.GetComponent<Image>().enabled = true;
        gameoverButton.GetComponent<Button>().enabled = true;
        gameoverPoints.GetComponent<TMP_Text>().text = "You got " + points + " points!";
        birdScript.disableMoving = true;
        GameObject.FindWithTag("lb").GetComponent<LeaderboardManager>().SubmitScore(points);
        
    }

    public void startGame()
    {
        GameObject.FindWithTag("lb").GetComponent<LeaderboardManager>().visible = false;
        // In the shown code, disableMoving becomes true only when a countdown ends, so this check
        // keeps a running round from being restarted.
        if (birdScript.disableMoving)
        {
            GameoverScreeen.GetComponent<Image>().enabled = false;
            gameoverPoints.GetComponent<TMP_Text>().enabled = false;
            gameoverButton.GetComponent<Button>().enabled = false;
            gameoverButton.GetComponent<Image>().enabled = false;

            

            birdScript.disableMoving = false;

            birdScript.currentX = 0;
            birdScript.currentY = 0;
            points = 0;
            points_TMP.text = points.ToString();

            crateSpawner.resetCrates();
            crateSpawner.startCrates();
            StartCoroutine(startTimer(100));

            // Held true for 0.1 seconds so cloudScript instances can see it over the following
            // frames before turnFalse clears it.
            restartClouds = true;
            StartCoroutine(turnFalse());
        }
    }

    IEnumerator turnFalse()
    {
        yield return new WaitForSeconds(0.1f);
        restartClouds = false;
    }

    public void addPoint(int newPoints)
    {
        points += newPoints;
        points_TMP.text = points.ToString();
        StartCoroutine(GameObject.FindWithTag("pointAnimation").GetComponent<pointAdded>().AnimatePoint(newPoints));
    }

    void Start()
    {

        crateSpawner = GameObject.FindWithTag("Crates").GetComponent<crateSpawner>();
        txt_TMP = txt.GetComponent<TMP_Text>();
        points_TMP = pointsObj.GetComponent<TMP_Text>();
        // The coroutine runs now up to its first yield and touches only txt_TMP, so the game-over
        // objects found below are ready long before the countdown ends.
        StartCoroutine(startTimer(100));
        GameoverScreeen = GameObject.FindWithTag("gameOverScreen");
        gameoverPoints = GameObject.FindWithTag("gameoverPoints");
        gameoverButton = GameObject.FindWithTag("gameoverButton");
        birdScript = GameObject.FindWithTag("bird").GetComponent<birdScript>();

    }

    // Update is called once per frame
    void Update()
    {



    }



}
