/*
 * Runs a melee actor through a small behaviour tree once a second: Update calls Evaluate, which
 * runs the root Selector and then starts a coroutine that reads the states the nodes left behind.
 * With no Target it searches tagged actors for the nearest enemy and hands it to the actor's
 * targeting. Outside closeRange it steers toward the target; inside, it presses and releases the
 * attack ability while toggling the Animator's Attack flag. Subscribers to onTreeExecuted are
 * notified when a pass ends without attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIGhoul : MonoBehaviour
{
    public GameObject Target;

    ActorRotation actorModelRotation;
    ActorInput actorInput;
    ActorHealth actorHealth;
    EntityActor actorManager;

    [SerializeField]
    [Range(0.25f, 4)]
    private float closeRange = 3;

    [SerializeField]
    [Range(0f, 1f)]
    private float walkingSpeed = 0.7f;

    [SerializeField]
    public GameObject[] Actors;
    [SerializeField]
    public List<GameObject> Enemies;

    Animator animator;

    public Inverter inverterNode;

    public ActionNode notInRangeNode; //Move

    public ActionNode targetNotPresentNode;

    public ActionNode retreatNode;

    public Selector rootNode; // root node

    public delegate void TreeExecuted();
    public event TreeExecuted onTreeExecuted;

    int interval = 1;
    float nextTime;

    public delegate void NodePassed(string trigger);

    private void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        actorInput = actorManager.actorInput;
        actorModelRotation = actorManager.actorRotation;
        animator = GetComponentInChildren<Animator>();
    }

    void Start()
    {
        // notInRangeNode sits in the root list and also under the inverter, so at exactly
        // closeRange it is evaluated twice in one pass.
        notInRangeNode = new ActionNode(GetDistance);
        inverterNode = new Inverter(notInRangeNode);

        targetNotPresentNode = new ActionNode(TargetNotPresent);

        // The first child that does not fail ends the pass, so GetDistance is reached only after
        // TargetNotPresent has failed, which means Target is set.
        rootNode = new Selector(new List<Node>
        {
            targetNotPresentNode,
            notInRangeNode,
            inverterNode,
        });
    }

    public void Evaluate()
    {

        rootNode.Evaluate();

        StartCoroutine(Execute());
    }

    IEnumerator Execute()
    {
        Debug.Log("The AI is thinking...");
        // States are read half a second after evaluation, and any node the selector skipped keeps
        // the value from an earlier pass.
        yield return new WaitForSeconds(.5f);

        if (targetNotPresentNode.nodeState == NodeStates.SUCCESS)
        {
            Debug.Log("Looking for another enemy");
            FindActors();
            ClosestTarget();
            actorManager.actorTargeting.Target = Target;
        }

        // Right after a target is found, notInRangeNode still holds its state from the last pass
        // that ran it. Before it has ever run, that state is SUCCESS, the enum's first value.
        if (Target != null && notInRangeNode.nodeState == NodeStates.RUNNING)
        {
            Debug.Log("Moving to Target");
            MoveToTarget();
        }
        else if (Target != null && notInRangeNode.nodeState == NodeStates.SUCCESS)
        {
            Debug.Log("Zombie attacks");
            animator.SetBool("Attack", true);
            // The press lasts 0.05 s. Adding the 0.5 s thinking delay and the trailing 0.5 s wait,
            // this branch takes 1.05 s, longer than the one-second cycle, so the next pass's
            // coroutine starts before this one ends. Leaving by yield break skips onTreeExecuted.
            actorInput.OnAbility(actorManager.attack);
            yield return new WaitForSeconds(.05f);
            actorInput.OnReleased(actorManager.attack);
            animator.SetBool("Attack", false);
            yield return new WaitForSeconds(.5f);
            yield break;
        }
        else if (inverterNode.nodeState == NodeStates.SUCCESS)
        {
            Debug.Log("The AI decided to attack");
        }
        else
        {
            Debug.Log("Work on that");
        }

        if (onTreeExecuted != null)
        {
            Debug.Log("ok");
            onTreeExecuted();
        }
    }


    void FindActors()
    {
        Actors = GameObject.FindGameObjectsWithTag("Actor");
        // Each search starts from an empty list, so no actor is added twice and no destroyed one
        // stays.
        Enemies.Clear();
        foreach (GameObject actor in Actors)
        {
            if (actor.GetComponent<EntityActor>().team != actorManager.team)
            {
                Enemies.Add(actor);
            }
        }
    }

    void ClosestTarget()
    {
        // With no enemy the target stays unset.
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

    void blackboard()
    {

    }

    void follow()
    {

    }

    void retreat()
    {

    }

    void MoveToTarget()
    { 
        actorInput.direction = -(transform.position - Target.transform.position).normalized * walkingSpeed;
    }

    float DistanceToEnemy()
    {
        return Vector3.Distance(Target.transform.position, transform.position);
    }

    NodeStates TargetNotPresent()
    {
        if (Target == null)
        {
            return NodeStates.SUCCESS;
        }
        else
            return NodeStates.FAILURE;
    }

    /// <summary>
    /// A distance strictly above closeRange gives RUNNING and one strictly below gives SUCCESS;
    /// only an exact tie gives FAILURE, which the inverter turns into SUCCESS.
    /// </summary>
    NodeStates GetDistance()
    {
        if (Vector3.Distance(Target.transform.position, transform.position) > closeRange)
        {
            return NodeStates.RUNNING;
        }
        else if (Vector3.Distance(Target.transform.position, transform.position) < closeRange)
        {
            return NodeStates.SUCCESS;
        }
        else
            return NodeStates.FAILURE;
    }
    void Update()
    {
        // nextTime starts at zero, so the first pass runs on the first frame. Adding interval
        // instead of restarting from Time.time keeps passes on whole seconds, and after a long
        // stall it runs one pass per frame until it catches up.
        if (Time.time >= nextTime)
        {
            Evaluate();
            nextTime += interval;
        }
    }
}
