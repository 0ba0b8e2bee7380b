using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Next : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(nextScene());
    }

    IEnumerator nextScene()
    {
        // Waits 5 seconds of scaled time, so a timeScale of 0 would stall this step.
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(1);
    }
}
