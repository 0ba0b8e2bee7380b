/*
 * Loads build-index scene 4 from a private method; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationFinished : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
    }

    private void MainMenu()
    {
        SceneManager.LoadScene(4);
    }
}
