using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//To start using, Call LoadScene from this file, with a string of the Scene you would like to go to.
// For Example: LoadingManager.instance.LoadScene("TrainingArea");
// that code above will call the function, specifying to go to the Training Area.
public class LoadingManager : MonoBehaviour
{
    /// <summary>
    /// Kept across scenes; any later copy destroys itself so there is one instance.
    /// </summary>
    public static LoadingManager instance;

    private bool readyToLoad = true;

    private float fadeTime;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else 
        {
            Debug.LogError("There should only be one LoadingManager!");
            Destroy(this.gameObject);
        }
    }

    //Call This Function in Other Files to load a scene
    public void LoadScene(string _sceneToLoad)
    {
        // Calls made while a load is running are ignored.
        if (readyToLoad)
        {
            StartCoroutine(LoadSceneAsync(_sceneToLoad));
        }
        else
        {
            return;
        }
    }

    //This Function takes in a string from the function above, to determine which scene to load
    //Then, First sets the game to loading, which loads the loading screen
    //Then, unloads the current scene you are in
    //With the currentscene removed, it starts the coroutine of loading the new scene
    //Then fades the transition and unloads the loading screen
    IEnumerator LoadSceneAsync(string _sceneToLoad)
    {
        //Prohibit further loading
        readyToLoad = false;

        string currentScene = SceneManager.GetActiveScene().name;

        //Load Loading Scene
        AsyncOperation async = SceneManager.LoadSceneAsync("LoadingScene", LoadSceneMode.Additive);

        //Wait until loaded
        while (!async.isDone)
        {
            yield return null;
        }

        // Leaves the loading screen showing at least one second.
        yield return new WaitForSeconds(1f);
        //Unload Current Scene
        async = SceneManager.UnloadSceneAsync(currentScene);

        //Wait until unloaded
        while (!async.isDone)
        {
            yield return null;
        }

        //Load Scene
        async = SceneManager.LoadSceneAsync(_sceneToLoad, LoadSceneMode.Additive);

        //Wait until loaded
        while (!async.isDone)
        {
            yield return null;
        }

        // Needs an object named "Transition" with FadingInOut in a loaded scene.
        fadeTime = GameObject.Find("Transition").GetComponent<FadingInOut>().Fade(1);

        //Wait X Seconds
        yield return new WaitForSeconds(fadeTime);

        //Unload Loading Screen
        async = SceneManager.UnloadSceneAsync("LoadingScene");

        //Wait until unloaded
        while (!async.isDone)
        {
            yield return null;
        }

        // Loads are allowed again only after the loading screen is gone.
        readyToLoad = true;
    }


    public bool getReadyToLoad()
    {
        return readyToLoad;
    }
}
