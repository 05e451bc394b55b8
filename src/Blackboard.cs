using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TMPro;
using UtilityAI;

/// <summary>
/// Scene singleton that keeps tagged actors, their stats, the team lists, death handling and the
/// adaptive music state.
/// </summary>
public class Blackboard : MonoBehaviour
{
    public GameObject wwiseGlobal; //initial plan of having AI scripts access this was partially abandonded
    public Dictionary<GameObject, ActorStats> ActorRoster = new Dictionary<GameObject, ActorStats>();
    [SerializeField] public string actorTag = "Actor"; //the race is tagged, not the players, there are 2 races, each consisting of 2 players
    [SerializeField] public string AshbornTag = "Actor/Vashkir"; //tag for Ashborn race 

    public static Blackboard instance; 
    public List<GameObject> Actors; 
    public List<GameObject> Ashborn; 
    public List<GameObject> Villagers; 
    public List<GameObject> TreeEntities;

    public Team advantage;
    public GameObject resultCanvas;
    public TextMeshProUGUI resultText; 

    private SpawnManager spawnManager; 
    private EntityActor actorManager; 
    [SerializeField] public bool dynamicScore; //evaluates the difference in stats of the teams
    private void Awake()
    {
        // The first instance wins. A later one destroys only this component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("Blackboard instance already exists! Deleting...");
            Destroy(this);
        }
    }
    void Start()
    {
        wwiseGlobal = GameObject.Find("WwiseGlobal"); 
        spawnManager = GetComponent<SpawnManager>();
 
        TreeEntities = GameObject.FindGameObjectsWithTag("Entity").OfType<GameObject>().ToList(); 

        ResetBlackboard(); //this is so that the UI can reset the entire game at the press of a single button
    }
    public void ResetBlackboard()
    {
        report("reseting blackboard"); 
        // Every collection is rebuilt from scratch, so a reset drops entries for removed actors.
        ActorRoster = new Dictionary<GameObject, ActorStats>();
        Actors = new List<GameObject>();
        Ashborn = new List<GameObject>();
        Villagers = new List<GameObject>();
        Actors = GameObject.FindGameObjectsWithTag("Actor").OfType<GameObject>().ToList();

        foreach (GameObject actor in Actors)
        {
            // Dictionary.Add throws on a duplicate key.
            ActorRoster.Add(actor, new ActorStats(actor));
        }
        foreach (GameObject item in Actors)
        {
            // TeamB goes to Ashborn and TeamA to Villagers. Any other team joins neither list but
            // stays in the roster.
            if (item.GetComponent<EntityActor>().team == Team.TeamB)
            {
                Ashborn.Add(item);
            }
            else if (item.GetComponent<EntityActor>().team == Team.TeamA)
            {
                Villagers.Add(item);
            }
            else
            {
                report(item.name + " is neutral");
            }
        }
    }

    public List<GameObject> GetAshborn()
    {
        // This also overwrites the shared Actors list with a fresh scene search.
        Actors = GameObject.FindGameObjectsWithTag("Actor").OfType<GameObject>().ToList();
        List<GameObject> gm = new List<GameObject>();
        foreach (GameObject item in Actors)
        {
            if(item.GetComponent<EntityActor>().team == Team.TeamB)
            {
                gm.Add(item);
            }
        }
        return gm;
    }
    public Team TeamAdvantage()
    {
        // Margin of 0.1: teamA 3.05 against teamB 3.0 is still Neutral, while 3.2 against 3.0
        // gives TeamA.
        float neutralRange = 0.1f;
        float teamB = 0f;
        float teamA = 0f;

        foreach (var kvp in ActorRoster) 
        {
            // Stats are refreshed before summing. Actors on any other team add to neither total.
            kvp.Value.UpdateStats();
            switch (kvp.Value.team)
            {
                case Team.TeamA:
                    teamA += kvp.Value.stats;
                    break;
                case Team.TeamB:
                    teamB += kvp.Value.stats;
                    break;
            }
        }
        if (teamA > (teamB+neutralRange))
        {
            return Team.TeamA;
        }
        if(teamA < (teamB - neutralRange))
        {
            return Team.TeamB;
        }
        else
        {
           return Team.Neutral;
        }
    }
    public GameObject GetPlayer() //only used in EvaluateTarget.cs on just one opponent, 
    {
        // Throws if no TeamA actor was found at the last reset.
        return Villagers[0];
    }
    public List<GameObject> GetVillagers()
    {
        List<GameObject> gm = new List<GameObject>();
        foreach (GameObject item in Actors)
        {
            if (item.GetComponent<EntityActor>().team == Team.TeamA)
            {
                gm.Add(item);
            }
        }
        return gm;
    }
    public float GetStats(GameObject _actor) //used in entity behaviour for the high point of danger calculation
    {//based on a pivot model
        // The indexer throws KeyNotFoundException for an actor that never entered the roster
        // through ResetBlackboard or AddAI.
        ActorStats temp = ActorRoster[_actor]; 
        temp.UpdateStats(); //update status also updates the actorstats current values after each evaluation, could be resource intensive
        return temp.stats;
    }

    protected void report(string _s)
    {
        Debug.Log("<color=#000000>BB: " + _s + "</color>");
    }

    public void DeathCheck()
    {
        report("starting death check");
        // A copy, because the next wave's first AddAI runs inside AIKilled.
        foreach (var kvp in ActorRoster.ToList())
        {
            kvp.Value.UpdateStats();
            if (!kvp.Value.alive && !kvp.Value.bbChecked) //we know they're dead, check if theyre already checked for sending a message to the spawner, and dont need to spam it
            {
                report("dead: " + kvp.Key.name);
                if (kvp.Value.team == Team.TeamB)
                {
                    spawnManager.AIKilled();
                    // Removing from Actors and Ashborn is allowed here because the loop iterates
                    // ActorRoster.
                    Actors.Remove(kvp.Key); //remove from the actor list
                    Ashborn.Remove(kvp.Key); //remove from team B list
                    kvp.Value.bbChecked = true; //As AI in this blackboard generation have been registered as dead, they will not be affected by this call, so Blackboard Refresh will manage this
                }
                else if (kvp.Value.team == Team.TeamA) //we know its player head, 
                {
                    resultCanvas.SetActive(true);
                    resultText.text = "Defeat";
                }
                // bbChecked is set for every dead actor on any team, so each death is handled only
                // once.
                kvp.Value.bbChecked = true;
            }
        }
    }
    public void TriggerVictory() //its a victory for Xenor and Dara
    {
        dynamicScore = false;
        // Update stops, so that ChangeMusic does not put the wave music back over the victory.
        enabled = false;
        wwiseGlobal.GetComponent<AkVictory>().triggerDelegate(this.gameObject);
    }
    public void CheckHumans()
    {
        report("Checking for players"); //Dara + Xenor
        foreach (var item in ActorRoster)
        {
            if (item.Value.human) //this will never return false under current implementation, as all entries are the same from an AI's perspective
            {
                report(item.Key.name + " is hooman!");
            }
        }
    }
    public void AddAI(GameObject _actor)
    {
        Actors.Add(_actor);
        // Throws if the actor is already in the roster.
        ActorRoster.Add(_actor, new ActorStats(_actor));
        Ashborn.Add(_actor); //Default spawn is Ashborn Vashkir
        report("AI added to blackboard");
    }
    public void ChangeMusic()
    {
        // Waves up to 2 pick a fixed music state. Only from wave 3 onward does the live team
        // comparison choose the music.
        if (spawnManager.currentWave <= 0)
        {
            dynamicScore = false;
            wwiseGlobal.GetComponent<AkNeutral>().triggerDelegate(this.gameObject);
        }
        else if (spawnManager.currentWave == 1)
        {
            wwiseGlobal.GetComponent<AkDisadvantage>().triggerDelegate(this.gameObject);
            dynamicScore = false;
        }
        else if (spawnManager.currentWave == 2)
        {
            wwiseGlobal.GetComponent<AkAdvantage>().triggerDelegate(this.gameObject);
            dynamicScore = false;
        }
        else
        {
            dynamicScore = true;
        }
    }

    void Update()
    {
        // This runs every frame, so the music triggers fire every frame as well.
        ChangeMusic();
        if (dynamicScore) //check stats per frame, shouldnt be too resource intensive
        {
            // With dynamicScore on, every roster entry is refreshed each frame.
            advantage = TeamAdvantage();

            if (advantage == Team.TeamA)
            {
                wwiseGlobal.GetComponent<AkAdvantage>().triggerDelegate(this.gameObject);
            }
            else if (advantage == Team.TeamB)
            {
                wwiseGlobal.GetComponent<AkDisadvantage>().triggerDelegate(this.gameObject);
            }
            else
            {
                wwiseGlobal.GetComponent<AkNeutral>().triggerDelegate(this.gameObject);
            }
        }
    }
}
