/*
 * Performs an attack that can start only from a dodge's Combo window. Activation aims the lunge
 * forward and half upward and plays the dodge-attack animation. Preparing loads the quick-attack
 * package, Executing lunges and pushes the package, and Recovering restores movement before Ready.
 * All timings, offsets and forces come from the actor data's quick attack package.
 */
using Unity.Mathematics;
using UnityEngine;

public class AbilityQuickAttack : AbilityAttack
{

    public AbilityQuickAttack(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
    }
    
    public override void OnActivation()
    {
        
        // Only a dodge in its Combo state can chain into this attack; at any other time activation
        // does nothing.
        if ( (abilityStateManager.ActiveAbility == actorManager.dodge) && abilityStateManager.actorState == ActorState.Combo)
        {
            // With the actor facing (0,0,1), the lunge direction is (0,0.5,1), so it rises as it
            // moves forward.
            abilityDirection =  actor.transform.forward + (actor.transform.up * 0.5f);
            if (attackCollider)
            {
                attackCollider.ResetDamagePackage();
            }
            else
            {
                Debug.Log("No Attack collider?");
            }
            
            // Leftover triggers, blend values and any changed playback speed are cleared before
            // the attack trigger fires.
            ResetAnimTriggers();
            animator.SetFloat("Forward",0); 
            animator.SetFloat("Right",0); 
            animator.SetTrigger("Ready");
            animator.speed = 1;
            animator.SetTrigger("DodgeAttack");
            ImmediateStateChange(ActorState.Preparing, actorData.abilityQuickAttack_attackPackage.prepTime);
        }
        
    }
    
    
    public override void OnPreparing()
    {
        animator.SetTrigger("Preparing");
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud",
            (actor.transform.position) + new Vector3(0,0.1f,0) + (-abilityDirection * 0.1f),
            Quaternion.identity,
            new Vector3(0.3f, 0.4f, 0.3f));
        // Reloaded on every preparing tick; the timed change moves to Executing for exeTime once
        // prepTime has passed.
        attackCollider.LoadPackage(actorData.abilityQuickAttack_attackPackage.damagePackage);
      
        TimedStateChange(ActorState.Executing, actorData.abilityQuickAttack_attackPackage.exeTime);
        if (FinalFrame())
        {
            SpriteEffectCreator.instance.CreateSpriteEffect(actorData.abilityAttack_attackSprite, ((actor.transform.position + (actor.transform.forward) + (actor.transform.up))),   (quaternion.LookRotation(actor.transform.right, actor.transform.up)), new Vector3(1,1,1) * 0.4f);
        }
    }

    public override void OnExecuting()
    {
        
        // The sprites and animation event fire once per swing. The first sprite uses the package
        // offsets, with its yaw turned 90 degrees from the facing.
        if (FirstFrame())
        {
            
            Debug.Log("test " + actorData);
            SpriteEffectCreator.instance.CreateSpriteEffect(actorData.abilityAttack_attackSprite,
                (actor.transform.position + (actor.transform.forward * actorData.abilityQuickAttack_attackPackage.xOffset) + (Vector3.up * actorData.abilityQuickAttack_attackPackage.yOffset)),
                (Quaternion.Euler( actor.transform.rotation.eulerAngles.x + actorData.abilityQuickAttack_attackPackage.rotation.x, actor.transform.rotation.eulerAngles.y + 90 + actorData.abilityQuickAttack_attackPackage.rotation.y, actor.transform.rotation.eulerAngles.z +  actorData.abilityQuickAttack_attackPackage.rotation.z )),
                (Vector3.one * actorData.abilityQuickAttack_attackPackage.scale));
            SpriteEffectCreator.instance.CreateSpriteEffect(actorData.abilityAttack_attackSprite, ((actor.transform.position + (actor.transform.forward) + (actor.transform.up))),   (quaternion.LookRotation(actor.transform.right, actor.transform.up)), new Vector3(1,1,1) * 0.4f);
            actor.GetComponent<ActorAnimationEvents>().BasicAttack();
        }
        animator.SetTrigger("Executing");
        attackCollider.PushDamagePackage();
        // The lunge force is applied on every executing tick along the direction fixed at
        // activation, and the target lock stays on for the swing.
        actorManager.actorMovement.AbilityMove(abilityDirection, actorData.abilityQuickAttack_attackPackage.lungeForce);
        actorManager.actorRotation.targetLocking = true;
        TimedStateChange(ActorState.Recovering, actorData.abilityQuickAttack_attackPackage.recoveryTime);
    }

    public override void OnRecovery()
    {
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud",
            (actor.transform.position) + new Vector3(0,0.1f,0) + (-abilityDirection * 0.1f),
            new Quaternion(0,0,0,0),
            new Vector3(1, 1, 1) * 0.2f);
        if (statusRingManager != null)
        {
            heavyArrowStatus.ResetPosition();
        }
        Debug.Log("Ability state: Recovering");
        base.OnRecovery();
        // Recovery frees aiming and resumes base-speed movement and turning. It returns to Ready
        // once recoveryTime, set when Executing ended, has passed.
        actorManager.actorRotation.targetLocking = false;
        actorManager.actorMovement.Movement(actorManager.actorInput.direction, actorData.movement_baseSpeed);
        actorManager.actorRotation.currentRotationSpeed = actorData.rotation_movementRotationSpeed;
        actorManager.actorRotation.NewRotation();
        attackCollider.ResetAttackCollider();
        TimedStateChange(ActorState.Ready, 0.3f);
    }
    
    
    public override string ToString()
    {
        return "QuickAttack";
    }
} 
