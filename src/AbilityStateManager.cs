/*
 * Holds each actor's ability state machine: the current ActorState, the active Ability and the
 * timing of the current state, measured on StateClock. On every physics tick, FixedUpdate
 * dispatches to the active ability's handler for that state. Abilities move the machine on through
 * TimedStateChange, which waits out the current duration, or ImmediateStateChange, which does not,
 * and the duration passed with a change belongs to the state being entered. Entering Ready drops
 * the active ability and resets the animator. AttackPackage is the serialized timing, force,
 * damage and sprite placement data for one attack.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackPackage
{
    public float prepTime;
    public float exeTime;
    public float comboTime;
    public float recoveryTime;
    public float lungeForce;

    [SerializeField] public DamagePackage damagePackage;
    public float xOffset;
    public float yOffset;
    public float scale;
    public Vector3 rotation;
}

public class AbilityStateManager : MonoBehaviour
{
    //This script is for managing controlling the current ability being used.
    
    //When an actor performs an ability, make sure the current ability state is recorded here
    [SerializeField] public ActorState actorState = ActorState.Ready;
    EntityActor actorManager;

    // The empty ability. When it is active, no ability is being performed.
    Ability emptyAbility;



    //The currently active Ability
    [Header("Active Ability")]
    public Ability ActiveAbility;

    /// <summary>
    /// Set on every state change and by FinalFrameTimeCheck; FirstFrameCheck consumes it so that
    /// first-tick work runs once.
    /// </summary>
    [HideInInspector] public bool firstFrame = true;
    
    /// <summary>
    /// Set by the change that entered the current state. With startTime 2.0 and duration 0.5, the
    /// state can end at clock time 2.5.
    /// </summary>
    [SerializeField] public float stateDuration;
    [SerializeField] public float startTime;

    private GameObject timingStar;

    void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        // Null stands for no ability, and ActiveAbility is reset to it whenever Ready is entered.
        emptyAbility = null;
    }

    // Changes the ability state once the current state's duration has elapsed
    public void TimedStateChange(ActorState _s = ActorState.Ready, float _t = 0.01f)
    {
        // Handlers call this every tick; it does nothing until the clock reaches startTime plus
        // stateDuration.
        if (StateClock.instance.GetTime() >= (startTime + stateDuration))
        {
            actorState = _s;
            firstFrame = true;
            startTime = StateClock.instance.GetTime();
            stateDuration = _t;
            if (_s == ActorState.Ready)
            {
                actorManager.animator.ResetTrigger("Combo");
            
                ActiveAbility = emptyAbility;
                actorManager.animator.SetTrigger("Reset");
            }
        }
        
    }
    public void ImmediateStateChange(ActorState _s = ActorState.Ready, float _t = 0.01f)
    {
        actorState = _s;
        firstFrame = true;
        startTime = StateClock.instance.GetTime();
        stateDuration = _t;
        // Same entry rules as the timed change, applied at once regardless of how long the current
        // state has run.
        if (_s == ActorState.Ready)
        {
            actorManager.animator.ResetTrigger("Combo");
            
            ActiveAbility = emptyAbility;
            actorManager.animator.SetTrigger("Reset");
        }
        
    }

    public bool FirstFrameCheck()
    {
        if (firstFrame == true)
        {
            firstFrame = false;
            return true;
        }
        return false;
    }
    
    public bool FinalFrameTimeCheck()
    {
        if ( (StateClock.instance.GetTime() >= (startTime + stateDuration)) == true)
        {
            // Re-arms firstFrame, so a FirstFrameCheck made after the state's time is up returns
            // true again.
            firstFrame = true;
            return true; 
        }
        return false; 
    }

    void SwitchState()
    {
        switch (actorState)
        {
            case ActorState.Ready:
                // Ready is handled here rather than by an ability, with plain movement and turning
                // at base speed.
                actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorManager.actorData.movement_baseSpeed);
                actorManager.actorRotation.NewRotation();
                break;
            case ActorState.Preparing:

                // Every case below calls ActiveAbility directly, so an ability must be set before
                // the state leaves Ready.
                ActiveAbility.OnPreparing();

                break;
            case ActorState.Charging:
                ActiveAbility.OnCharging();
                break;
            case ActorState.Primed:
                ActiveAbility.OnPrimed();
                break;
            case ActorState.Executing:
                ActiveAbility.OnExecuting();
                break;
            case ActorState.PrepHeavy:
                ActiveAbility.OnPreparingHeavy();
                break;
            case ActorState.ExeHeavy:
                ActiveAbility.OnExeHeavy();
                break;
            case ActorState.Recovering:

                ActiveAbility.OnRecovery();

                break;
            case ActorState.Combo:
                // The timing star is spawned on the first Combo tick and destroyed once the combo
                // time has run out.
                if (FirstFrameCheck())
                {
                    timingStar = SpriteEffectCreator.instance.CreateSpriteEffectReturnGameobject("TimingStar", transform.position + new Vector3(0.25f,1,0), Quaternion.identity, new Vector3(1,1,1)* 0.125f, gameObject);
                }

                if (FinalFrameTimeCheck())
                {
                    Destroy(timingStar);
                    timingStar = null;
                }
                actorManager.actorRotation.NewRotation();
                ActiveAbility.OnCombo();

                break;
            default:
                // Any state without a case here falls back to Ready directly, without the Ready
                // entry resets.
                actorState = ActorState.Ready;
                break;
        }
    }
    private void FixedUpdate()
    {
        SwitchState();
    }
} 
