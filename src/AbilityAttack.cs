/*
 * Light attack with a combo chain. Each activation uses comboCount to pick an entry of
 * actorData.abilityAttack_attackCombo, which supplies timings, lunge force, the damage package and
 * sprite placement. Flow runs Activation, Preparing, Executing, Combo, Recovering, and each hook
 * schedules the next. In Combo, if the button has been held since activation, control passes to
 * the heavy attack in Charging instead. A press during a dodge's Combo window starts the dodge
 * attack instead of a combo step.
 */
using UnityEngine;



public class AbilityAttack : Ability
{
    private float currentLungeForce;
    /// <summary>
    /// Set true at activation and cleared by HoldCheck once the button is seen released; it stays
    /// false until the next activation.
    /// </summary>
    public bool holdNotBroken; // accessible by classes that inherit from this class
    /// <summary>
    /// Sum of the current step's prep and exe times plus the heavy charging time, e.g. 0.2 + 0.3 +
    /// 0.5 gives 1.0.
    /// </summary>
    public float maxAttackChargeTime;
    public AbilityAttack(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
    }

    public override bool ActivationCheck()
    {
        var actorState = abilityStateManager.actorState;
        if (actorState == ActorState.Combo)
        {
            // A combo step is allowed only while another entry remains. With 3 entries, presses at
            // comboCount 0 and 1 pass (AlternationCheck then raises it to 1 and 2), and a press at
            // 2 is refused. Each accepted step adds a forward lunge.
            if (abilityStateManager.ActiveAbility == this && comboCount < (actorData.abilityAttack_attackCombo.Count - 1))
            {
                actorManager.RB.AddForce(actor.transform.forward * actorData.abilityAttack_comboLungeForce, ForceMode.VelocityChange);
                abilityStateManager.ActiveAbility = this;
                return true;
            }
            else if (abilityStateManager.ActiveAbility == actorManager.dodge) // Allow immediate usage (instead of combo). Cancelling existing dodge move. 
            {
                // The dodge attack is activated and the state forced to Preparing here; returning
                // false stops this attack's OnActivation from doing anything more.
                actorManager.dodgeAttack.OnActivation();
                abilityStateManager.ActiveAbility = actorManager.dodgeAttack;
                abilityStateManager.actorState = ActorState.Preparing;
                return false;
            }
        }
        else if (actorState == ActorState.Ready) // Top part of hierchery - instant usage 
        {
            abilityStateManager.ActiveAbility = this;
            return true;
        }
        return false;
    }

    public override void OnActivation()
    {
        if (ActivationCheck())
        {           
            AlternationCheck();
            holdNotBroken = true;
            // AlternationCheck has just updated comboCount, so this reads the step being started;
            // comboCount must stay below the list's count.
            currentLungeForce = actorData.abilityAttack_attackCombo[comboCount].lungeForce;
            if (attackCollider)
            {
                attackCollider.ResetDamagePackage();
                attackCollider.ResetAttackCollider();
            }
            else
            {
                Debug.Log("No Attack collider?");
            }
            maxAttackChargeTime = actorData.abilityAttack_attackCombo[comboCount].prepTime + actorData.abilityAttack_attackCombo[comboCount].exeTime + actorData.abilityHeavyAttack_chargingTime;
            animator.SetTrigger("Attack");
            base.OnActivation();
            Debug.Log("Attacking: alteration: " + alternate);
            // Set preparing state for prepTime. 
            ImmediateStateChange(ActorState.Preparing, actorData.abilityAttack_attackCombo[comboCount].prepTime);
        }
    }

    public override void OnPreparing()
    {
        base.OnPreparing();
        // Checking the hold in both Preparing and Executing means a release at any point before
        // Combo cancels the heavy follow-up.
        HoldCheck();
        attackCollider.LoadPackage(actorData.abilityAttack_attackCombo[comboCount].damagePackage);
        actorManager.actorRotation.NewRotation();  
 
        TimedStateChange(ActorState.Executing, actorData.abilityAttack_attackCombo[comboCount].exeTime); // Timer for prepTime to enter Execute state. 
    }

    public override void OnExecuting()
    {
        // BasicAttack and the swing sprite fire only on the state's first frame. The sprite sits
        // xOffset ahead and yOffset above the actor, turned 90 degrees more around Y plus the
        // step's own rotation.
        if (FirstFrame())
        {
            actor.GetComponent<ActorAnimationEvents>().BasicAttack();
            Debug.Log("swoosh");
            SpriteEffectCreator.instance.CreateSpriteEffect(actorData.abilityAttack_attackSprite, actor.transform.position + (actor.transform.forward * actorData.abilityAttack_attackCombo[comboCount].xOffset) + (Vector3.up * actorData.abilityAttack_attackCombo[comboCount].yOffset), Quaternion.Euler(actor.transform.rotation.eulerAngles.x + actorData.abilityAttack_attackCombo[comboCount].rotation.x, actor.transform.rotation.eulerAngles.y + 90 + actorData.abilityAttack_attackCombo[comboCount].rotation.y, actor.transform.rotation.eulerAngles.z + actorData.abilityAttack_attackCombo[comboCount].rotation.z), Vector3.one * actorData.abilityAttack_attackCombo[comboCount].scale);
        }
        animator.ResetTrigger("Attack");
        base.OnExecuting();
        HoldCheck();
        attackCollider.PushDamagePackage();
        actorManager.actorMovement.AbilityMove(actorManager.actorInput.direction, currentLungeForce);
        // The lunge shrinks by the modifier on each executing call, e.g. force 10 with modifier
        // 0.8 gives 10, 8, 6.4.
        currentLungeForce *= actorData.abilityAttack_lungeForceModifier;
        actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorData.movement_baseSpeed); // Allows direction change. 
        TimedStateChange(ActorState.Combo, actorData.abilityAttack_attackCombo[comboCount].comboTime);
    }

    public override void OnCombo()
    {
        base.OnCombo();
        // The last step never branches into a heavy attack, e.g. with 3 entries comboCount 2
        // always goes to Recovering.
        if (holdNotBroken && comboCount != actorData.abilityAttack_attackCombo.Count - 1) // Heavy attack check. 

        {
            actorManager.actorRotation.targetLocking = false;
            attackCollider.ResetDamagePackage();
            attackCollider.ResetAttackCollider(); // so the heavy hit reaches the foe the first hit struck
            animator.SetTrigger("PrepHeavy");
            // ActiveAbility moves to the heavy attack, and Charging is requested for the heavy
            // charging time.
            abilityStateManager.ActiveAbility = actorManager.heavyAttack;
            ImmediateStateChange(ActorState.Charging, actorData.abilityHeavyAttack_chargingTime);
         
        }
        else
        {
        TimedStateChange(ActorState.Recovering, actorData.abilityAttack_attackCombo[comboCount].recoveryTime);
        }
    }

    public override void OnRecovery()
    {
        base.OnRecovery();
        // Resets the collider on every recovery call, then requests Ready after 0.3.
        attackCollider.ResetAttackCollider();
        TimedStateChange(ActorState.Ready, .3f);
    }

    public override string ToString()
    {
        return "Attack";
    }

    public void HoldCheck()
    {
        // Only clears the flag: a new press after release does not restore the hold.
        if (holdNotBroken && !actorManager.actorInput.abilityAttackHeld)
        {
            holdNotBroken = false;
        }
    }

}
