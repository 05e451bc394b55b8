using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behaviour tree opponent that re-evaluates once per interval and then runs a coroutine chain. It
/// finds a target when it has none, circles the target when out of range, or attacks and retreats
/// when close.
/// </summary>
public class AIVovk2 : MonoBehaviour
{
    public GameObject Model;
    public GameObject Target;
    private ActorRotation actorModelRotation;
    private ActorInput actorInput;
    private EntityActor actorManager;
    private AbilityStateManager abilityStateManager;
    [SerializeField][Range(0.25f, 4f)] private float closeRange = 2f;
    [SerializeField][Range(0f, 1f)] private float walkingSpeed = 0.7f;
    [SerializeField] public GameObject[] Actors;
    [SerializeField] public List<GameObject> Enemies;
    public Inverter inverterNode;
    public ActionNode notInRangeNode;
    public ActionNode targetNotPresentNode;
    public Selector rootNode;
    public List<Vector3> waypoints;

    private void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        actorInput = actorManager.actorInput;
        abilityStateManager = GetComponent<AbilityStateManager>();
        actorModelRotation = actorManager.actorRotation;
    }
    /// <summary>
    /// The tree is built here, after Awake has fetched components. The selector tries
    /// target-missing first, then out-of-range, then its inverse.
    /// </summary>
    private void Start()
    {
        notInRangeNode = new ActionNode(GetDistance);
        // The inverter wraps the same range node, so the selector's third child succeeds exactly
        // when the range check fails.
        inverterNode = new Inverter(notInRangeNode);
        targetNotPresentNode = new ActionNode(TargetNotPresent);
        rootNode = new Selector(new List<Node> { targetNotPresentNode, notInRangeNode, inverterNode });
        enabled = true;
    }
    public delegate void NodePassed(string trigger);
    public delegate void TreeExecuted();
    public event TreeExecuted onTreeExecuted;
    /// <summary>
    /// Each call starts a new Execute coroutine, and earlier ones keep running alongside it.
    /// </summary>
    public void Evaluate()
    {
        rootNode.Evaluate();
        StartCoroutine(Execute());

    }
    int interval = 1;
    private float nextTime;

    private bool attackRunning;
    int loops;
    int count;
    int route;
    IEnumerator AttackRoutine()
    {
        count = 0;
        // Integer Random.Range excludes the max, so loops is 1 to 3. The routine ends at
        // count == loops, after that many attacks.
        loops = Random.Range(1, 4);
        while (count <= loops)
        {
            actorInput.OnAbility(actorManager.attack);
            count++;
            report(count.ToString() + " of " + loops.ToString() + " loops completed.");
            if (count==loops)
            {
                report("Loop finished.");
                attackRunning = false;
                // Only this routine ends; an Execute or AttackRetreat chain waiting on it goes on.
                yield break;
            }
            // The wait scales with loops: 3 loops wait 0.6 s between attacks.
            yield return new WaitForSeconds(0.2f * loops);
        }
    }
    IEnumerator DodgeRoutine()
    {
        // Integer Range(1, 2) always returns 1, so the dodge always fires. A local, so that the
        // attack routine's loops are left alone.
        int loops = UnityEngine.Random.Range(1,2);
        if(loops == 1)
        {
            actorInput.OnAbility(actorManager.dodge);
            report("Vovk dodges");
        }
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator AttackRetreatRoutine()
    {
        // attackRunning stops a second AttackRoutine from starting while one is flagged as
        // running.
        if (!attackRunning)
        {
            attackRunning = true;
            StartCoroutine(AttackRoutine());
            StartCoroutine(DodgeRoutine());
        }
        // Aims 8 units behind the target's facing. The direction is set once and held through the
        // wait.
        MoveToTarget(Target.transform.position - Target.transform.forward*8);
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(DodgeRoutine());
        report("Vovk attacks and retreats");
        if (!attackRunning)
        {
            attackRunning = true;
            yield return StartCoroutine(AttackRoutine());
        }
        report("Vovk finished AttackRetreatCoroutine");
        
        
    }
    IEnumerator MoveRoutine()
    {
        waypoints = new List<Vector3>();
        // The two waypoints sit closeRange to the target's left and closeRange behind it.
        waypoints.Add(Target.transform.position - Target.transform.right * closeRange);
        waypoints.Add(Target.transform.position - Target.transform.forward * closeRange);
        int index = 0;
        float progress = 0;
        Vector3 startPos = transform.position;
        Vector3 targetPos = waypoints[index];
        // A newer route ends this one, so only one steers at a time.
        int mine = ++route;
            // The loop ends a second after the last waypoint, or when a newer route starts.
            while (mine == route)
            {
                // Progress grows faster the farther away the point is. At 4 units and 60 fps it
                // gains about 0.067 per frame.
                progress += Time.deltaTime * Vector3.Distance(transform.position, targetPos);
                MoveToTarget(targetPos);
                if (progress >= 1.0f)
                {
                    progress = 0;
                    index++;
                    // Each waypoint is steered to in turn; after the last the route is done.
                    if (index >= waypoints.Count)
                    {
                        yield return new WaitForSeconds(1f);
                        yield break;
                    }
                    targetPos = waypoints[index];
                }
                yield return null;
            }
     
    }
    IEnumerator Execute()
    {
        report("The AI Vovk is thinking...");
        yield return new WaitForSeconds(0.3f);
        // The node states come from the rootNode.Evaluate call made just before this coroutine
        // started.
        if (targetNotPresentNode.nodeState == NodeStates.SUCCESS)
        {
            report("Vovk is Looking for an enemy");
            FindActors();
            ClosestTarget();
        }
        if (Target != null && notInRangeNode.nodeState == NodeStates.SUCCESS)
        {
            report("Vovk trying to find a way around");
            yield return StartCoroutine(MoveRoutine());
        }
        else if (Target != null && notInRangeNode.nodeState == NodeStates.FAILURE)
        {
            report("Vovk starts AttackRetreatCoroutine");
            yield return StartCoroutine(AttackRetreatRoutine());
        }
        else
        {
            report("Vovk - No action taken...");
        }
        if (onTreeExecuted != null)
        {
            Debug.Log("ok");
            onTreeExecuted();
        }
    }
    void FindActors()
    {//this brings into the scene context
        // Each search starts from an empty list, so no actor is added twice and no destroyed one
        // stays.
        Actors = GameObject.FindGameObjectsWithTag("Actor"); //all actors being grabbed
        Enemies.Clear();
        foreach (GameObject item in Actors)
        {
            if (item.GetComponent<EntityActor>().team != actorManager.team)
            {
                Enemies.Add(item); //adds specified actors into a list for the AI to use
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
        GameObject closest = Enemies[0];
        foreach (GameObject item in Enemies)
        {
            if (Vector3.Distance(closest.transform.position, this.transform.position) > Vector3.Distance(item.transform.position, transform.position))
            {
                closest = item;
            }
        }
        Target = closest;
        Debug.Log(Target.name + " is " + this.name + "'s target");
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
    void MoveToTarget(Vector3 targetMove)
    {
            // The direction is scaled by walkingSpeed (0 to 1). This only sets input and does not
            // move the transform itself.
            actorInput.direction = (targetMove- transform.position).normalized*walkingSpeed; //basic move function
    }

    NodeStates TargetNotPresent()
    {
        if (Target == null)
        {
            return NodeStates.SUCCESS;
        }
        else
        {
            return NodeStates.FAILURE;
        }
    }
    NodeStates GetDistance()
    {
        // Distance is measured to a point one unit behind the target's facing, not to the target
        // itself.
        if (Vector3.Distance(Target.transform.position - Target.transform.forward, this.transform.position) <= closeRange)
        {
            return NodeStates.FAILURE;
        }
        else if (Vector3.Distance(Target.transform.position - Target.transform.forward, this.transform.position) > closeRange)
        {
            return NodeStates.SUCCESS;
        }
        else
        {
            return NodeStates.FAILURE;
    }
    }

    protected void report(string _s)
    {
        Debug.Log("<color=#009900>" + _s + "</color>");
    }
    void Update()
    {//Vovk will only re-evaluate their tree once every second basis
        // nextTime advances by interval from its old value, not from Time.time. After a long
        // stall, evaluations run on consecutive frames until it catches up.
        if (Time.time >= nextTime)
        {
            Evaluate();
            nextTime += interval;
        }
    }
}
