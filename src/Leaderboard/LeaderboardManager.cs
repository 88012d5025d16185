/*
 * Keeps an in-memory top-ten list of "name - score" strings. handler calls SubmitScore at the end
 * of a round, which disables the game-over button and opens a name field. Update waits for
 * non-empty text plus Return or keypad Enter, and then insertScore stores the entry. insertScore
 * sorts the list by the trailing number and writes each slot to the child text named by its index.
 * The visible flag is copied onto the child texts only when it changes.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour
{
    private GameObject gameOverButton;
    /// <summary>
    /// Each slot holds "name - score". The score is read back as the text after the last space; for
    /// example, "player - 42" gives 42.
    /// </summary>
    string[] scores = new string[10];
    GameObject leaderboard;
    public bool visible = true;
    private bool lastVisible = true;

    TMP_InputField inputField;
    TMP_Text inputText;

    private bool waitingForInput;
    private int currentScore;


    void Start()
    {
        gameOverButton = GameObject.FindWithTag("gameoverButton");
        leaderboard = GameObject.FindWithTag("lb");
        inputField = GameObject.FindWithTag("input").GetComponent<TMP_InputField>();
    }

    // Update is called once per frame
    void Update()
    {
        if (waitingForInput)
        {
            Debug.Log(inputField.name + "------s");
            Debug.Log((!string.IsNullOrEmpty(inputField.text)) + " - isnt empty");
            Debug.Log((Input.GetKey("enter")) + " - enter pressed");
            // This uses GetKey, not GetKeyDown, but a held Enter still submits once, because
            // waitingForInput is cleared first.
            if (!string.IsNullOrEmpty(inputField.text) && (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter)))
            {
                // Call a function when Enter is pressed and the text isn't empty
                waitingForInput = false;
                insertScore(currentScore, inputField.text);
                gameOverButton.GetComponent<Button>().enabled = true;
                inputField.enabled = false;
                GameObject.FindWithTag("input").GetComponent<Image>().enabled = false;
            }
        }


        // Comparing with lastVisible makes the child texts toggle once per change rather than
        // every frame.
        if (visible != lastVisible)
        {
            lastVisible = visible;
            foreach (Transform child in gameObject.transform)
            {
                child.GetComponent<TMP_Text>().enabled = visible;
            }
        }
    }

    public void SubmitScore(int score)
    {
        gameOverButton.GetComponent<Button>().enabled = false;
        inputField.enabled = true;
        GameObject.FindWithTag("input").GetComponent<Image>().enabled = true;
        inputField.text = "";
        GameObject.FindWithTag("inputText").GetComponent<TMP_Text>().enabled = true;
        waitingForInput = true;
        currentScore = score;
    }

    private void insertScore(int score, string name)
    {
        GameObject.FindWithTag("inputText").GetComponent<TMP_Text>().enabled = false;
        bool submited = false;


        // Takes the first slot that equals the empty string.
        for (int i = 0; i <= scores.Length - 1; i++)
        {
            if (scores[i] == "")
            {
                scores[i] = name + " - " + score;
                submited = true;
                break;
            }

        }

        if (!submited)
        {
            // If no slot was free, the slot from getLowestValue_Index is replaced when it is null
            // or empty or holds a lower score. A score that does not beat the lowest of ten full
            // slots is dropped.
            int index = getLowestValue_Index();
            if (string.IsNullOrEmpty(scores[index]) || int.Parse(scores[index].Split(" ").Last()) < score)
            {
                scores[index] = name + " - " + score;
                submited = true;
            }
        }

        Debug.Log(submited);
        if (!submited)
        {
            gameOverButton.GetComponent<Button>().enabled = false;
            inputField.enabled = true;
            GameObject.FindWithTag("input").GetComponent<Image>().enabled = true;
            inputField.text = "";
        }

        foreach (string score1 in scores)
        {
            Debug.Log(score1);
        }
        // Sorts in descending order of score. OrderByDescending is stable, so equal scores keep
        // their order, and null or unparseable slots, mapped to int.MinValue, go last.
        scores = SortStringsByLastNumber(scores);
        PutScoresOnList();
    }

    private static int ExtractLastNumber(string input)
    {
        // For null input, words and lastWord are null, TryParse fails, and int.MinValue is
        // returned.
        string[] words = input?.Split(' ');
        string lastWord = words?.LastOrDefault();
        if (int.TryParse(lastWord, out int lastNumber))
        {
            return lastNumber;
        }
        return int.MinValue; // If no number is found, return int.MinValue to put it at the end when sorting
    }

    private static string[] SortStringsByLastNumber(string[] inputStrings)
    {
        return inputStrings.OrderByDescending(s => ExtractLastNumber(s)).ToArray();
    }

    private void PutScoresOnList()
    {
        for (int index = 0; index < scores.Length; index++)
        {
            Debug.Log("-------------------");
            Debug.Log(index);
            Debug.Log(scores[index]);
            Debug.Log(leaderboard);

            if (string.IsNullOrEmpty(scores[index]))
            {
                // Empty or null slots show as "---".
                leaderboard.transform.Find(index.ToString()).GetComponent<TMP_Text>().text = "---";

            }
            else
            {
                leaderboard.transform.Find(index.ToString()).GetComponent<TMP_Text>().text = scores[index];
            }

        }
    }

    private int getLowestValue_Index()
    {
        // Starts above any expected score, with 9 as the fallback index. Each empty slot resets
        // the marker to 0, so the last empty slot found wins; otherwise the lowest score does. For
        // example, scores 50, 20, 30 give index 1.
        int lowestValue = 10000;
        int index = 9;
        for (int i = 0; i <= scores.Length - 1; i++)
        {
            Debug.Log(lowestValue);
            Debug.Log(scores[i]);
            if (string.IsNullOrEmpty(scores[i]))
            {
                lowestValue = 0;
                index = i;
            }
            else if (int.Parse(scores[i].Split(" ").Last()) < lowestValue)
            {
                lowestValue = int.Parse(scores[i].Split(" ").Last());
                index = i;
            }
        }

        return index;
    }
}
