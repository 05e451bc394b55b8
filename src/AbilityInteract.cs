/*
 * Implements a grab. Preparing lunges forward and, on its last tick, captures the current target
 * if its defence collider is in range of the attack collider. While Primed, the captor keeps
 * applying the capture package and moves slowly. Once the interact button has been released, it
 * picks a follow-up from the held inputs: dodge lets go into Combo, attack hits, defend spins the
 * captive, and a fresh interact press kicks it away. Executing carries out the chosen action, then
 * either returns to Primed or ends through Recovering. The grab also ends as soon as the captive's
 * active ability is no longer its captured status.
 */
using UnityEngine;

public class AbilityInteract : Ability
{
    bool triggerSet;
    /// <summary>
    /// Loaded only for the Hit follow-up; damagePackage is swapped back in on the hit's final tick.
    /// </summary>
    [SerializeField] private DamagePackage attackDamagePackage;
    /// <summary>
    /// Starts as the actor itself, and a Target equal to the actor skips the capture attempt.
    /// </summary>
    private GameObject Target;
    /// <summary>
    /// Set when a capture lands, and cleared on activation and on the dodge release.
    /// </summary>
    public bool toggle;
    /// <summary>
    /// Latched by HoldReleaseCheck and cleared only on activation, so follow-ups need the interact
    /// button to have been let go at least once since the grab began.
    /// </summary>
    public bool holdReleased;

    private enum ExecutingAction
    {
        None,
        Hit,
        Kick,
        Turn,
        Cancel
    }
    /// <summary>
    /// Chosen in OnPrimed and read by OnExecuting; None falls through to Recovering.
    /// </summary>
    private ExecutingAction exeAction;
    
    
    public AbilityInteract(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
        Target = actor;
        damagePackage = new DamagePackage(this.actor, 0, StatusRef.Captured);
        attackDamagePackage = new DamagePackage(this.actor, 0, StatusRef.Captured);
    }

    public override void OnActivation()
    {
        if (ActivationCheck())
        {
            Target = actor;
            Debug.Log(this);
            holdReleased = false;
            if (attackCollider)
            {
                attackCollider.ResetDamagePackage();
            }
            else
            {
                Debug.Log("No Attack collider?");
            }

            animator.SetTrigger("Interact");
            base.OnActivation();
            ImmediateStateChange(ActorState.Preparing, actorData.abilityInteract_prepTime);
        }

        // Cleared whether or not the activation check passed.
        toggle = false;
    }

    public void HoldReleaseCheck()
    {
        if (actorManager.actorInput.abilityInteractHeld == false)
        {
            if (holdReleased == false)
            {
                holdReleased = true;
                Debug.Log("Grapple button released");
            }
        }
    }
    
    public override void OnPreparing()
    {
        base.OnPreparing();
        // Re-read from the targeting volume on every preparing tick, so the capture tests whatever
        // the volume holds on the last tick.
        Target = actorManager.actorTargeting.Target;
        // A velocity change along the facing on each tick gives the lunge.
        actorManager.RB.AddForce(
            (actor.transform.forward * actorData.movement_baseSpeed),
            ForceMode.VelocityChange);
            
        
        if (FinalFrame())
        {
            if (Target != actor)
            {
                attackCollider.LoadPackage(damagePackage);
                Collider c = Target.transform.Find("Defence Collider").GetComponent<Collider>();
                if (attackCollider.DefenceColliderInRange(c))
                {
                    // A successful capture triggers a 0.1 second impact freeze and moves straight
                    // to Primed.
                    GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(0.1f);
                    Debug.Log(actor.name + " has captured " + Target);
                    toggle = true;
                    ImmediateStateChange(ActorState.Primed, actorData.abilityInteract_primeTime);
                }
            }
        }
        // After a capture, the immediate change has just reset the start time, so this timed
        // change does nothing unless primeTime is zero or less. Without a capture, it ends the
        // grab once the preparation time is up.
        TimedStateChange(ActorState.Recovering);
        Debug.Log("No target for grapple");
    }
    
    public override void OnPrimed()
    {
        base.OnPrimed();
        // Pushed on every tick the grab lasts, not only at capture.
        attackCollider.PushDamagePackage();
        actorManager.actorMovement.Movement(actorManager.actorInput.direction,
            actorManager.actorMovement.currentSpeed * actorData.abilityInteract_movementSpeedModifier);
        actorManager.actorRotation.currentRotationSpeed = actorData.rotation_movementRotationSpeed
                                                          * actorData.abilityInteract_turningSpeedModifier;
        actorManager.actorRotation.targetLocking = false;
        actorManager.actorRotation.NewRotation();
        HoldReleaseCheck();
        // Once the captive's active ability is not its captured status, the grab ends through
        // Recovering.
        if (Target.GetComponent<AbilityStateManager>().ActiveAbility != Target.GetComponent<EntityActor>().statusCaptured)
        {
            ImmediateStateChange(ActorState.Recovering, actorData.abilityInteract_recoveryTime);
        }
        else
        {
            // Inputs are tested in a fixed priority: dodge, attack, defend, then interact. With
            // none held, the grab simply continues.
            if (holdReleased)
            {
                if (actorManager.actorInput.abilityDodgeHeld)
                {
                    exeAction = ExecutingAction.Cancel;
                    // Letting go: the captive recovers once toggle is off, and the hit list is
                    // cleared as OnRecovery does, so the same foe can be grabbed again.
                    toggle = false;
                    attackCollider.ResetAttackCollider();
                    ImmediateStateChange(ActorState.Combo, actorData.abilityInteract_comboTime);
                }
                else if (actorManager.actorInput.abilityAttackHeld)
                {
                    exeAction = ExecutingAction.Hit;
                    attackCollider.ResetDamagePackage();
                    attackCollider.LoadPackage(attackDamagePackage);
                    ImmediateStateChange(ActorState.Executing, actorData.abilityInteract_exeTime);
                }
                else if (actorManager.actorInput.abilityDefendHeld)
                {
                    exeAction = ExecutingAction.Turn;
                    // Torque about the captive's local x axis scales with horizontal input, so an
                    // input x of 0.5 gives 5.
                    Target.GetComponent<Rigidbody>().AddRelativeTorque(
                        new Vector3(actorManager.actorInput.direction.x * 10,0,0),
                        ForceMode.Force);
                    ImmediateStateChange(ActorState.Executing, actorData.abilityInteract_exeTime);
                }
                else if (actorManager.actorInput.abilityInteractHeld)
                {
                    // Since holdReleased is already set, reaching this branch means interact was
                    // pressed again after being released.
                    exeAction = ExecutingAction.Kick;
                    ImmediateStateChange(ActorState.Executing, actorData.abilityInteract_exeTime);
                }
            }
        }
    }

    public override void OnExecuting()
    {
        base.OnExecuting();
        switch (exeAction)
        {
            case ExecutingAction.Hit:
                // The hit swaps in attackDamagePackage for its duration and restores the capture
                // package on its final tick, before the timed return to Primed.
                if (FirstFrame())
                {
                    animator.SetTrigger("attack");
                }
                Debug.Log("interact attacking");
                attackCollider.PushDamagePackage();
                if (FinalFrame())
                {
                    attackCollider.ResetDamagePackage();
                    attackCollider.LoadPackage(damagePackage);
                }
                TimedStateChange(ActorState.Primed);
                break;
            case ExecutingAction.Kick:
                if (FirstFrame())
                {
                    animator.SetTrigger("Interact");
                }
                // Clears the collider's loaded flag, then the captive is pushed along the captor's
                // facing on every tick of the kick.
                attackCollider.packageLoaded = false;
                Target.GetComponent<Rigidbody>().AddForce(actor.transform.forward * actorData.abilityInteract_pushForce,
                    ForceMode.VelocityChange);
                TimedStateChange(ActorState.Recovering);
                break;
            case ExecutingAction.Turn:
                // Turn already applied its torque in OnPrimed, so here it only returns to Primed.
                ImmediateStateChange(ActorState.Primed);
                break;
            case ExecutingAction.Cancel:
                ImmediateStateChange(ActorState.Combo);
                break;
            default:
                ImmediateStateChange(ActorState.Recovering);
                break;
        }
    }

    public override void OnRecovery()
    {
        attackCollider.ResetAttackCollider();
        actorManager.actorRotation.currentRotationSpeed = actorData.rotation_movementRotationSpeed;
        actorManager.actorRotation.targetLocking = true;
        actorManager.actorRotation.NewRotation();
        animator.ResetTrigger("Interact");
        triggerSet = false;
        base.OnRecovery();
        // Ready is entered with the default duration, which also clears the active ability.
        TimedStateChange(ActorState.Ready);
    }
    public override void OnCombo()
    {
        base.OnCombo();
        // On entry the captor gets a backward velocity change, then a continuous backward force
        // every tick until comboTime has passed.
        if (FirstFrame())
        {
            animator.SetTrigger("Combo");
            actorManager.RB.AddForce(-actor.transform.forward * actorData.abilityInteract_pushForce, ForceMode.VelocityChange);
        }
        actorManager.RB.AddForce(-actor.transform.forward * actorData.abilityInteract_pushForce,
            ForceMode.Force);
        TimedStateChange(ActorState.Ready, actorData.abilityInteract_comboTime);
    }
    public override string ToString()
    {
        return "Interact";
    }
} 
