/*
 * Takes a snapshot of an actor's health, resolve, team and a combined score, and refreshes it
 * through UpdateStats.
 */
using UnityEngine;

public class ActorStats
{
    public float vigour;
    public float resolve;
    public float stats;

    private StatusRef status;

    public bool alive;
    public bool human;
    public bool bbChecked;

    public Team team;

    private GameObject actor;
    private ActorHealth actorHealth;
    private EntityActor actorManager;
    private ActorData actorData;

    public PlannedAction plannedAction;

    //Empty ActorStats for temp variables
    public ActorStats()
    {
        actor = null;
    }

    public ActorStats(GameObject _actor)
    {
        // A non-Actor object returns early and leaves every field at its default, including
        // actorManager, so UpdateStats cannot be used on such an instance.
        if (_actor.tag != "Actor")
        {
            Debug.Log("Not an actor!");
            return;
        }

        actor = _actor;
        actorManager = actor.GetComponent<EntityActor>();
        actorData = actorManager.actorData;
        actorHealth = actorManager.actorHealth;
        if (actorManager.Human)
        {
            human = true;
        }
        else { human = false; }

        // A dead actor gets zeroed values and keeps the default plannedAction.
        if (actorManager.actorHealth.health <= 0)
        {
            alive = false;
            vigour = 0;
            resolve = 0;
            stats = 0;
            team = actorManager.team;
            bbChecked = false;
            return;
        }

        plannedAction = PlannedAction.Unknown;
        alive = true;
        vigour = actorManager.actorHealth.health;
        resolve = actorManager.actorHealth.resolve;
        // Example: vigour 3 and resolve 3 give 9/30 + 0.3 + 0.03 = 0.63; with resolve 0 the score
        // is 0.3.
        stats = (vigour * resolve) / 30 + (vigour / 10) + (resolve / 100);
        team = actorManager.team;
        bbChecked = false;
    }

    public void UpdateStats()
    {
        // This path leaves plannedAction and bbChecked unchanged.
        if (actorManager.actorHealth.health <= 0)
        {
            alive = false;
            vigour = 0;
            resolve = 0;
            stats = 0;
            team = actorManager.team;
            return;
        }
        alive = true;
        vigour = actorManager.actorHealth.health;
        resolve = actorManager.actorHealth.resolve;
        stats = (vigour * resolve) / 30 + (vigour / 10) + (resolve / 100);
        team = actorManager.team;
    }

    /// <summary>
    /// Returns the last computed value without recomputing it.
    /// </summary>
    public float getStats()
    {
        Debug.Log("this actor stats: " + stats);
        return stats;
    }

    public void UpdatePlannedAction(PlannedAction planned)
    {
        plannedAction = planned;
    }
}
