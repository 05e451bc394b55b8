/*
 * Drives one non-player fighter with a utility AI. In Start it builds scorers and multiply-all
 * qualifiers, each tied to one action, and places them under a highest-scoring selector inside a
 * Brain that AIUtility runs. Each frame, Update feeds a shared TestContext with the target's
 * ability and state. While the actor is Ready or in a Combo, Update lets the AI pick an action,
 * and that action's Execute starts one of the routines here. Routines act only by steering the
 * actor's input direction and by holding abilities for a set time through AbilityControl. Once per
 * interval, changed behaviour flags rebuild the qualifier set, and SurvivalTree picks a behaviour
 * mode and a decision interval that Update turns into a fresh Brain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UtilityAI;

using Random = UnityEngine.Random;

/// <summary>
/// Needs an EntityActor on the same object and a Blackboard on this object or a parent; Awake reads
/// both before Start uses them.
/// </summary>
public class AIVashkir : MonoBehaviour
{
    /// <summary>
    /// Shared team data that supplies the entity and team lists, the current advantage and each
    /// actor's stats.
    /// </summary>
    private Blackboard blackboard;
    ActorRotation actorRotation;

    ActorInput actorInput;

    private EntityActor actorManager;

    private ActorHealth actorHealth;

    /// <summary>
    /// Upper bound for Random.Range(1, defendDifficulty) in DefendRoutine. The int form excludes
    /// the upper bound and a block happens only on a roll of 1, so 1 blocks every time, 3 about
    /// half the time and 5 about a quarter of the time.
    /// </summary>
    [SerializeField,
    Range(1, 5),
    Tooltip("1 is highest difficulty"),
    Header("Defence settings")]
    private int defendDifficulty = 3;

    /// <summary>
    /// Seconds between AI decisions. SurvivalTree overwrites it on every stat check, so the
    /// inspector value holds only until the first check, and Update rebuilds the Brain whenever it
    /// differs from the Brain's interval.
    /// </summary>
    [SerializeField,
    Range(0.1f, 3),
    Tooltip("Lower the time to increase difficulty"),
    Header("AI decision making time")]
    private float timerSet = 1f;

    [Tooltip("Set by the script"),
    Header("Behaviour related variables"),
    SerializeField]
    public AIBehaviour aiBehaviour = AIBehaviour.StrongYetEven;

    [SerializeField,
    Range(0, 1)]
    private float walkingSpeed = 1f;

    /// <summary>
    /// Seconds between the behaviour-flag and stat checks in Update.
    /// </summary>
    private int interval = 1;

    [SerializeField,
    Range(0.25f, 4),
    Tooltip("close range for melee reach"),
    Header("Other variables")]
    public float closeRange = 2f;

    /// <summary>
    /// While true, Update turns every behaviour flag off except idle; the qualifier set itself only
    /// changes at the next interval check.
    /// </summary>
    [Header("Crowd Control settings")]
    public bool isDormant;
    /// <summary>
    /// Marks that dormancy was applied, so leaving dormancy sets every combat flag back to true
    /// once rather than every frame.
    /// </summary>
    private bool wasDormant;

    [Header("Utility values")]
    public float moveUtility;
    public float attackUtility;
    public float heavyAttackUtility;
    public float defendUtility;
    public float dodgeUtility;
    public float grappleUtility;

    AbilityStateManager abilityStateManager;

    [Header("Idle behaviour settings")]
    [Tooltip("Untick all above beh settings before ticking idle!")]
    public bool idleBehaviour;

    #region Selective Behaviour Settings

    /// <summary>
    /// Inspector switches for which qualifiers SetBehaviourSettings puts in the selector.
    /// </summary>
    [Header("Selective behaviour settings")]
    public bool movementBehaviour = true;
    public bool attackBehaviour = true;
    public bool heavyAttackBehaviour = true;
    public bool defendBehaviour = true;
    public bool dodgeBehaviour = true;
    public bool grappleBehaviour = true;

    /// <summary>
    /// Copies of the flags as last applied. They start false, so the first
    /// CheckForBehaviourSettingsChange in Start sees a change whenever any flag is on and rebuilds
    /// the selector.
    /// </summary>
    private bool currentMovementBehaviour;
    private bool currentAttackBehaviour;
    private bool currentHeavyAttackBehaviour;
    private bool currentDefendBehaviour;
    private bool currentDodgeBehaviour;
    private bool currentGrappleBehaviour;
    private bool currentIdleBehaviour;
    #endregion
    //Blackboard
    [Header("Relevant GameObjects")]
    public GameObject Target;

    /// <summary>
    /// Start assigns the blackboard's own list objects here, so these lists share contents with the
    /// blackboard instead of holding copies.
    /// </summary>
    [SerializeField]
    public List<GameObject> Actors;

    [SerializeField]
    public List<GameObject> Allies;

    [SerializeField]
    public List<GameObject> Enemies;

    [SerializeField]
    public List<GameObject> BreakableObjects;

    private AIBehaviour previousAIBehaviour;

    /// <summary>
    /// Copied from the blackboard in SurvivalTree to decide which side gets the 0.1 stat bonus.
    /// </summary>
    [Tooltip("Set by the script")]
    public Team advantage;

    [Tooltip("Set by the script")]
    public float enemyStats;

    [Tooltip("Set by the script")]
    public float aiStats;

    /// <summary>
    /// Random roll shared by DefendRoutine and DodgeEXITRoutine.
    /// </summary>
    int loops;
    /// <summary>
    /// Game time of the next flag and stat check; it starts at 0.
    /// </summary>
    private float nextTime;

    /// <summary>
    /// Used in OnTriggerEnter: damagePackage goes to the actor that is hit and damagePackageSelf
    /// goes to this actor.
    /// </summary>
    DamagePackage damagePackageSelf;
    DamagePackage damagePackage;

    /// <summary>
    /// Reused by each MoveRoutine call; NavMesh.CalculatePath overwrites its corners every time.
    /// </summary>
    UnityEngine.AI.NavMeshPath path;

    AIUtility utilityAI;

    #region Brain
    [Header("Brain asset")]
    public Brain brain;

    /// <summary>
    /// The one context passed to utilityAI.Process; scorers read it, and actions reach this
    /// component through its agent field.
    /// </summary>
    TestContext context;

    UtilitySettings timeSettings;

    HighestScoringSelector selector;
    MultiplyAllQualifier multiplyForAttack;
    MultiplyAllQualifier multiplyForDefend;
    MultiplyAllQualifier multiplyForDefendHeavyAttack;
    MultiplyAllQualifier multiplyForDodgeEXIT;
    MultiplyAllQualifier multiplyForDodgeENTER;
    MultiplyAllQualifier multiplyForGrapple;
    MultiplyAllQualifier multiplyForHeavyAttack;
    MultiplyAllQualifier multiplyForWalk;
    MultiplyAllQualifier multiplyForIdle;

    ContextualScorer<TestContext> distanceToEnemy;
    ContextualScorer<TestContext> underAttack;
    ContextualScorer<TestContext> underHeavyAttack;
    ContextualScorer<TestContext> withinAttackRange;
    ContextualScorer<TestContext> opponentExposedCounter;
    ContextualScorer<TestContext> opponentExposedDodge;
    ContextualScorer<TestContext> withinHeavyAttackRange;
    ContextualScorer<TestContext> withinThrowRange;
    ContextualScorer<TestContext> withinDodgeRange;
    ContextualScorer<TestContext> behaviourModeAttack;
    ContextualScorer<TestContext> behaviourModeDefend;
    ContextualScorer<TestContext> behaviourModeGrapple;
    ContextualScorer<TestContext> behaviourModeDodge;
    ContextualScorer<TestContext> behaviourModeHeavy;
    ContextualScorer<TestContext> dummyEvaluator;


    ActionCore heavyAttackAction;

    /// <summary>
    /// A single list instance that SetBehaviourSettings clears and refills, and that is held by the
    /// selector it builds.
    /// </summary>
    List<UtilityQualifier> qualifiersList;

    #endregion

    /// <summary>
    /// Caches the actor's parts from EntityActor. Without an EntityActor on this object,
    /// GetComponent returns null and the member reads below throw.
    /// </summary>
    private void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        actorInput = actorManager.actorInput;
        abilityStateManager = actorManager.abilityStateManager;
        actorRotation = actorManager.actorRotation;
        actorHealth = actorManager.actorHealth;
        blackboard = GetComponentInParent<Blackboard>();
    }

    void Start()
    {
        #region Start actions
        damagePackageSelf = new DamagePackage(this.gameObject, 1, 2, StatusRef.Flinched2);
        damagePackage = new DamagePackage(this.gameObject, 1, 2, StatusRef.Flinched1);
        //Pathfinder
        path = new UnityEngine.AI.NavMeshPath();

        // Needs the blackboard found in Awake; ClosestTarget below then reads Enemies.
        BreakableObjects = blackboard.TreeEntities;
        Actors = blackboard.Actors;
        Enemies = blackboard.Villagers;
        Allies = blackboard.Ashborn;

        // Target is chosen only here; nothing else in this class reassigns it.
        ClosestTarget();
        #endregion
        #region Scorers
        //Scorers
        distanceToEnemy = new DistanceToEnemy();
        underAttack = new UnderAttack();
        underHeavyAttack = new UnderHeavyAttack();
        withinAttackRange = new WithinAttackRange();
        withinDodgeRange = new WithinDodgeRange();
        withinHeavyAttackRange = new WithinHeavyAttackRange();
        withinThrowRange = new WithinThrowRange();
        behaviourModeAttack = new BehaviourModeAttack();
        behaviourModeGrapple = new BehaviourModeGrapple();
        behaviourModeDodge = new BehaviourModeDodge();
        behaviourModeHeavy = new BehaviourModeHeavy();
        opponentExposedDodge = new ExposedOpponentDodge();
        opponentExposedCounter = new ExposedOpponentCounter();
        dummyEvaluator = new DummyEvaluator();
        #endregion
        #region Actions
        //Actions
        heavyAttackAction = new HeavyAttackAction();

        #endregion
        #region Multipliers
        //Multipliers
        multiplyForWalk = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                distanceToEnemy
            },
            action = new MoveAction()
        };

        // Each MultiplyAllQualifier pairs a list of scorers with one action. The same scorer
        // object, such as withinAttackRange, is shared by several qualifiers.
        multiplyForDefendHeavyAttack = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                underHeavyAttack
            },
            action = new DefendAction()
        };

        multiplyForDefend = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                underAttack,
                withinAttackRange
            },
            action = new DefendAction()
        };

        multiplyForAttack = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                withinAttackRange,
                behaviourModeAttack,
                opponentExposedCounter
            },
            action = new AttackAction()
        };

        multiplyForHeavyAttack = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                behaviourModeHeavy,
                withinHeavyAttackRange
            },
            action = heavyAttackAction
        };

        multiplyForDodgeEXIT = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                withinAttackRange,
                behaviourModeDodge,
                opponentExposedDodge
            },
            action = new DodgeEXITAction()
        };

        multiplyForDodgeENTER = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                withinDodgeRange,
                opponentExposedDodge
            },
            action = new DodgeENTERAction()
        };

        multiplyForGrapple = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                withinAttackRange,
                behaviourModeGrapple,
                withinThrowRange
            },
            action = new GrappleAction()
        };

        multiplyForIdle = new MultiplyAllQualifier
        {
            scorers = new List<ContextualScorerCore>
            {
                dummyEvaluator
            },
            action = new StayIdleAction()
        };


        #endregion
        //Selector
        selector = new HighestScoringSelector
        {
            defaultQualifier = multiplyForAttack,

            qualifiers = new List<UtilityQualifier>
            {
                multiplyForWalk,
                multiplyForDefendHeavyAttack,
                multiplyForAttack,
                multiplyForDefend,
                multiplyForDodgeEXIT,
                multiplyForDodgeENTER,
                multiplyForHeavyAttack
            }
        };

        //utility support
        timeSettings = new UtilitySettings
        {
            UpdateIntervalSec = timerSet
        };

        // Created before CheckForBehaviourSettingsChange below fills it. The selector built above
        // holds its own list without the grapple and idle qualifiers, and it is replaced there
        // when any flag is on.
        qualifiersList = new List<UtilityQualifier>();

        //Brain
        brain = new Brain
        {
            root = selector,

            settings = timeSettings
        };

        //AI
        utilityAI = new AIUtility(brain);

        // aIBehaviour holds the inspector value until UpdateContext copies the current mode.
        context = new TestContext
        {
            agent = this,
            aIBehaviour = aiBehaviour
        };
        // With the default flags this rebuilds the selector, brain, utilityAI and context through
        // SetBehaviourSettings, replacing the objects built above.
        CheckForBehaviourSettingsChange();
        // The first decision in Update comes before that frame's UpdateContext.
        UpdateContext();
    }

    /// <summary>
    /// Every routine presses abilities through here. While actorInput.pauseCheck is set, the press
    /// is dropped rather than queued.
    /// </summary>
    public void OnControlledAbility(Ability _ability, bool _holding, float _time)
    {
        if(!actorInput.pauseCheck)
        StartCoroutine(AbilityControl(_ability, _holding, _time));
    }


    #region Abilities
    /// <summary>
    /// Calls OnActivation, sets the held flag that matches the ability's ToString name to _holding,
    /// waits _time seconds, then forces that flag false. Names outside the four cases only get
    /// OnActivation. A tap such as (attack, false, 0.01f) leaves the flag false throughout, while
    /// (defend, true, 1f) holds the block for one second.
    /// </summary>
    public IEnumerator AbilityControl(Ability _ability, bool _holding, float _time)
    {
        _ability.OnActivation();
        Debug.Log(_ability.ToString() + " Invoked! Controlled with holding: " + _holding);
        switch (_ability.ToString())
        {
            case "Attack":
                actorInput.abilityAttackHeld = _holding;
                break;

            case "Defend":
                actorInput.abilityDefendHeld = _holding;
                break;

            case "Interact":
                actorInput.abilityInteractHeld = _holding;
                break;

            case "Dodge":
                actorInput.abilityDodgeHeld = _holding;
                break;
        }

        yield return new WaitForSeconds(_time);

        switch (_ability.ToString())
        {
            case "Attack":
                actorInput.abilityAttackHeld = false;
                break;

            case "Defend":
                actorInput.abilityDefendHeld = false;
                break;

            case "Interact":
                actorInput.abilityInteractHeld = false;
                break;

            case "Dodge":
                actorInput.abilityDodgeHeld = false;
                break;
        }
        Debug.Log(_ability.ToString() + " Released");
    }
    #endregion
    #region GoToAction

    /// <summary>
    /// Follows a NavMesh path to Target one corner at a time by steering actorInput.direction each
    /// frame. The index starts at 1 because corner 0 is the path's start at this actor's position,
    /// and the area mask -1 allows every area.
    /// </summary>
    public IEnumerator MoveRoutine()
    {
        int i = 1;
        NavMesh.CalculatePath(transform.position, Target.transform.position, -1, path);
        report("starting Move routine");

        // No corners means no path was found; the actor is steered straight at the target once,
        // and that direction stays set.
        if (path.corners.Length == 0)
        {
            MoveToTarget(Target.transform.position);
            yield break;
        }

        while (i < path.corners.Length)
        {
            // The corner's height is replaced by the target's, so the steering vector follows the
            // target's level rather than the mesh's.
            MoveToTarget(new Vector3(path.corners[i].x, Target.transform.position.y, path.corners[i].z));
            yield return null;
            // The arrival test uses the full 3D distance to the real corner, within 0.5 units;
            // until it passes, the same corner is steered at every frame.
            if (Vector3.Distance(transform.position, path.corners[i]) <= 0.5f)
            {
                // Stops with no move input once within closeRange of the target; otherwise it
                // moves on to the next corner. After the last corner the final direction stays
                // set.
                if (Vector3.Distance(transform.position, Target.transform.position) <= closeRange)
                {
                    actorInput.direction = -Vector3.zero.normalized * 0f;
                    yield break;
                }
                i++;
            }
        }
    }
    #endregion
    #region HeavyAttackAction
    /// <summary>
    /// Steps back and taps dodge first when closer than 3 units, then holds attack for 2.5 s. After
    /// a 1 s wait it steers and turns toward Target every frame while the actor is Primed or
    /// Charging.
    /// </summary>
    public IEnumerator HeavyRoutine()
    {
        report("starts heavy attack routine");
        if (Vector3.Distance(transform.position, Target.transform.position) < 3)
        {
            MoveToTarget(transform.position - transform.forward);
            report("dodges before heavy attack");
            OnControlledAbility(actorManager.dodge, false, 0.01f);
            yield return new WaitForSeconds(0.2f);
        }

        // Held true, so AbilityControl keeps abilityAttackHeld up for the full 2.5 s.
        OnControlledAbility(actorManager.attack, true, 2.5f);

        yield return new WaitForSeconds(1f);

        while (abilityStateManager.actorState == ActorState.Primed ||
            abilityStateManager.actorState == ActorState.Charging)
        {
            report("turning with heavy attack");
            MoveToTarget(Target.transform.position);
            actorRotation.NewRotation();
            yield return null;
        }
    }
    #endregion


    /// <summary>
    /// Returns the nearest breakable object not above this actor. The first element starts as the
    /// candidate whatever its height; a later one replaces it only when strictly nearer and at or
    /// below this actor's y. The list must be non-empty, since BreakableObjects[0] throws on an
    /// empty list.
    /// </summary>
    public GameObject ClosestEntity()
    {
        GameObject Entity = BreakableObjects[0];
        foreach (GameObject entity in BreakableObjects)
        {
            if ((Vector3.Distance(Entity.transform.position, transform.position) > Vector3.Distance(entity.transform.position, transform.position)) && entity.transform.position.y <= transform.position.y)
            {
                Entity = entity;
            }
        }
        return Entity;
    }
    #region GrappleRoutine
    /// <summary>
    /// With no breakable objects, it taps interact, waits 2 s and taps again. Otherwise it taps
    /// interact, waits 0.5 s, steers and turns toward the nearest breakable object, waits 1 s, then
    /// taps interact again.
    /// </summary>
    public IEnumerator GrappleRoutine()
    {
        if (BreakableObjects == null || BreakableObjects.Count == 0)
        {
            report("no entities to throw at");
            OnControlledAbility(actorManager.interact, true, 0.05f);
            yield return new WaitForSeconds(2f);
            OnControlledAbility(actorManager.interact, true, 0.05f);

        }
        else if (BreakableObjects != null || BreakableObjects.Count != 0)
        {
            GameObject throwTarget = ClosestEntity();
            OnControlledAbility(actorManager.interact, true, 0.05f);
            yield return new WaitForSeconds(0.5f);
            report("closest entity: " + throwTarget);

            MoveToTarget(throwTarget.transform.position);
            actorRotation.NewRotation();

            yield return new WaitForSeconds(1f);
            OnControlledAbility(actorManager.interact, true, 0.05f);

        }
    }
    #endregion

    /// <summary>
    /// One light attack tap; the routine ends in the same frame.
    /// </summary>
    public IEnumerator AttackRoutine()
    {
        report("attacks");
        OnControlledAbility(actorManager.attack, false, 0.01F);
        yield break;
    }

    /// <summary>
    /// Holds defend for one second when the roll is 1 and does nothing on any other roll.
    /// OnControlledAbility returns at once, so both report lines print in the same frame, before
    /// the block ends.
    /// </summary>
    public IEnumerator DefendRoutine()
    {
        loops = Random.Range(1, defendDifficulty);
        if (loops == 1)
        {
            report("defend start");
            OnControlledAbility(actorManager.defend, true, 1f);

            report("defend end");
            yield break;
        }

    }

    /// <summary>
    /// Steers one unit ahead, then taps dodge in the same frame.
    /// </summary>
    public IEnumerator DodgeENTERRoutine()
    {
        report("dodges forward");
        MoveToTarget(transform.position + transform.forward);
        OnControlledAbility(actorManager.dodge, false, 0.01F);
        yield break;
    }

    public IEnumerator DodgeEXITRoutine()
    {
        // The int Random.Range excludes 3, so the roll is 1 (dodge right) or 2 (dodge left).
        loops = Random.Range(1, 3);
        if (loops == 1)
        {
            report("dodges right");
            MoveToTarget(transform.position + transform.right);
            OnControlledAbility(actorManager.dodge, false, 0.01F);
        }
        else if (loops == 2)
        {
            report("dodges left");
            MoveToTarget(transform.position - transform.right);
            OnControlledAbility(actorManager.dodge, false, 0.01F);

        }
        else
        {
            report("dodges backwards");
            MoveToTarget(transform.position - transform.forward);
            OnControlledAbility(actorManager.dodge, false, 0.01F);
        }
        yield break;
    }

    #region AIBehaviour

    /// <summary>
    /// Reads the advantage and both stats from the blackboard and adds 0.1 to this actor's stats
    /// under TeamB or to the target's under TeamA. It then picks a mode and a decision interval:
    /// stats within 0.1 of each other count as even, and 0.4 splits healthy from weak. For example,
    /// aiStats 0.5 and enemyStats 0.55 give StrongYetEven with 1.2 s, while aiStats 0.3 and
    /// enemyStats 0.6 give WeakAndLosing with 0.1 s.
    /// </summary>
    private AIBehaviour SurvivalTree()
    {
        advantage = blackboard.advantage;
        float TeamAdvantage = 0.1f;
        
        //10% stat advantage over enemy depending which team
        if (advantage == Team.TeamB)
        {
            aiStats = blackboard.GetStats(gameObject) + TeamAdvantage;
            enemyStats = blackboard.GetStats(Target);
        }
        else if (advantage == Team.TeamA)
        {
            aiStats = blackboard.GetStats(gameObject);
            enemyStats = blackboard.GetStats(Target) + TeamAdvantage; //add Stats
        }
        else
        {
            aiStats = blackboard.GetStats(gameObject);
            enemyStats = blackboard.GetStats(Target);
        }

        if (aiStats >= 0.4f)
        {
            if (enemyStats <= aiStats + 0.1f && enemyStats >= aiStats - 0.1f)
            {
                report("stat advantage - scenario StrongYetEven");
                aiBehaviour = AIBehaviour.StrongYetEven;
                timerSet = 1.2f;
                return aiBehaviour;
            }
            if (aiStats > enemyStats)
            {
                report("stat advantage - scenario HealthyAndWinning");
                aiBehaviour = AIBehaviour.HealthyAndWinning;
                timerSet = 1.5f;
                return aiBehaviour;
            }
            if (aiStats < enemyStats)
            {
                report("stat advantage - scenario HealthyButLosing");
                aiBehaviour = AIBehaviour.HealthyButLosing;
                timerSet = 0.5f;
                return aiBehaviour;
            }

        }
        else if (aiStats < 0.4f)
        {
            if (enemyStats <= aiStats + 0.1f && enemyStats >= aiStats - 0.1f)
            {
                report("stat advantage - scenario WeakYetEven");
                aiBehaviour = AIBehaviour.WeakYetEven;
                timerSet = 0.7f;
                return aiBehaviour;
            }
            if (aiStats > enemyStats)
            {
                report("stat advantage - scenario UnhealthyButWinning");
                aiBehaviour = AIBehaviour.UnhealthyButWinning;
                timerSet = 0.9f;
                return aiBehaviour;
            }
            if (aiStats < enemyStats)
            {
                report("stat advantage - scenario WeakAndLosing");
                aiBehaviour = AIBehaviour.WeakAndLosing;
                timerSet = 0.1f;
                return aiBehaviour;
            }
        }
        // Reached only when a stat is NaN, since for real numbers one of the tests above always
        // holds; aiBehaviour and timerSet are then left unchanged.
        return AIBehaviour.StrongYetEven;
    }
    #endregion

    //setting target
    private void ClosestTarget()
    {
        // Needs a non-empty Enemies list; keeps the first enemy unless a later one is strictly
        // nearer.
        GameObject Enemy = Enemies[0];
        foreach (GameObject enemy in Enemies)
        {
            if (Vector3.Distance(Enemy.transform.position, transform.position) > Vector3.Distance(enemy.transform.position, transform.position))
            {
                Enemy = enemy;
            }
        }
        Target = Enemy;
        report(Target.name + " is " + name + "'s target");
    }
    
    /// <summary>
    /// Points the input from this actor toward targetMove, scaled by walkingSpeed. For example,
    /// from (0,0,0) toward (3,0,4) at speed 1 the input is (0.6,0,0.8); height differences also
    /// tilt the vector.
    /// </summary>
    public void MoveToTarget(Vector3 targetMove)
    {
        actorInput.direction = -(transform.position - targetMove).normalized * walkingSpeed;
    }

    /// <summary>
    /// Wraps the message in a rich-text colour tag with the object's name for the Unity console.
    /// </summary>
    protected void report(string _s)
    {
        Debug.Log("<color=#3399ff>" + this.gameObject.name + ": " + _s.ToString() + "</color>");
    }

    /// <summary>
    /// Needs Target to carry an AbilityStateManager. Update calls this after Process, so each
    /// decision sees the target as it was on the previous frame.
    /// </summary>
    public void UpdateContext()
    {
        context.Target = Target;

        context.targetActiveAbility = Target.GetComponent<AbilityStateManager>().ActiveAbility;

        context.targetActorState = Target.GetComponent<AbilityStateManager>().actorState;

        context.aIBehaviour = aiBehaviour;

    }

    /// <summary>
    /// Rebuilds only when at least one flag differs from its copy, so the qualifier set changes
    /// once per change rather than every interval.
    /// </summary>
    private void CheckForBehaviourSettingsChange()
    {
        bool isChanged = false;
        if (movementBehaviour != currentMovementBehaviour)
        {
            currentMovementBehaviour = movementBehaviour;
            isChanged = true;
        }
        if (attackBehaviour != currentAttackBehaviour)
        {
            currentAttackBehaviour = attackBehaviour;
            isChanged = true;
        }
        if (heavyAttackBehaviour != currentHeavyAttackBehaviour)
        {
            currentHeavyAttackBehaviour = heavyAttackBehaviour;
            isChanged = true;
        }
        if (dodgeBehaviour != currentDodgeBehaviour)
        {
            currentDodgeBehaviour = dodgeBehaviour;
            isChanged = true;
        }
        if (defendBehaviour != currentDefendBehaviour)
        {
            currentDefendBehaviour = defendBehaviour;
            isChanged = true;
        }
        if (grappleBehaviour != currentGrappleBehaviour)
        {
            currentGrappleBehaviour = grappleBehaviour;
            isChanged = true;
        }
        if (idleBehaviour != currentIdleBehaviour)
        {
            currentIdleBehaviour = idleBehaviour;
            isChanged = true;
        }

        if (isChanged)
        {
            SetBehaviourSettings();
        }
    }

    /// <summary>
    /// Rebuilds the qualifier list in a fixed order, then a selector whose default is the list's
    /// first entry, a Brain and an AIUtility. At least one flag must be true, or qualifiersList[0]
    /// throws. The new context lacks aIBehaviour until the next UpdateContext.
    /// </summary>
    private void SetBehaviourSettings()
    {
        report("changing behaviour settings");
        qualifiersList.Clear();
        if (movementBehaviour)
        {
            qualifiersList.Add(multiplyForWalk);
        }
        if (attackBehaviour)
        {
            qualifiersList.Add(multiplyForAttack);
        }
        if (heavyAttackBehaviour)
        {
            qualifiersList.Add(multiplyForHeavyAttack);
        }
        if (dodgeBehaviour)
        {
            qualifiersList.Add(multiplyForDodgeEXIT);
            qualifiersList.Add(multiplyForDodgeENTER);
        }
        if (defendBehaviour)
        {
            qualifiersList.Add(multiplyForDefend);
            qualifiersList.Add(multiplyForDefendHeavyAttack);
        }
        if (grappleBehaviour)
        {
            qualifiersList.Add(multiplyForGrapple);
        }
        if (idleBehaviour)
        {
            qualifiersList.Add(multiplyForIdle);
        }

        selector = new HighestScoringSelector
        {
            defaultQualifier = qualifiersList[0],
            qualifiers = qualifiersList
        };

        brain = new Brain
        {
            root = selector,

            settings = timeSettings
        };

        utilityAI = new AIUtility(brain);

        context = new TestContext
        {
            agent = this,
        };
    }

    /// <summary>
    /// Damages a TeamB actor it touches while this actor moves faster than 5 units per second with
    /// Captured as its active ability, and damages itself as well. Needs a Rigidbody here and an
    /// EntityActor on the other object.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.tag == "Actor")
            if((gameObject.GetComponent<Rigidbody>().velocity.magnitude > 5 && collision.gameObject.GetComponent<EntityActor>().team == Team.TeamB)
                && abilityStateManager.ActiveAbility?.ToString() == ("Captured"))
            {
                collision.gameObject.GetComponent<EntityActor>().actorHealth.DamageRequest(damagePackage);
                actorManager.actorHealth.DamageRequest(damagePackageSelf);
            } 
    }

    /// <summary>
    /// Each frame, in order: apply or lift dormancy, rebuild the Brain if timerSet changed, decide
    /// when ready, run the interval checks, refresh the context, then shut down if downed.
    /// </summary>
    void Update()
    {
        //Crowd control immunity
        if (isDormant)
        {
            movementBehaviour = false;
            attackBehaviour = false;
            heavyAttackBehaviour = false;
            defendBehaviour = false;
            dodgeBehaviour = false;
            grappleBehaviour = false;
            idleBehaviour = true;
            wasDormant = true;
            // Idle stands still: the move input a dodge or move left behind is cleared.
            actorInput.direction = Vector3.zero;
        }
        else if (!isDormant && wasDormant)
        {
            movementBehaviour = true;
            attackBehaviour = true;
            heavyAttackBehaviour = true;
            defendBehaviour = true;
            dodgeBehaviour = true;
            grappleBehaviour = true;
            idleBehaviour = false;
            wasDormant = false;
        }

        //Checking for updates in utilityAI interval
        if (brain.settings.UpdateIntervalSec != timerSet)
        {
            // A timerSet set by SurvivalTree reaches the AI here on the next frame; the current
            // selector is kept.
            timeSettings = new UtilitySettings
            {
                UpdateIntervalSec = timerSet
            };
            brain = new Brain
            {
                root = selector,
                settings = timeSettings
            };
            utilityAI = new AIUtility(brain);
        }
        // No new action starts in any other state, but routines already started keep running.
        if (abilityStateManager.actorState == ActorState.Combo || abilityStateManager.actorState == ActorState.Ready)
        {
            utilityAI.Process(context);
        }

        //UPDATING BEHAVIOUR BASED ON STATS
        if (Time.time >= nextTime)
        {
            CheckForBehaviourSettingsChange();
            SurvivalTree();
            // nextTime rises by interval from 0, so checks follow whole seconds of game time
            // rather than the time of the last check.
            nextTime += interval;
        }
        UpdateContext();

        //Disable AI when downed
        if (actorManager.statusDowned == abilityStateManager.ActiveAbility)
        {
            // Disabling the component stops Update, so no further decisions or checks run;
            // coroutines already started keep running, as disabling a MonoBehaviour does not stop
            // them.
            enabled = false;
            GetComponent<NavMeshObstacle>().enabled = true;
            actorManager.healthUITargetPos.position = new Vector3(actorManager.healthUITargetPos.position.x,1000, actorManager.healthUITargetPos.position.z);
        }
    }
}
#region AIActions
/// <summary>
/// Each action class only starts the matching routine on the agent. Stop does nothing, so a started
/// routine runs to its own end.
/// </summary>
public class MoveAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.MoveRoutine());
    }
    public override void Stop(TestContext test) { }
}

public class AttackAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.AttackRoutine());
    }
    public override void Stop(TestContext test) { }
}

public class HeavyAttackAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.HeavyRoutine());
    }

    public override void Stop(TestContext test) { }
}

public class DefendAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.DefendRoutine());
    }
    public override void Stop(TestContext test) { }
}

public class DodgeEXITAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.DodgeEXITRoutine());
    }
    public override void Stop(TestContext test) { }
}

public class DodgeENTERAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.DodgeENTERRoutine());
    }
    public override void Stop(TestContext test) { }
}

public class GrappleAction : Action<TestContext>
{
    public override void Execute(TestContext test)
    {
        test.agent.StartCoroutine(test.agent.GrappleRoutine());
    }

    public override void Stop(TestContext test) { }
}

/// <summary>
/// Does nothing, so choosing idle leaves the input as it was; Update clears the direction while
/// dormant.
/// </summary>
public class StayIdleAction : Action<TestContext>
{
    public override void Execute(TestContext test) {  }

    public override void Stop(TestContext test) { }
}
#endregion

#region DummyEvaluator
/// <summary>
/// Returns a constant 0.5 whatever the context; it is the idle qualifier's only scorer.
/// </summary>
public class DummyEvaluator : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext node)
    {
        return 0.5f;
    }
}
#endregion
