using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Video;

public class PitchSceneSequence : MonoBehaviour
{
    //This script will hold a list of scene names for "pitches", each time the next pitch in the list is loaded.
    public string[] sceneSequence; //The scenes to iterat through
    private int sceneIterator = 0; //This will go through the list of scenes listed above

    [SerializeField]
    private VideoPlayer fireSlugVid; //Reference to the fire slug intro.

    void Start()
    {
        //If no scenes then log an error
        if (sceneSequence.Length == 0)
            Debug.LogError("No scene to load next...");

        // The first pitch is loaded from the intro coroutine, not here. With an empty
        // sceneSequence only the error is logged.
        StartCoroutine(IntroVideoPlayer());
    }

    //Get the next scene
    public void NextScene()
    {
        //If not ready to load wait for next run through
        if(!LoadingManager.instance.getReadyToLoad())
            return;

        //Debug
        Debug.Log("DebugNextScene");
        // Calls made while LoadingManager is not ready are dropped, not queued.
        LoadingManager.instance.LoadScene(sceneSequence[sceneIterator]); //Load
        sceneIterator++; //Load the next scene
        // Wraps round, so with 3 scenes successive calls load scenes 0, 1, 2, 0.
        if (sceneIterator >= sceneSequence.Length) //Restar if out of bounds
            sceneIterator = 0;
    }

    IEnumerator IntroVideoPlayer()
    {
        //Wait for load
        yield return new WaitForSeconds(1f);
        //If not null there is a video to play
        if (fireSlugVid != null)
        {
            // The earlier 1 s wait gives the video time to start. Before it starts isPlaying is
            // false and the loop would exit at once.
            while (fireSlugVid.isPlaying)
            {
                yield return null;
            }
        }

        //Wait for load
        yield return new WaitForSeconds(1f);
        NextScene();
    }
}
