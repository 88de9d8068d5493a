/*
 * Shows the game-over panel by freezing time and flagging the pause menu. Static handlers reload
 * the current scene or load the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject gameOverMenu;
    [SerializeField]
    private PauseMenu pauseMenu;

    private void Start()
    {
        gameOverMenu.SetActive(false);
    }

    public void GameOver()
    {
        pauseMenu.GameOver = true;
        // A time scale of zero also stops BowShoot and MouseLook, hides the crosshair, and frees
        // the cursor through StartingConfig.
        Time.timeScale = 0f;
        gameOverMenu.SetActive(true);
    }

    public static void RestartLevel()
    {
        // Time scale is global and survives scene loads, so it is set back to 1 before loading;
        // otherwise the new scene would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void ReturnToMainMenu()
    {
        print("DEBUG: Returning to Main Menu");
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
