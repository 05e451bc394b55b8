/*
 * Stops all sound-engine audio, then loads quitscene, which is the title screen by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGameButton : MonoBehaviour
{
    public string quitscene = "TitleScreen";

    public void Activate()
    {
        AkSoundEngine.StopAll();
        SceneManager.LoadScene(quitscene);
    }
}
