using UnityEngine;

public class StatusExposed : Ability
{
    // Constructor
    public StatusExposed(EntityActor _actorManager) : base(_actorManager) // Constructor initializes the StatusExposed class
    {
        actorManager = _actorManager;
    }
    // Method triggered on activation of the ability
    public override void OnActivation()
    {
        // The Damaged and Flinched triggers are reset in OnCombo so they do not fire again later.
        animator.SetTrigger("Damaged");
        animator.SetTrigger("Flinched");
        base.OnActivation(); // Call the base class's OnActivation method
        abilityStateManager.ActiveAbility = this; // Set this ability as the active ability
        GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(0.1f);

        // The actor stays in Executing for the exposed duration.
        ImmediateStateChange(ActorState.Executing, actorData.statusExposed_exposedDuration);
    }
    // Method triggered when the ability is in the executing state
    public override void OnExecuting()
    {
        base.OnExecuting();

        TimedStateChange(ActorState.Combo, 0.3f);
    }
    // Method triggered when the ability is in the combo state
    public override void OnCombo()
    {
        animator.ResetTrigger("Damaged");
        animator.ResetTrigger("Flinched");
        base.OnCombo(); // Call the base class's OnCombo method
        TimedStateChange(ActorState.Ready, 0.3f);
    }
    // Method to return a string representation of the ability
    public override string ToString()
    {
        return "Exposed";
    }
}
