using UnityEngine;
using System.Collections;
using System.Collections.Generic; //to use List
using TMPro; //to use TextMeshProUGUI
using UnityEngine.SceneManagement;

/// <summary>
/// One wave spawns AISPerWave copies of the AI prefab.
/// </summary>
[System.Serializable]
public class Wave
{
    public int AISPerWave;
    public GameObject AI;
}

public class SpawnManager : MonoBehaviour

{
    float nextTime = 0;
    int interval = 1;
    //timer to check how long to time endgame cinematics
    [SerializeField, Range(1, 10)]
    private float EndGameTimer = 10f; // initialised to 10 


    //calculate number of AIs left per wave
    public Wave[] Waves;

    public Transform[] SpawnPoints;

    private int aisInCurrentWave;

    private int aisInWaveLeft; //how much AIs are left in the current wave

    private int spawnedAIS; //number of AIS that have been spawned since the wave has started
    
    public int currentWave; //which wave is the game at

    public float TimeBetweenAIS = 4;

    public int totalWaves; //index of the last wave in the wave array

    public TextMeshProUGUI textMesh;
    private Animator textAnimator;
    public GameObject resultCanvas;

    [SerializeField]
    private Blackboard blackboard;

    private GameObject player;

    private LoadingManager loadingManager;

    public string nextScene;

    //calls when the level starts
    
    private void Awake()
    {
        blackboard = GetComponent<Blackboard>();
    }

    void Start()
    {
        player = blackboard.GetPlayer();

        textAnimator = textMesh.GetComponent<Animator>();
        report("start spawn manager");
        
        // Starts at -1 because StartNextWave increments it before use, so the first wave has index
        // 0.
        currentWave = -1;
        report("current wave: " + currentWave);

        if(Waves.Length == 0)
        {
            totalWaves = -1;
        }
        else
        {
            // totalWaves is the last valid index. For example, 3 waves give 2.
            totalWaves = Waves.Length - 1;
        }
        
        report("total waves: " + totalWaves);

        StartNextWave();
    }

    IEnumerator NewWavesAnnouncement()
    {
        textAnimator.SetBool("FadeIn", true);
        string txt = "New wave of Ashborn coming for ya!";
        textMesh.text = txt;
        yield return new WaitForSeconds(2f);
        textAnimator.SetBool("FadeOut", true);

        textMesh.text = "";
    }

    void StartNextWave()
    {
        // The wave is incremented first, and victory happens only after the last index has been
        // finished.
        currentWave++;

        //if the current wave is more than the number of waves there are then stop
        if (currentWave > totalWaves)
        {
            
            resultCanvas.SetActive(true);
            report("moving to endgamevictory");
            blackboard.TriggerVictory();

        }
        else //else more waves to go and continue
        {
            StartCoroutine(NewWavesAnnouncement());
            aisInCurrentWave = Waves[currentWave].AISPerWave;

            // The counters go up as enemies spawn, so a kill can end the wave only after all of
            // its enemies have spawned.
            aisInWaveLeft = 0;
            spawnedAIS = 0;
            report("start spawning routine");
            StartCoroutine(SpawnAIS());
        }
    }

    /// <summary>
    /// Returns the spawn point nearest the player, and SpawnPoints needs at least one entry.
    /// </summary>
    public Transform ClosestSpawnPoint()
    {
        //if got many spawn points, choose the one that is closet to the player
        //initialise first spawn point as closest
        Transform closestSpawnPoint = SpawnPoints[0];
        foreach(Transform point in SpawnPoints)
        {
            //seems to be jumbled but keeps getting updated as it goes through all the spawn points
            //current traes through all points and chooses the one closest to the players current point
            if(Vector3.Distance(closestSpawnPoint.position, player.transform.position) > Vector3.Distance(point.position, player.transform.position))
            {
                closestSpawnPoint = point;
            }
        }

        return closestSpawnPoint;
    }

    IEnumerator SpawnAIS()
    {
        //create new ai object in list
        GameObject ai = Waves[currentWave].AI;
        // A wave that ends before its last wait is over must not spawn into the next one.
        int wave = currentWave;
        for(int i = 0; i < aisInCurrentWave && wave == currentWave; i++)
        {
            
            report("spawn ai no: " + i);
            spawnedAIS++;
            aisInWaveLeft++;
            //spawn the ai at the closest spawn point
            Transform currentSpawnPoint = ClosestSpawnPoint();

            blackboard.AddAI(Instantiate(ai, currentSpawnPoint.position, currentSpawnPoint.rotation, this.transform));
            yield return new WaitForSeconds(TimeBetweenAIS);

        }
        //wait for the next wave to start before respawning the AI
        yield return null;

    }

    public void AIKilled()
    {
        report("AI killed");
        aisInWaveLeft--;
        // Both conditions are needed, because the count can drop to 0 between staggered spawns
        // while more enemies are still to come.
        if(aisInWaveLeft == 0 && spawnedAIS == aisInCurrentWave)
        {
            StartNextWave();
        }
    }

    protected void report(string _s)
    {
        Debug.Log("<color=#990099>" + "SM: " + _s + "</color>");
    }

    private void Update()
    {
        // DeathCheck runs about once a second. nextTime goes up by a fixed step, so missed seconds
        // are caught up one per frame.
        if (Time.time >= nextTime)
        {
            blackboard.DeathCheck();
            nextTime += interval;
        }
    }
}
