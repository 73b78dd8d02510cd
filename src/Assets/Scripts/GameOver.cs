using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Text pointsText;

    [SerializeField] private GameLogicScript gameLogic;

    [SerializeField] private RecordKeeperScript recordScript;

    /// <summary>
    /// Runs when this object first becomes active, so it compares against the Score at that moment.
    /// </summary>
    void Awake()
    {
        gameLogic = GameObject.Find("GameLogic").GetComponent<GameLogicScript>();// Finds the GameLogic object
        recordScript = GameObject.Find("RecordKeeper").GetComponent<RecordKeeperScript>(); // Obtains the highest score gotten.

        // Strictly greater: a score equal to the record shows the current record instead.
        if( recordScript.record < gameLogic.Score) //If the score recorded is higher than the past score, the text displays "New Record!"
        {
            GameObject.Find("Record").GetComponent<Text>().text = "New Record!";
        }

        else //Otherwise, it'll show the current record score.
        {
            GameObject.Find("Record").GetComponent<Text>().text = "Current Record: " + recordScript.record.ToString();
        }
    }

    public void ScoreCount(int Score)
    {
        // The first activation here triggers Awake before the score text is written.
        gameObject.SetActive(true);
        pointsText.text = "Your Score is: " + Score.ToString(); //Displays the player's Total Score.
    }
}
