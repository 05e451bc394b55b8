using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

/// <summary>
/// Plays an opening transition, then loads the next build index after the total fade time.
/// </summary>
public class OpeningManager : MonoBehaviour
{
    public Animator transition; //public object transition, which has the reference to the animations, will reference the animator componenet on the opening cutscene game object
    public float fadeInTime = 1f; //the time it takes to fade in from the loading scene
    public float animationTime = 4f; //the time the animation will play for
    public float lingerTime = 2f; //the time it will stay paused before fading out
    public float fadeOutTime = 1f; //the time it takes to fade out of the opening

    public VideoClip Fireslug; // This refers to the video clip that will be played.
    private float timer;
    private int progression; // The current state of the cutscene, used for waiting until an event happens to play
    void Update()
    {
        timer -= Time.deltaTime; //awlays counts down, cant go below 0
        // Clamped to 0..8 seconds.
        timer = Mathf.Clamp(timer, 0, 8); //if the amount of time goes below 0, will set the timer to 0

        switch (progression)
        {
            case 0: //this is if the cutscene has just started
                transition.SetTrigger("Start");
                break;

            case 1:
                transition.SetTrigger("Start"); // will use animation, which can range in time
                break;

        }

        // Runs every frame, so a new load coroutine starts each frame; the earliest finishes after
        // 8 seconds.
        NextScene(); //Prepares to move on to the next scene. will do so in a seperate void

    }

    public void NextScene()
    {
        StartCoroutine(LoadNextScene(SceneManager.GetActiveScene().buildIndex + 1)); // how to load a specific scene using number
    }

    // CoRoutine is to set up a delayed in action
    IEnumerator LoadNextScene(int levelIndex)
    {
        transition.SetTrigger("Start"); // will use animation, which can range in time
        // 1 + 4 + 2 + 1 gives 8 seconds by default.
        yield return new WaitForSeconds(fadeInTime + animationTime + lingerTime + fadeOutTime); // how long it waits until it actually loads into the scene
        SceneManager.LoadScene(levelIndex); //the next scene

    }

}
