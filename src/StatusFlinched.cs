using UnityEngine;

/// <summary>
/// A flinch whose level 1 to 3 sets the stun time, the animation and the impact sprite scale of
/// 0.1, 0.2 or 0.3.
/// </summary>
public class StatusFlinched : Ability
{
    private float stunDuration;
    private string flinchAnim;
    [HideInInspector]
    public int flinchLevel =1;

    // Constructor
    public StatusFlinched(EntityActor _actorManager) : base(_actorManager) // Constructor initializes the StatusFlinched class
    {
        actorManager = _actorManager;
    }

    // Method triggered on activation of the ability
    public override void OnActivation()
    {
        abilityStateManager.ActiveAbility = this;
        //Create impact
        if (flinchLevel == 1)
        {
            this.stunDuration = actorData.statusFlinched_stunDuration1;
            this.flinchAnim = actorData.statusFlinched_flinchAnim1;
            SpriteEffectCreator.instance.CreateSpriteEffect("impact", actor.transform.position + new Vector3(0f, 1f, 0f), new Quaternion(0f, 0f, 0f, 0f), (new Vector3(1f, 1f, 1f)*0.1f));
            GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(impactFreezeLength);

        }
        else if (flinchLevel == 2)
        {
            this.stunDuration = actorData.statusFlinched_stunDuration2;
            this.flinchAnim = actorData.statusFlinched_flinchAnim2;
            SpriteEffectCreator.instance.CreateSpriteEffect("impact", actor.transform.position + new Vector3(0f, 1f, 0f), new Quaternion(0f, 0f, 0f, 0f), (new Vector3(1f, 1f, 1f) * 0.2f));
            GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(impactFreezeLength);

        }
        else if (flinchLevel == 3)
        {
            this.stunDuration = actorData.statusFlinched_stunDuration3;
            this.flinchAnim = actorData.statusFlinched_flinchAnim3;
            SpriteEffectCreator.instance.CreateSpriteEffect("impact", actor.transform.position + new Vector3(0f, 1f, 0f), new Quaternion(0f, 0f, 0f, 0f), (new Vector3(1f, 1f, 1f) * 0.3f));
            GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(impactFreezeLength);

        }
        animator.SetTrigger("Damaged");
        animator.SetTrigger(flinchAnim);
        base.OnActivation();
        // Preparing lasts as long as the invincibility time.
        ImmediateStateChange(ActorState.Preparing, actorData.statusFlinched_invincibilityDuration);
    }

    public override void OnPreparing() // Method triggered when the ability is in the preparing state
    {
        base.OnPreparing();
        // the following will trigger when the full invicibility frames have been consumed
        TimedStateChange(ActorState.Executing, stunDuration - actorData.statusFlinched_invincibilityDuration);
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
        animator.ResetTrigger(flinchAnim);
        animator.ResetTrigger("Damaged");
        base.OnCombo(); // Call the base class's OnCombo method
        TimedStateChange(ActorState.Ready, 0.3f);
    }
    // Method to return a string representation of the ability
    public override string ToString()
    {
        return flinchAnim;
    }

}
