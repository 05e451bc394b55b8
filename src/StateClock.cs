using UnityEngine;

/// <summary>
/// Counts seconds since Awake, scaled by Time.timeScale, so it stops while timeScale is 0.
/// </summary>
public class StateClock : MonoBehaviour
{
    //An instance for a singleton class
    public static StateClock instance;

    [SerializeField]
    private float inGameClock;

    //Init of scene
    private void Awake()
    {
        //If our instance is null 
        if(instance == null)
        {
            //Instance is now this concrete instance
            instance = this;
        }
        //If instance is found
        else
        {
            //Object is destroyed
            Destroy(this.gameObject);
        }

        // Destroy takes effect at the end of the frame, so a duplicate still reaches this line.
        inGameClock = 0;
    }

    // Update is called once per frame
    void Update()
    {
        inGameClock += Time.deltaTime;
    }

    public float GetTime()
    {
        return inGameClock;
    }
}
