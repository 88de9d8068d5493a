using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private Button restartButton;
    [SerializeField] private Button mainMenuButton;
    private bool _isPaused;

    public bool GameOver { get; set; }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    private void Start()
    {
        // Starts hidden to match _isPaused being false.
        pauseMenu.SetActive(false);

        restartButton.onClick.AddListener(RestartLevel);
        mainMenuButton.onClick.AddListener(ReturnToMainMenu);
    }

    // Update is called once per frame
    private void Update()
    {
        // Checks for two things, whether esc is pressed and if the player is currently dying
        if (!Input.GetKeyDown(KeyCode.Escape) || GameOver)
        {
            // While GameOver is set, Escape neither pauses nor unpauses, so a menu already open
            // stays open.
            return;
        }

        // Sets time to 0 which causes the game to freeze in place.
        if (!_isPaused)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

        // The flag and the menu's visibility flip together, keeping the panel shown exactly while
        // time is stopped.
        _isPaused = !_isPaused;
        pauseMenu.SetActive(_isPaused);
    }

    // Starts the level from the beginning
    private static void RestartLevel()
    {
        // Scene loads do not reset timeScale, so without this the reloaded level would stay frozen
        // after restarting from the pause menu.
        Time.timeScale = 1;

        var currScene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(currScene.buildIndex);
    }

    // Brings player back to main menu
    private static void ReturnToMainMenu()
    {
        Time.timeScale = 1;

        SceneManager.LoadScene("MainMenu");
    }

}
