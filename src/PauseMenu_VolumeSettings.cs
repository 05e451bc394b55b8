using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors AudioController volumes onto five sliders and writes slider changes back to it.
/// </summary>
public class PauseMenu_VolumeSettings : MonoBehaviour
{
    //Reference to Audio control script
    public AudioController settings;

    //Reference to volumeslider on the settings screen
    public Slider masterVolSlider;
    public Slider musicVolSlider;
    public Slider sfxVolSlider;
    public Slider ambienceVolSlider;
    public Slider vocalVolSlider;

    // Start is called before the first frame update
    void Start()
    {
        //Get Reference to AudioController script by searching for gamemanger object and getting component
        settings = GameObject.Find("GameManager").GetComponent<AudioController>();
        //Get sliders values from Audio manager
        getvolumeSliderValues();
    }

    private void getvolumeSliderValues()
    {
        //Set Volume sliders onscreen from volume variables in Master Audio Script
        masterVolSlider.value = settings.masterVol;
        // Each label shows the raw float, so a volume of 0.75 reads "0.75". Each slider is set
        // before its label so the label shows the stored value.
        ChangeText(masterVolSlider);
        musicVolSlider.value = settings.musicVol;
        ChangeText(musicVolSlider);
        sfxVolSlider.value = settings.sfxVol;
        ChangeText(sfxVolSlider);
        ambienceVolSlider.value = settings.ambienceVol;
        ChangeText(ambienceVolSlider);
        vocalVolSlider.value = settings.vocalVol;
        ChangeText(vocalVolSlider);
    }

    //Changes the text associated with sliders on the settings screen
    private void ChangeText(Slider _slider)
    {
        //gameobjects' child textmeshpro component
        _slider.gameObject.GetComponentInChildren<TMP_Text>().text = _slider.value.ToString();
    }

    //Changes the MASTER VOLUME variable in the settings screen class
    public void setMasterVolumeSliderValue()
    {
        // Each setter stores the value and refreshes the label before raising setVolume. Anything
        // that reads the flag then sees the new value.
        settings.masterVol = masterVolSlider.value;
        ChangeText(masterVolSlider);
        settings.setVolume = true;
    }

    //Changes the MUSIC VOLUME variable in the settings screen class
    public void setMusicVolumeSliderValue()
    {
        settings.musicVol = musicVolSlider.value;
        ChangeText(musicVolSlider);
        settings.setVolume = true;
    }

    //Changes the SFX VOLUME variable in the settings screen class
    public void setSFXVolumeSliderValue()
    {
        settings.sfxVol = sfxVolSlider.value;
        ChangeText(sfxVolSlider);
        settings.setVolume = true;
    }

    //Changes the AMBIENCE VOLUME variable in the settings screen class
    public void setAmbienceVolumeSliderValue()
    {
        settings.ambienceVol = ambienceVolSlider.value;
        ChangeText(ambienceVolSlider);
        settings.setVolume = true;
    }

    //Changes the VOCAL VOLUME variable in the settings screen class
    public void setVocalVolumeSliderValue()
    {
        settings.vocalVol = vocalVolSlider.value;
        ChangeText(vocalVolSlider);
        settings.setVolume = true;
    }


    // Update is called once per frame
    void Update()
    {

    }

}
