/*
 * Menu button handlers that load scenes by build index (3 for play, 2 for options) or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public string newGameScene;

    // Start new Game
    public void Play()
    {
        SceneManager.LoadScene(3);
    }

    // Load options Menu
    public void Options()
    {
        SceneManager.LoadScene(2);
    }

    // Quit
    public void Quit()
    {
        Application.Quit();
    }

}
