using UnityEngine;

/// <summary>
/// Posts a Wwise event on this object as soon as it awakes.
/// </summary>
public class GeneralSound : MonoBehaviour
{
    public string soundEventName;

	void Awake()
    {
        AkSoundEngine.PostEvent(soundEventName, gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
