using UnityEngine;

public class StatusDowned : Ability
{
    // Constructor
    public StatusDowned(EntityActor _actorManager) : base(_actorManager) // Constructor initializes the StatusDowned class
    {
        actorManager = _actorManager;
        // The package has 0 damage and no element.
        damagePackage = new DamagePackage(actor, 0, DamagePackage.ElementalContext.NonElemental, StatusRef.None);// Create a new ability damage package
    }
    // Method triggered on activation of the ability
    public override void OnActivation()
    {
        animator.SetTrigger("Downed");
        base.OnActivation(); // Call the base class's OnActivation method
        abilityStateManager.ActiveAbility = this; // Set this ability as the active ability
        Debug.Log("ACH! I DED!!! x_X");

        ImmediateStateChange(ActorState.Preparing, 0.3f);// Immediate state change to preparing state
    }
    public override void OnPreparing()
    {
        base.OnPreparing();
        // Pushes the actor back along its facing for one step before executing.
        actorManager.actorMovement.AbilityMove(-actor.transform.forward, 1);
        
        ImmediateStateChange(ActorState.Executing, 0.3f);
    }
    // Method triggered when the ability is in the executing state
    public override void OnExecuting()
    {
        base.OnExecuting();
    }

    /// <summary>
    /// Overridden so that a downed actor ignores any further damage packages.
    /// </summary>
    public override void DefenceCheck(DamagePackage _damagePackage)
    {
        Debug.Log("Already Dead");
    }

    // Method to return a string representation of the ability
    public override string ToString()
    {
        return "Downed";
    }
}
