/*
 * Stops all sound-engine audio, loads the title screen, and restores normal time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToTitleScript : MonoBehaviour
{
    public void Activate()
    {
        AkSoundEngine.StopAll();
        SceneManager.LoadScene("TitleScreen");
        Time.timeScale = 1f;
    }
}
