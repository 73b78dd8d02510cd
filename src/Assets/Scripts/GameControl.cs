/*
 * Hands the stored point count to GameOver, which shows its screen with that score.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameOver GameOver;

    private int maxPoints;

    public void GameOverScreen()
    {
        GameOver.ScoreCount(maxPoints);
    }
}
