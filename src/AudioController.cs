/*
 * Keeps five volume levels from 0 to 100 and sends them to Wwise RTPCs. Start raises setVolume so
 * the first Update sends all five at once. SetSpecificVolume then updates one channel from the
 * slider.
 */
using AK.Wwise;
using UnityEngine;
using UnityEngine.Assertions.Must;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    [SerializeField] public Slider volSlider;
    [SerializeField] [Range(0, 100)] public float masterVol = 30;
    [SerializeField] [Range(0, 100)] public float musicVol = 30;
    [SerializeField] [Range(0, 100)] public float sfxVol = 30;
    [SerializeField] [Range(0, 100)] public float ambienceVol = 30;
    [SerializeField] [Range(0, 100)] public float vocalVol = 30;

    [SerializeField] public bool setVolume = false;
    /// <summary>
    /// Reads the slider, not an argument; a name outside the five changes nothing. "Music" with the
    /// slider at 45 sets musicVol and Music_Volume to 45.
    /// </summary>
    public void SetSpecificVolume(string value)
    {
        float vol = volSlider.value;
        if (value == "Master")
        {
            masterVol = volSlider.value;
            AkSoundEngine.SetRTPCValue("Master_Volume", masterVol);
        }
        if (value == "Music")
        {
            musicVol = volSlider.value;
            AkSoundEngine.SetRTPCValue("Music_Volume", musicVol);
        }
        if (value == "Sound")
        {
            sfxVol = volSlider.value;
            AkSoundEngine.SetRTPCValue("Sound_Volume", sfxVol);
        }
        if (value == "Ambience")
        {
            ambienceVol = volSlider.value;
            AkSoundEngine.SetRTPCValue("Ambience_Volume", ambienceVol);
        }
        if (value == "Vocal")
        {
            vocalVol = volSlider.value;
            AkSoundEngine.SetRTPCValue("Vocal_Volume", vocalVol);
        }
    }
    void Start()
    {
        setVolume = true;
    }

    private void Update()
    {
        // The flag makes this a one-shot: it is cleared after sending, so values go out again only
        // when something raises it.
        if (setVolume == true)
        {
            AkSoundEngine.SetRTPCValue("Master_Volume", masterVol);
            AkSoundEngine.SetRTPCValue("Music_Volume", musicVol);
            AkSoundEngine.SetRTPCValue("Sound_Volume", sfxVol);
            AkSoundEngine.SetRTPCValue("Ambience_Volume", ambienceVol);
            AkSoundEngine.SetRTPCValue("Vocal_Volume", vocalVol);
            setVolume = false;
            Debug.Log("Volume Set!");
        }
    }

}
