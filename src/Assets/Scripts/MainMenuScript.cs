/*
 * Holds the main menu's button handlers. Start loads the Game scene asynchronously, controls and
 * options swap the menu canvas for a backdrop and the chosen panel, back restores the menu, and
 * exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    [SerializeField] private GameObject MainMenuCanvas;
    [SerializeField] private GameObject Options;
    [SerializeField] private GameObject Controls;
    [SerializeField] private GameObject Square;

    public void GameStart()
    {
        SceneManager.LoadSceneAsync("Game");
    }

    public void GameControls()
    {
        MainMenuCanvas.SetActive(false);
        Square.SetActive(true);
        Controls.SetActive(true);
    }

    public void GameOptions()
    {
        MainMenuCanvas.SetActive(false);
        Square.SetActive(true);
        Options.SetActive(true);
    }

    public void BackToMenu()
    {
        // Both panels are hidden so one back button works from either one.
        Options.SetActive(false);
        Controls.SetActive(false);
        Square.SetActive(false);

        MainMenuCanvas.SetActive(true);
    }
    public void GameExit()
    {
        Application.Quit();
    }
}
