/*
 * Loads scenes by build index for menu buttons and skips a cutscene on the menu Yes input. Awake
 * creates its own Controls instance, binds Yes to SkipCutScene and enables it.
 */
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

//Manages Visual Inputs for Buttons
public class MenuManager : UnityEngine.MonoBehaviour
{
    int sceneIndex;

    private Controls controls;

    private UnityEngine.Vector2 direction;

    public void NextMenu()
    {
        sceneIndex = SceneManager.GetActiveScene().buildIndex + 1;

		// The bounds check stops a load past the last scene in the build. The second log runs
		// either way.
		if (SceneManager.sceneCountInBuildSettings > sceneIndex)
		{
            UnityEngine.Debug.Log("Next scene Accepted");
            SceneManager.LoadScene(sceneIndex);
		}
        UnityEngine.Debug.Log("Next scene invoked");
    }

    public void ChangeScene(int _buildNo = 0)
    {
        UnityEngine.Debug.Log("Change scene invoked from " + SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(_buildNo);
    }

    public void SkipCutScene(int _buildNo = 0)
    {
        // The argument isn't used: when no scene named Gameplay is loaded, build index 2 is
        // loaded.
        if(!SceneManager.GetSceneByName("Gameplay").isLoaded)
        {
            ChangeScene(2);
        }
    }

    private void Awake()
	{
        controls = new Controls();
        //Play Button Pressed
        controls.Menu.Yes.performed += _d => SkipCutScene(2);
        controls.Enable();
    }
}
