/*
 * Handles the title screen. Start finds the LoadingManager by tag, posts the title music event and
 * sets time scale to 1. OnPlay stops all sound on the Wwise object and loads nextScene directly.
 * The other handlers switch UI objects between the main menu and a six-page credits view, where
 * the next and back handlers move one page at a time. Each page step acts only when its own page
 * is active, so a button wired to another page does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenuController : MonoBehaviour
{
    public string nextScene;
    LoadingManager loadingManager;
    public GameObject wwiseGlobal;
    public string titleScreenMusic;

    public GameObject uiMenuBox;
    public GameObject uiCreditsMenu;
    public GameObject uiTitleLogo;
    public GameObject uiGamepadText;
    public GameObject nextButton;
    public GameObject backButton;

    public GameObject creditsPageBG;

    public GameObject creditsPage1;
    public GameObject creditsPage2;
    public GameObject creditsPage3;
    public GameObject creditsPage4;
    public GameObject creditsPage5;
    public GameObject creditsPage6;
    public GameObject titleCreditslogo;
    public GameObject buildtext;
    public GameObject copyrightText;
    
    void Start()
    {
        // Needs an object tagged SceneLoadingManager in the scene; without one
        // FindGameObjectWithTag returns null and the GetComponent call throws.
        loadingManager = GameObject.FindGameObjectWithTag("SceneLoadingManager").GetComponent<LoadingManager>();
        AkSoundEngine.PostEvent(titleScreenMusic, wwiseGlobal);
        // Time.timeScale is global and carries over between scenes, so a game left paused at 0
        // would otherwise stay frozen here.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlay()
    {
        Debug.Log("Play Selected");
        AkSoundEngine.StopAll(wwiseGlobal);
        // StopAll runs before the load so the title music stops before the next scene begins.
        SceneManager.LoadScene(nextScene);
    }
    public void OnOptions()
    {
        Debug.Log("Options Selected");
        return;

    }

    public void OnAchievements()
    {
        Debug.Log("Achievements Selected");
    }

    public void OnGallery()
    {
        Debug.Log("Gallery Selected");
    }

    public void OnQuit()
    {
        Debug.Log("Application Closed");
        Application.Quit();
    }

    /// <summary>
    /// Opens the credits on page 1 with the other five pages hidden, so the view starts the same
    /// way however it was left.
    /// </summary>
    public void OnCredits()
    {
        Debug.Log("Credits Selected");
        uiMenuBox.SetActive(false);
        uiCreditsMenu.SetActive(true);
        uiTitleLogo.SetActive(false);
        uiGamepadText.SetActive(false);
        
        creditsPage1.SetActive(true);
        creditsPage2.SetActive(false);
        creditsPage3.SetActive(false);
        creditsPage4.SetActive(false);
        creditsPage5.SetActive(false);
        creditsPage6.SetActive(false);

        buildtext.SetActive(false);
        copyrightText.SetActive(false);

        // The title credits logo is shown on pages 1 to 5 and hidden on page 6; the next and back
        // handlers keep to this.
        titleCreditslogo.SetActive(true);

        creditsPageBG.SetActive(true);
    }

    /// <summary>
    /// Leaves the six credits pages as they are; OnCredits resets them when the credits are opened
    /// again.
    /// </summary>
    public void OnBack()
    {
        Debug.Log("Back to Menu");
        uiMenuBox.SetActive(true);
        uiCreditsMenu.SetActive(false);
        uiTitleLogo.SetActive(true);
        titleCreditslogo.SetActive(false);
        uiGamepadText.SetActive(true);

        buildtext.SetActive(true);
        copyrightText.SetActive(true);

        creditsPageBG.SetActive(false);

    }
    /// <summary>
    /// Back handlers are named by the page they leave: onBack2 goes from page 2 to page 1, and
    /// onBack6 from page 6 to page 5.
    /// </summary>
    public void onBack2()
    {
        if (creditsPage2.activeInHierarchy)
        {
            creditsPage2.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage1.SetActive(true);
        }

    }
    public void onBack3()
    {
        if (creditsPage3.activeInHierarchy)
        {
            creditsPage3.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage2.SetActive(true);
        }

    }
    public void onBack4()
    {
        if (creditsPage4.activeInHierarchy)
        {
            creditsPage4.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage3.SetActive(true);
        }

    }

    public void onBack5()
    {
        if (creditsPage5.activeInHierarchy)
        {
            creditsPage5.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage4.SetActive(true);
        }
    }

    public void onBack6()
    {
        if (creditsPage6.activeInHierarchy)
        {
            creditsPage6.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage5.SetActive(true);
        }
    }
    /// <summary>
    /// OnNext leaves page 1 and OnNextN leaves page N; for example, OnNext3 goes from page 3 to
    /// page 4.
    /// </summary>
    public void OnNext()
    {
        if (creditsPage1.activeInHierarchy)
        {
            creditsPage1.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage2.SetActive(true);
        }
    }
    public void OnNext2()
    {
        if (creditsPage2.activeInHierarchy)
        {
            creditsPage2.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage3.SetActive(true);
        }

    }
    public void OnNext3()
    {
        if (creditsPage3.activeInHierarchy)
        {
            creditsPage3.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage4.SetActive(true);
        }
    }
    public void OnNext4()
    {
        if (creditsPage4.activeInHierarchy)
        {
            creditsPage4.SetActive(false);
            titleCreditslogo.SetActive(true);
            creditsPage5.SetActive(true);
        }

    }
    public void OnNext5()
    {
        if (creditsPage5.activeInHierarchy)
        {
            creditsPage5.SetActive(false);
            // Page 6 is the only page shown without the title credits logo.
            titleCreditslogo.SetActive(false);
            creditsPage6.SetActive(true);
        }
    }


}
