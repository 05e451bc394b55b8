/*
 * Base class for an actor's abilities. The constructor caches the actor's components from its
 * EntityActor. Each state hook (OnActivation, OnPreparing, OnExecuting, OnCombo, OnRecovery and
 * the heavy-attack hooks) sets Animator triggers and bools for one phase. A subclass hook usually
 * calls the base hook, then asks the shared AbilityStateManager for the next phase through
 * TimedStateChange or ImmediateStateChange. ActivationCheck claims the state manager by setting
 * ActiveAbility, and DefenceCheck is the path by which incoming damage reaches actorHealth, so
 * subclasses can intercept it.
 */
using UnityEngine;

public abstract class Ability
{
    protected Vector3 abilityDirection;
    public bool alternate;
    public int comboCount;
    protected AbilityStateManager abilityStateManager;
    protected EntityActor actorManager;
    protected GameObject actor;
    protected Animator animator;
    protected AttackCollider attackCollider;
    [SerializeField]
    public DamagePackage damagePackage;
    public ExpressionController expressionController;


    /// <summary>
    /// Static, so all abilities share one reference; every constructor reassigns it from
    /// Camera.main, so a main camera must exist whenever an ability is built.
    /// </summary>
    public static CameraManager cameraManager;

    [HideInInspector]
    public ActorStatusRingManager statusRingManager;
    [HideInInspector]
    public HeavyArrowStatus heavyArrowStatus;
    /// <summary>
    /// Cleared in OnActivation and set by the first OnRecovery call, so on repeated OnRecovery
    /// calls ResetAnimTriggers runs once per use, not on every call.
    /// </summary>
    protected  bool triggersReset;
    [HideInInspector]
    public float impactFreezeLength = .15f;

    protected ActorData actorData;

    public Ability(EntityActor _actorManager)
    {
        actorManager = _actorManager;
        cameraManager = Camera.main.GetComponent<CameraManager>();
        actor = actorManager.gameObject;
        actorData = actorManager.actorData;
        abilityStateManager = actorManager.abilityStateManager;
        animator = actorManager.animator;
        attackCollider = actorManager.attackCollider;
        statusRingManager = actorManager.statusRingManager;
        heavyArrowStatus = actorManager.heavyArrowStatus;
        // Only human actors look up an ExpressionController; for other actors the field stays
        // null.
        if (actorManager.Human)
        {
            expressionController = actorManager.gameObject.GetComponentInChildren<ExpressionController>();
        }
        triggersReset = false;
        // Default package for this actor with zero values and no status; AbilityDefend replaces it
        // in its own constructor.
        damagePackage = new DamagePackage(actor, 0, 0, StatusRef.None);    
    }

    /// <summary>
    /// Sends the hit straight to health and skips any DefenceCheck override; overrides call this
    /// when they do not block.
    /// </summary>
    public void AbstractDefenceCheck(DamagePackage _damagePackage)
    {
        actorManager.actorHealth.OnDamage(_damagePackage);
    }


    public virtual void DefenceCheck(DamagePackage _damagePackage)
    {
        AbstractDefenceCheck(_damagePackage);
    }

    /// <summary>
    /// With no arguments this requests Combo with a 0.3 timer; the timing itself is handled by
    /// AbilityStateManager.
    /// </summary>
    public void TimedStateChange(ActorState _setState = ActorState.Combo, float _setTimer = .3f)
    {
         abilityStateManager.TimedStateChange(_setState, _setTimer);
    }

    public void ImmediateStateChange(ActorState _setState = ActorState.Executing, float _setTimer = .3f)
    {
        abilityStateManager.ImmediateStateChange(_setState, _setTimer);
    }

    public virtual bool ActivationCheck()
    {
        var actorState = abilityStateManager.actorState;
        if (actorState == ActorState.Ready || actorState == ActorState.Combo) // Top part of hierchery - instant usage 
        {
            // Claiming ActiveAbility here is what AlternationCheck later compares against.
            abilityStateManager.ActiveAbility = this;
            return true;
        }
        return false;
    }

    public virtual void AlternationCheck()
    {

        // A press while in Combo with this ability active flips alternate and advances the chain;
        // anything else restarts it. Example for AbilityAttack: three quick presses give
        // comboCount 0, 1, 2 and alternate false, true, false.
        if(abilityStateManager.actorState == ActorState.Combo && abilityStateManager.ActiveAbility == this)
        {
            alternate = !alternate;
            comboCount++;
            Debug.Log(actor.name + ": Alternate Mode");
        }
        else 
        {
            alternate = false;
            comboCount = 0;
        }
        // Written after both branches so the animator's ComboCount always matches comboCount.
        animator.SetInteger("ComboCount", comboCount);
    }

    public virtual void OnActivation()
    {
        // heavyArrowStatus is reset under the same null check, so it has to be set whenever
        // statusRingManager is.
        if (statusRingManager != null)
        {
            statusRingManager.ResetPosition();
            heavyArrowStatus.ResetPosition();
        }

        // Clears triggers left by an earlier ability before Ready fires; clearing triggersReset
        // lets OnRecovery clear them once more for this use.
        ResetAnimTriggers();
        triggersReset = false;
        animator.SetFloat("Forward", 0);
        animator.SetFloat("Right", 0);
        animator.SetBool("Alternate", alternate);
        animator.SetTrigger("Ready");
        animator.ResetTrigger("Reset");
        animator.speed = 1;
    }
    public virtual void OnPreparing()
    {
        animator.ResetTrigger("Ready");
        animator.SetBool("Primed", false);
        animator.SetTrigger("Preparing");
    }
    public virtual void OnExecuting()
    {
        animator.SetBool("Primed", false);
        animator.SetTrigger("Executing");
    }

    // AbilityHeavy Specific - could be individual classes?

    public virtual void OnCharging()
    {
        animator.SetTrigger("PrepPrimed");
    }

    public virtual void OnPrimed()
    {
        animator.SetBool("Primed", true);
    }

    public virtual void OnPreparingHeavy()
    {
        animator.SetBool("Primed", false);
        animator.SetTrigger("PrepHeavy");
    }
    public virtual void OnExeHeavy()
    {
        animator.SetTrigger("ExeHeavy");
    }
    public virtual void OnCombo()
    {
        animator.SetTrigger("Combo");
    }
    public virtual void OnRecovery()
    {
        // comboCount returns to 0 so the next activation starts a new chain. On the first call,
        // Recovering is set again after the reset so the reset does not cancel it.
        animator.SetTrigger("Recovering");
        comboCount = 0;
        animator.SetInteger("ComboCount", comboCount);
        if (!triggersReset) // Triggers are reset once anim plays without being cancelled earlier.
        {
            ResetAnimTriggers();
            animator.SetTrigger("Recovering");            
            triggersReset = true;
        }
        if (abilityStateManager.FinalFrameTimeCheck()) // Triggers aren't reset if anim is cancelled by dodge
        {
            animator.ResetTrigger("Recovering");
        }
    }

    /// <summary>
    /// FinalFrame and FirstFrame wrap the state manager's frame checks so subclasses can ask about
    /// frame position.
    /// </summary>
    protected bool FinalFrame()
    {
        if (abilityStateManager.FinalFrameTimeCheck())
        {
            return true;
        }
        else 
        { return false; }
    }

    protected bool FirstFrame()
    {
        if (abilityStateManager.FirstFrameCheck())
        {
            return true;
        }
        else
        { return false; }
    }

    /// <summary>
    /// Reach divided by speed, e.g. reach 3 at speed 6 gives 0.5; a zero speed yields infinity, or
    /// NaN when reach is also zero.
    /// </summary>
    float GetMovementDuration(float _reach, float _speed)
    {
        float newMoveDuration = _reach / _speed;
        return newMoveDuration;
    }

    public void TimedAbiiltySwap(Ability _ability)
    {

        // Swaps only after the current state's duration has passed on the StateClock, e.g.
        // startTime 2.0 and stateDuration 0.5 allow it from time 2.5. ActiveAbility is cleared
        // before the new ability's OnActivation, which claims it again if its ActivationCheck
        // passes.
        if (StateClock.instance.GetTime() >= abilityStateManager.startTime + abilityStateManager.stateDuration)
        {
            Debug.Log("TimedAbilitySwap from " + this + " to " + _ability);
            abilityStateManager.ActiveAbility = null;
            _ability.OnActivation();
        }
    }

    /// <summary>
    /// Clears each trigger the base hooks set, plus the Primed bool.
    /// </summary>
    protected void ResetAnimTriggers()
    {
        animator.ResetTrigger("Ready");
        animator.ResetTrigger("Preparing");
        animator.ResetTrigger("Executing");
        animator.ResetTrigger("Recovering");
        animator.ResetTrigger("Combo");
        animator.ResetTrigger("PrepPrimed");
        animator.ResetTrigger("PrepHeavy");
        animator.ResetTrigger("ExeHeavy");
        animator.SetBool("Primed", false);
    }
}
