/*
 * Keeps the best score across scenes: while a GameLogic object exists, it copies that round's
 * score into record once the player is dead and the score beats it. GameOver reads record for its
 * message.
 */
using UnityEngine;


public class RecordKeeperScript : MonoBehaviour
{
    [SerializeField] private GameLogicScript gameLogic;

    public float record;

    private static RecordKeeperScript instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A duplicate from a reloaded scene removes itself, so the stored record is kept.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
        GameObject logic = GameObject.Find("GameLogic");

        if (logic == null)
        {
            return;
        }

        gameLogic = logic.GetComponent<GameLogicScript>();

        if(record < gameLogic.Score && gameLogic.playerDead == true)
        {
            record = gameLogic.Score;
        }
    }
}
