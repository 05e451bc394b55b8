/*
 * Finds every object tagged "Actor" at start, splits them into Allies and Enemies by comparing
 * teams with its own EntityActor, and sets Target to the nearest enemy. Awake caches the
 * components first, so the searches in Start can read this actor's team. MoveToT converts a world
 * position into a scaled direction on the shared ActorInput. Update is empty, so nothing steers
 * the actor from here on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIDormant : MonoBehaviour
{
    int interval = 1;

    [SerializeField]
    [Range(0.25f, 4)]
    private float closeRange = 2;
    [SerializeField]
    [Range(0f, 1f)]
    private float walkingSpeed = 0.7f;

    float nextTime;
    AttackCollider attackCollider;

    public GameObject Target;
    ActorRotation actorModelRotation;
    ActorInput actorInput;

    EntityActor actorManager;

    [SerializeField]
    public GameObject[] Actors;
    [SerializeField]
    public List<GameObject> Allies;
    [SerializeField]
    public List<GameObject> Enemies;

    private void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        actorInput = actorManager.actorInput;
        actorModelRotation = actorManager.actorRotation;
        attackCollider = GetComponent<AttackCollider>();
    }

    void Start()
    {
        FindActors();
        FindAllies();
        ClosestTarget();
    }

    void FindActors()
    {
        Actors = GameObject.FindGameObjectsWithTag("Actor");
        foreach (GameObject actor in Actors)
        {
            if (actor.GetComponent<EntityActor>().team != actorManager.team)
            {
                Enemies.Add(actor);
            }
        }
    }

    /// <summary>
    /// Keeps the first enemy and replaces it only with one strictly closer, so of two enemies at
    /// equal distance the earlier one in the list wins.
    /// </summary>
    void ClosestTarget()
    {
        // With no enemy actor the target stays unset.
        if (Enemies.Count == 0)
        {
            return;
        }
        GameObject temp = Enemies[0];
        foreach (GameObject enemy in Enemies)
        {
            if (Vector3.Distance(temp.transform.position, transform.position) >
                Vector3.Distance(enemy.transform.position, transform.position))
            {
                temp = enemy;
            }
        }
        Target = temp;

        Debug.Log(Target.name + " is " + gameObject.name + "'s target");
    }

    /// <summary>
    /// Reads the Actors array that FindActors fills, so it must run after that call; this actor's
    /// own object shares its team and lands in Allies.
    /// </summary>
    void FindAllies()
    {
        foreach (GameObject actor in Actors)
        {
            if (actor.GetComponent<EntityActor>().team == actorManager.team)
            {
                Allies.Add(actor);
            }
        }
    }

    /// <summary>
    /// Writes the unit vector toward targetMove scaled by walkingSpeed: from the origin toward
    /// (3,0,4) the unit vector is (0.6,0,0.8), giving (0.42,0,0.56).
    /// </summary>
    public void MoveToT(Vector3 targetMove)
    {
        actorInput.direction = -(transform.position - targetMove).normalized * walkingSpeed;
    }

    protected void report(string _s)
    {
        Debug.Log("<color=#ff8000>" + _s.ToString() + "</color>");
    }

    /// <summary>
    /// An Example WaitTurn IEnumerator
    /// </summary>
    IEnumerator WaitTurn()
    {
        yield return new WaitForSeconds(10); // in seconds
    }

    void Update()
    {
    }
}
