/*
 * Input callback that loads TitleScreen for any callback it receives, plus a helper that logs
 * text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class SceneSkipper : MonoBehaviour
{
    public void NextScene(InputAction.CallbackContext context)
    {
        string scenename = "TitleScreen";
        Debug.Log("Scene Skip Activated: " + scenename);

        SceneManager.LoadScene(scenename);
    }
    public void SendText(string text = "text")
    {
        Debug.Log(text);
    }
}
