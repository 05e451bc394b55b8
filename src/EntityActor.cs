using UnityEngine;

/// <summary>
/// The actor's central component, and the first on its root: in Awake it gathers the actor's
/// components and builds its plain parts (input, health, movement, rotation, targeting and the
/// abilities), so that the other scripts on the actor can read them in their own Awake. It drives
/// the parts that have no other driver.
/// </summary>
public class EntityActor : Entity
{
    public Team team;
    public bool Human;
    public ActorData actorData;
    public Transform healthUITargetPos;

    public AbilityStateManager abilityStateManager;
    public Rigidbody RB;
    public ActorAnimationEvents actorAnimEvents;
    public Animator animator;
    public AttackCollider attackCollider;
    public ActorStatusRingManager statusRingManager;
    public HeavyArrowStatus heavyArrowStatus;

    public ActorInput actorInput;
    public ActorHealth actorHealth;
    public ActorMovement actorMovement;
    public ActorRotation actorRotation;
    public ActorTargeting actorTargeting;

    public AbilityAttack attack;
    public AbilityHeavyAttack heavyAttack;
    public AbilityDodge dodge;
    public AbilityQuickAttack dodgeAttack;
    public AbilityDefend defend;
    public AbilityInteract interact;
    public StatusFlinched statusFlinched;
    public StatusExposed statusExposed;
    public StatusCaptured statusCaptured;
    public StatusDowned statusDowned;

    public Ability activeAbility => abilityStateManager.ActiveAbility;

    protected override void Awake()
    {
        base.Awake();
        abilityStateManager = GetComponent<AbilityStateManager>();
        RB = GetComponent<Rigidbody>();
        actorAnimEvents = GetComponent<ActorAnimationEvents>();
        animator = GetComponentInChildren<Animator>();
        attackCollider = GetComponentInChildren<AttackCollider>();
        statusRingManager = GetComponentInChildren<ActorStatusRingManager>();
        heavyArrowStatus = GetComponentInChildren<HeavyArrowStatus>();

        // Each part's constructor reads the components above; the abilities also read the parts.
        actorInput = new ActorInput(this);
        actorInput.human = Human;
        actorHealth = new ActorHealth(this);
        actorMovement = new ActorMovement(this);
        actorRotation = new ActorRotation(this);
        actorTargeting = new ActorTargeting(this);

        attack = new AbilityAttack(this);
        heavyAttack = new AbilityHeavyAttack(this);
        dodge = new AbilityDodge(this);
        dodgeAttack = new AbilityQuickAttack(this);
        defend = new AbilityDefend(this);
        interact = new AbilityInteract(this);
        statusFlinched = new StatusFlinched(this);
        statusExposed = new StatusExposed(this);
        statusCaptured = new StatusCaptured(this);
        statusDowned = new StatusDowned(this);
    }

    public bool isDead()
    {
        return actorHealth.health <= 0;
    }

    void Update()
    {
        actorTargeting.TargettingUpdate();
    }

    void LateUpdate()
    {
        actorHealth.LateUpdateCheck();
    }

    void FixedUpdate()
    {
        actorMovement.GravityCheck();
    }
}
