/*
 * Main-menu buttons: frees the cursor for clicking, loads the Tutorial or Level1 scene by name, or
 * quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void PlayArcherRange()
    {
        SceneManager.LoadScene("Tutorial");
    }

    public void PlayLevel1()
    {
        SceneManager.LoadScene("Level1");
    }

    public void QuitGame()
    {
        // Application.Quit does nothing in the editor, so the log line is the only sign of it
        // there.
        Application.Quit();
        Debug.Log("Quit Game");
    }
}
