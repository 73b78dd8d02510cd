/*
 * Pauses the game on Escape or a button press by freezing time, hiding itself and showing the
 * options panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtonScript : MonoBehaviour
{
    [SerializeField] private GameObject options;

    public bool isPaused;

    [SerializeField] private GameLogicScript gameLogicScript;

    [SerializeField] private Rigidbody2D playerRb;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPause();

            // Escape also halves upward velocity, as releasing the jump key does in PlayerScript.
            if (playerRb.velocity.y > 0)
            {
                playerRb.velocity = new Vector2(playerRb.velocity.x, playerRb.velocity.y * .5f);
            }
        }
    }

    public void OnPause()
    {
        gameObject.SetActive(false);
        options.SetActive(true);

        Time.timeScale = 0;

        // With time frozen, Timer cannot advance, so a Timer left at 0 would count as a tick on
        // every paused frame; nudging it prevents that.
        if (gameLogicScript.Timer == 0)
        {
            gameLogicScript.Timer = .001f;
        }

        isPaused = true;
    }
}
