/*
 * Runs scene-wide game state: pausing through time scale and a pause canvas, Wwise music and
 * ambience, and short slow-motion impact freezes. Awake restores normal time, finds and hides
 * PauseCanvas and takes the CameraManager from the main camera. Start posts the sound events and
 * removes any extra WwiseGlobal objects. PauseGame switches between running and paused unless the
 * result canvas is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    Controls action;
    GameObject AshbornTeam;
    GameObject Player;

    int wave;
    int score;
    int waveLimit = 3;
    int teamLimit = 6;
    public GameObject PauseMenuCanvas;
    public GameObject resultCanvas;
    /// <summary>
    /// Holds true while the game runs and false while the pause menu is up, as PauseGame sets it.
    /// </summary>
    bool paused = true;

    public  CameraManager cameraManager;


	private void Awake()
	{
        Time.timeScale = 1f;
        paused = true;
        PauseMenuCanvas = GameObject.Find("PauseCanvas");
        PauseMenuCanvas.SetActive(false);
        cameraManager = Camera.main.gameObject.GetComponent<CameraManager>();
    }

	void Start()
    {
        GameObject Wwise = GameObject.Find("WwiseGlobal");

        AkSoundEngine.PostEvent("BlackboardMusic", Wwise);
        AkSoundEngine.PostEvent("Ambience", Wwise);


        // The counter runs over all objects, so every WwiseGlobal after the first is destroyed.
        int i = 0;
        foreach (GameObject obj in FindObjectsOfType(typeof(GameObject)) as GameObject[])
        {
            if (obj.name == "WwiseGlobal")
            {
                i++;
                if(i > 1)
                {
                    Destroy(obj);
                }
            }
        }
    }

    public void PauseGame() {

        if (!resultCanvas.activeSelf)
        {
            if (paused)
            {
                Time.timeScale = 0;
                PauseMenuCanvas.SetActive(true);
                paused = false;
            }
            else
            {
                Time.timeScale = 1;
                PauseMenuCanvas.SetActive(false);
                paused = true;
                // Unpausing also turns camera movement back on.
                cameraManager.cameraMovementEnabled = true;
            }


            Debug.Log("Pause Game: " + (!paused).ToString());

        }


    }

    
    /// <summary>
    /// ImpactFreeze is static and needs a MonoBehaviour to run it as a coroutine; this method
    /// supplies this component.
    /// </summary>
    public void CallCoroutineImpactFreeze(float time)
	{
        StartCoroutine(ImpactFreeze(time));
    }

    public static IEnumerator ImpactFreeze(float time)
    {
        Time.timeScale = 0.05f;
        // WaitForSeconds counts scaled time, so at scale 0.05 a wait of time/20 lasts about time
        // real seconds. For time 0.4 it waits 0.02 scaled seconds, about 0.4 real seconds.
        yield return new WaitForSeconds(time/20);
        Time.timeScale = 1f;
    }
}
