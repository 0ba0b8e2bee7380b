/*
 * Loads build-index scene 1 on any frame where Escape or Space is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Navi : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) | Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(1);
        }
    }

}
