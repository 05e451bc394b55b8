/*
 * Defend ability with three outcomes. A hit taken while holding defend in Primed is deflected with
 * knockback. A parry sets countered; the next OnPreparing turns it into an Executing counter that
 * lunges forward and pushes the Exposed parry package through the attack collider. Releasing
 * defend in Primed moves to Recovering; otherwise the ability returns to Ready through Combo.
 */
using UnityEngine;

public class AbilityDefend : Ability
{
    /// <summary>
    /// Set by DefenceCheck on a parry; the next OnPreparing uses it and clears it, and OnActivation
    /// also clears it.
    /// </summary>
    protected bool countered;
    private DamagePackage parryDamagePackage;
    private DamagePackage defendDamagePackage;

    public AbilityDefend(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
        // All three packages carry knockback and zero damage; only the parry package applies
        // Exposed.
        damagePackage = new DamagePackage(actor, actorData.abilityDefend_defendKnockBackForce, 0, StatusRef.None); // No collider damage for defend, yet. 
        parryDamagePackage= new DamagePackage(actor, actorData.abilityDefend_parryKnockBackForce, 0, StatusRef.Exposed);
        defendDamagePackage = new DamagePackage(actor, actorData.abilityDefend_defendKnockBackForce , 0, StatusRef.None);
    }

    public override void OnActivation()
    {       
       if (ActivationCheck())
        {
            Debug.Log(this);
            countered = false;
            abilityDirection = actorManager.actorInput.direction;
            base.OnActivation();
            animator.SetTrigger("Defend");
            // The star spawns slightly up and to the side of the actor to mark the parry window,
            // whose length is the parry duration requested next.
            SpriteEffectCreator.instance.CreateSpriteEffect("TimingStar", actor.transform.position + new Vector3(.2f, 1.2f, 0), Quaternion.identity, (new Vector3(1, 1, 1)) * .25f); // Timing - circle sprite effect
            ImmediateStateChange(ActorState.Preparing, actorData.abilityDefend_parryDuration);
        }
    }

    public override void OnPreparing()
    {
        base.OnPreparing();
        if(countered) // handle defence counter.
        {
            FirstFrame();
            attackCollider.LoadPackage(parryDamagePackage);
            // Jumps straight to Executing for the counter duration; clearing countered means one
            // parry gives one counter.
            ImmediateStateChange(ActorState.Executing, actorData.abilityDefend_counterDuration);
            countered = false;
        }
        else if(actorManager.actorInput.abilityDefendHeld) // Interesting combo? - used to enter a defence stance
        {
         // Holding defend after the parry window enters Primed after 0.3, where hits are
         // deflected.
         TimedStateChange(ActorState.Primed, .3f);
        }
        else
        {
        TimedStateChange(ActorState.Combo, actorData.abilityDefend_defendComboTime);
        }
    }

    public override void OnPrimed()
    {
        base.OnPrimed();

        if (actorManager.actorInput.abilityDefendHeld)
        {
             actorManager.actorRotation.NewRotation();
             // While defend is held the actor turns and moves at its current speed times the
             // defend multiplier, e.g. speed 4 and multiplier 0.5 give 2.
             actorManager.actorMovement.Movement(actorManager.actorInput.direction, (actorManager.actorMovement.currentSpeed * actorData.abilityDefend_speedMultiplier));
        }
        else
        {
          ImmediateStateChange(ActorState.Recovering, actorData.abilityDefend_defendRecoveryTime);
        }
    }

    public override void OnExecuting()
    {
        base.OnExecuting(); 
        
        // The counter lunges along the actor's facing, not the input direction.
        actorManager.actorMovement.AbilityMove(actor.transform.forward, actorData.abilityDefend_parryLungeForce);
        attackCollider.PushDamagePackage();          // Collider - sets attack collider to push damagedata
        TimedStateChange(ActorState.Combo, actorData.abilityDefend_defendComboTime);
    }

    public override void OnRecovery()
    {
        base.OnRecovery();
        actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorData.movement_baseSpeed);
        TimedStateChange(ActorState.Ready, .3f);
    }

    public override void OnCombo()
    {
        base.OnCombo();
        attackCollider.ResetAttackCollider();
        actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorData.movement_baseSpeed);
      TimedStateChange(ActorState.Ready, .3f);
    }

    /// <summary>
    /// Preparing parries and Primed deflects; in any other state the hit is applied as usual.
    /// </summary>
    public override void DefenceCheck(DamagePackage _damagePackage)
    {
        switch (abilityStateManager.actorState) // This switch statement could be considered e r r o r p r o n e
        {
            case ActorState.Preparing: // Successful adjacent parry.
                if (AngleCheck.GetAngle(actor, _damagePackage.Attacker) is Flank.right or Flank.left) // Angle to enter adjacent parry. Flank.None(won't parry direct hit.) 
                {
                    // In this branch the parried hit never reaches health; OnPreparing picks up
                    // countered to start the counter.
                    countered = true;
                    attackCollider.LoadPackage(parryDamagePackage);
                    SpriteEffectCreator.instance.CreateSpriteEffect("FXSpriteParry", actor.transform.position + (actor.transform.up), Quaternion.identity, Vector3.one * .2f);
                    Debug.Log("Attack Countered!");
                }
                else // If angle doesn't match - normal code. 
                {
                    AbstractDefenceCheck(_damagePackage);
                }
                break;
            case ActorState.Primed: // Deflection
                // The incoming package is not applied; the actor takes its own defend package,
                // which has knockback and zero damage.
                actorManager.actorHealth.OnDamage(defendDamagePackage);
                SpriteEffectCreator.instance.CreateSpriteEffect("GuardImpact", actor.transform.position + new Vector3(0, 1, 1), Quaternion.identity, Vector3.one * .2f);
                Debug.Log("Attack Deflected!");
                break;
            default:
                AbstractDefenceCheck(_damagePackage);
                break;
        }
    }

    public override string ToString()
    {
        return "Defend";
    }

}
