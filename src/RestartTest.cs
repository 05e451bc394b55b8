/*
 * Stops all sound, reloads the active scene by name and sets the time scale back to 1.
 */
using UnityEngine;

using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;


public class RestartTest : MonoBehaviour
{
    public void Activate()
    {
        AkSoundEngine.StopAll();
        Debug.Log("restart button pressed");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
    }
}
