/*
 * Runs the small scene scripts by sending them the messages that the engine or UI would, then
 * checks the build index of the active scene, the quit event or the Animator that the script
 * changed. Each test adds its script to a fresh object through With, and parallel runs are turned
 * off because Input, SceneManager and the scene list are static.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneScriptTests
{
    /// <summary>
    /// The object is named after the script type and holds that one script.
    /// </summary>
    private static GameObject With<T>() where T : Component, new()
    {
        GameObject g = new GameObject(typeof(T).Name);
        g.AddComponent<T>();
        return g;
    }

    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndQuit()
    {
        GameObject menu = With<MainMenu>();
        bool quit = false;
        // The handler stays on the static event after the test ends.
        Application.quitting += () => quit = true;
        menu.SendMessage("Play");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        menu.SendMessage("Options");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        menu.SendMessage("Quit");
        Assert.True(quit);
    }

    [Fact]
    public void MenuNaviLoadsSceneOneOnEscapeOrSpaceOnly()
    {
        GameObject navi = With<Menu_Navi>();
        foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Space })
        {
            // The scene is set back to 0 before each key, so the change to 1 can only come from
            // that key.
            SceneManager.LoadScene(0);
            Input.SetFrame(Vector3.zero, false, key);
            navi.SendMessage("Update");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
        SceneManager.LoadScene(0);
        // The cast gives 97, which is neither Escape (27) nor Space (32).
        Input.SetFrame(Vector3.zero, false, (KeyCode)'a');
        navi.SendMessage("Update");
        // Input holds until it is set again, so the key is cleared to keep it from reaching later
        // tests.
        Input.SetFrame(Vector3.zero, false);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NextLoadsSceneOneAfterFiveSeconds()
    {
        SceneManager.LoadScene(0);
        Stopwatch watch = Stopwatch.StartNew();
        // The stub's StartCoroutine sleeps through each WaitForSeconds before returning, so the
        // elapsed time can be read straight after; 4.9 leaves room for timer slack.
        With<Next>().SendMessage("Start");
        Assert.True(watch.Elapsed.TotalSeconds >= 4.9);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AnimationFinishedEventLoadsSceneFour()
    {
        With<AnimationFinished>().SendMessage("MainMenu");
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AnimationSpeedZeroHoldsTheAnimator()
    {
        GameObject anim = With<Anim>();
        Animator animator = anim.AddComponent<Animator>();
        // The stub's Animator starts at speed 1, so 0 can only come from the script.
        anim.SendMessage("AnimationSpeedZero");
        Assert.Equal(0, animator.speed);
    }

    [Fact]
    public void MoodNeutralSetsTheMoodBackToZero()
    {
        GameObject boss = With<MoodSwitch>();
        Animator animator = boss.AddComponent<Animator>();
        // A missing integer reads as 0, so the mood is set to -1 first to make the reset visible.
        animator.SetInteger("Mood", -1);
        boss.SendMessage("MoodNeutral");
        Assert.Equal(0, animator.GetInteger("Mood"));
    }
}
