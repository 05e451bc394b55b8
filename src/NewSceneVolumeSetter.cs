/*
 * When the scene starts, sends five inspector volumes, each from 0 to 100, to the sound engine's
 * RTPC values; later changes to the fields are not sent.
 */
using UnityEngine;

public class NewSceneVolumeSetter : MonoBehaviour
{
    [Range(0, 100)]
    public float masterVol = 70;

    [Range(0, 100)]
    public float musicVol = 100;

    [Range(0, 100)]
    public float sfxVol = 100;

    [Range(0, 100)]
    public float ambienceVol = 100;

    [Range(0, 100)]
    public float vocalVol = 100;

    // Start is called before the first frame update
    void Start()
    {
        AkSoundEngine.SetRTPCValue("Master_Volume", masterVol);
        AkSoundEngine.SetRTPCValue("Music_Volume", musicVol);
        // The effects volume feeds the Sound_Volume parameter.
        AkSoundEngine.SetRTPCValue("Sound_Volume", sfxVol);
        AkSoundEngine.SetRTPCValue("Ambience_Volume", ambienceVol);
        AkSoundEngine.SetRTPCValue("Vocal_Volume", vocalVol);

    }

    // Update is called once per frame
    void Update()
    {
    }
}
