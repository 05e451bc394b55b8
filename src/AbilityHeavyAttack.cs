/*
 * Drives a charged heavy attack as a chain of ability states. Activation takes the state manager
 * from Ready or Combo into Charging, and holding the attack input carries it on to Primed.
 * Releasing the input runs through Preparing and Executing, then Recovering returns to Ready. Each
 * On* method is called once per physics tick while its state is current, so any work outside a
 * first-frame check repeats every tick. The calls share heavyDestination, which Primed writes and
 * Executing logs, and the attack collider's damage package, which is loaded on the first executing
 * tick and pushed on every executing tick.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class AbilityHeavyAttack : Ability
{
    [SerializeField]
    public bool givePenalty;

    /// <summary>
    /// Recomputed on every Primed tick; while the button is held, the arrow marker is moved to it.
    /// </summary>
    private Vector3 heavyDestination;
    [SerializeField] private AttackPackage attackPackage;

    public AbilityHeavyAttack(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
        heavyArrowStatus = actorManager.heavyArrowStatus;
        attackPackage = actorData.abilityHeavyAttack_attackPackage;
        // Built once here and reused for every swing, with its push force taken from the actor
        // data.
        damagePackage = new DamagePackage(actor, actorData.abilityHeavyAttack_pushForce, 3, StatusRef.Flinched3);
        givePenalty = false;
    }

    /// <summary>
    /// Claims the state manager only from Ready or Combo, and only if this ability is not already
    /// active, so repeated presses during the attack are ignored. A true result has already made
    /// this the ActiveAbility.
    /// </summary>
    public override bool ActivationCheck()
    {
        ActorState state = abilityStateManager.actorState;
        if (state == ActorState.Ready || state == ActorState.Combo)
        {
            if (abilityStateManager.ActiveAbility != this)
            {
                abilityStateManager.ActiveAbility = this;
                return true;
            }
        }
        return false;
    }
    
    public override void OnActivation()
    {
        if (ActivationCheck())
        {
            if (attackCollider)
            {
                attackCollider.ResetDamagePackage();
            }
            else
            {
                Debug.Log("No Attack collider?");
            }
            base.OnActivation();
            animator.SetTrigger("PrepHeavy");
            // Turning is slowed while charging: with a modifier of 0.5 and a movement rotation
            // speed of 10, the actor turns at 5 until OnRecovery restores the base speed.
            actorManager.actorRotation.currentRotationSpeed = actorData.rotation_movementRotationSpeed * actorData.abilityHeavyAttack_chargingRotationModifier;
            ImmediateStateChange(ActorState.Charging, actorData.abilityHeavyAttack_chargeTime);
        }
    }
    
    public override void OnCharging()
    {
        base.OnCharging();
        // HoldCheck refreshes holdNotBroken. Letting go during the charge drops straight back to
        // Ready, with no attack.
        actorManager.attack.HoldCheck();
        if (actorManager.attack.holdNotBroken == true)
        {
            actorManager.actorRotation.NewRotation();
            // Once the charge time has elapsed, the flag is cleared in the same tick that the
            // timed change below moves the state to Primed.
            if (abilityStateManager.FinalFrameTimeCheck())
            {
                actorManager.attack.holdNotBroken = false;
            }
            TimedStateChange(ActorState.Primed);
        }
        else
        {
            ImmediateStateChange(ActorState.Ready, 0.3f);
        }
    }
    
    public override void OnPrimed()
    {
        base.OnPrimed();
        
        // The destination sits prepReach minus 1.3 units along the facing, so a prepReach of 3
        // puts it 1.7 units ahead.
        heavyDestination = this.actor.transform.position + (actor.transform.forward * (actorData.abilityHeavyAttack_prepReach - 1.3f));
        
        // Primed has no timed exit. It lasts as long as the attack input is held, with slowed
        // movement and free turning for aiming.
        if (actorManager.actorInput.abilityAttackHeld == true)
        {
            actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorManager.actorMovement.currentSpeed * actorData.abilityHeavyAttack_primedSpeedModifier);
            actorManager.actorRotation.targetLocking = false;
            actorManager.actorRotation.currentRotationSpeed = actorData.abilityHeavyAttack_primedRotationSpeed;
            actorManager.actorRotation.NewRotation();
            if (statusRingManager != null)
            {
                heavyArrowStatus.MoveArrow(heavyDestination);
            }
        }
        else
        {
            // Releasing is what launches the attack; the penalty flag is raised only while health
            // is above 1.
            if (actorManager.actorHealth.health > 1)
            {
                givePenalty = true;
            }
            ImmediateStateChange(ActorState.Preparing, actorData.abilityHeavyAttack_prepTime);
        }
    }
    
    public override void OnPreparing()
    {
        base.OnPreparing();
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud",
            (actor.transform.position) + (actor.transform.forward * 0.2f)  + new Vector3(0,0.1f,0) + (-abilityDirection * 0.1f), new Quaternion(0,0,0,0), new Vector3(1,1,1) * 0.5f);
        // Called on every tick of Preparing, so the forward-and-upward push is applied for the
        // whole preparation time, not once.
        actorManager.actorMovement.AbilityMove(actor.transform.forward + actor.transform.up * 0.5f, actorData.abilityHeavyAttack_prepMovementForce);
        TimedStateChange(ActorState.Executing, actorData.abilityHeavyAttack_exeTime);
    }
    public override void OnExecuting()
    {
        base.OnExeHeavy();
        // Loading the package and spawning the slash sprite happen once per swing. The sprite's
        // yaw is the actor's yaw plus 90 plus the package rotation.
        if (FirstFrame())
        {
            actor.GetComponent<ActorAnimationEvents>().BasicAttack();
            attackCollider.LoadPackage(damagePackage);
            SpriteEffectCreator.instance.CreateSpriteEffect(actorData.abilityHeavyAttack_attackSprite,
                (actor.transform.position + (actor.transform.forward * attackPackage.xOffset) + (Vector3.up * attackPackage.yOffset)),
                (Quaternion.Euler( actor.transform.rotation.eulerAngles.x + attackPackage.rotation.x, actor.transform.rotation.eulerAngles.y + 90 + attackPackage.rotation.y, actor.transform.rotation.eulerAngles.z +  attackPackage.rotation.z )),
                (Vector3.one * attackPackage.scale));
        }
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud"
            , actor.transform.position + (actor.transform.forward * 0.2f)  + new Vector3(0,0.1f,0) + (-abilityDirection * 0.1f),
            new Quaternion(0,0,0,0), new Vector3(1,1,1) * 0.5f); 
       
        // Pushed on every executing tick, not just the first.
        attackCollider.PushDamagePackage();
        
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud"
            , actor.transform.position + new Vector3(0,0.1f,0)  + (-abilityDirection * 0.1f),
            new Quaternion(0,0,0,0), new Vector3(1,1,1) * 0.5f);
        Debug.Log("heavyDestination: " + heavyDestination);
        
        // Aiming was unlocked in Primed, so the target lock is restored before recovery.
        actorManager.actorRotation.targetLocking = true;
        TimedStateChange(ActorState.Recovering, actorData.abilityHeavyAttack_recoveryTime);
    }
    
    public override void OnRecovery()
    {
        if (statusRingManager != null)
        {
            heavyArrowStatus.ResetPosition();
        }
        Debug.Log("Ability state: Recovering");
        base.OnRecovery();
        
        // Undoes the charging slowdown set in OnActivation.
        actorManager.actorRotation.currentRotationSpeed = actorData.rotation_movementRotationSpeed;
        attackCollider.ResetAttackCollider();
        TimedStateChange(ActorState.Ready, 0.3f);
    }
    public override void OnCombo()
    {
        // Combo keeps normal movement at base speed until the timed change returns to Ready.
        actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorData.movement_baseSpeed);
        TimedStateChange(ActorState.Ready, 0.3f);
    }

    public override string ToString()
    {
        return "HeavyAttack";
    }
}
