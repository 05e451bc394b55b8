using UnityEngine;

/// <summary>
/// The state used while another actor holds this one. Pressing all four inputs shortens the time
/// until it breaks free.
/// </summary>
public class StatusCaptured : Ability
{
    public EntityActor TargetAM; //Attacker Actor Manager
    public AbilityStateManager TargetASM; //Attacker State Machine
    public GameObject TargetModel; //Attacker Model Game Object
    public AttackCollider TargetAC; //Attacker Player Collider
    public AbilityInteract TargetI; //Attacker Interact

    [SerializeField] private bool InputPressed;
    private float breakOutLimit = 5;
    private Vector3 rotationOffset;

    public StatusCaptured(EntityActor _actorManager) : base(_actorManager) // constructor-initializes the StatusCaptured class
    {
        actorManager = _actorManager;
    }
    private void Breakout()
    {
        bool allHeld = actorManager.actorInput.abilityDodgeHeld == true && actorManager.actorInput.abilityAttackHeld == true && actorManager.actorInput.abilityDefendHeld == true && actorManager.actorInput.abilityInteractHeld == true;
        if (!InputPressed  &&  allHeld)
        {
            // Each press of all four brings the breakout time 0.25 s closer.
            breakOutLimit -= 1 / 4f;
        }
        // InputPressed stays set while all four are held, so holding them counts as one press.
        InputPressed = allHeld;
        // breakOutLimit holds a clock time set in OnActivation, and the actor breaks out into
        // Combo once that time is in the past.
        if (breakOutLimit < StateClock.instance.GetTime())
        {
            ImmediateStateChange(ActorState.Combo, actorData.statusCaptured_comboTime);
        }

    }
    
     public override void OnActivation() // Method called on activation of the ability
    {
        
        base.OnActivation(); // Call the base class's OnActivation method
        // The breakout time is 5 s after capture, less whatever Breakout takes off.
        breakOutLimit = StateClock.instance.GetTime()+5;
        Debug.Log(actor.name + " has been captured by " + actorManager.actorTargeting.Target.name);
        abilityStateManager.ActiveAbility = this; // Set this ability as the active ability
        animator.SetTrigger("Captured");
        // A GameObject named "GameManager" with a GameManager component must exist in the scene.
        GameObject.Find("GameManager").GetComponent<GameManager>().CallCoroutineImpactFreeze(0.1f);
        ImmediateStateChange(ActorState.Primed, 0.3f);
        
    }

    /// <summary>
    /// Points the two actors at each other, so the attacker stays locked onto the captive.
    /// </summary>
    public void SetAttacker(GameObject _Attacker)
    {
        actorManager.actorTargeting.Target = _Attacker;

        TargetAM = actorManager.actorTargeting.Target.GetComponent<EntityActor>();
        TargetASM = TargetAM.abilityStateManager;
        TargetI = TargetAM.interact;
        TargetModel = TargetAM.gameObject;
        // The attacker must have an AttackCollider in its children.
        TargetAC = TargetModel.GetComponentInChildren<AttackCollider>();

        TargetAM.actorTargeting.Target = actor;// locking the attacker
    }
    private void MatchCaptor() 
    {        
        Vector3 CapToCapt = new Vector3 (actorManager.actorTargeting.Target.transform.forward.x,0f, actorManager.actorTargeting.Target.transform.forward.z);
        
        if (FirstFrame())
        {
            // The actor's rotation is recorded on the first frame of the state and reused after
            // that.
            rotationOffset = actor.transform.eulerAngles;
        }
        CapToCapt = new Vector3 (actorManager.actorTargeting.Target.transform.forward.x, rotationOffset.y, actorManager.actorTargeting.Target.transform.forward.z) + CapToCapt;

        actorManager.actorRotation.RotationTowardsDir(-CapToCapt);

        // The hold point is statusCaptured_offset units in front of the attacker.
        Vector3 Target = TargetModel.transform.position + (TargetModel.transform.forward * actorData.statusCaptured_offset);

        float DistFromTarg = Vector3.Distance(actor.transform.position, Target);
        Vector3 CaptToCaPos = Target - actor.transform.position;
        CaptToCaPos =CaptToCaPos.normalized;
        
        
        Vector3 CapToCapPos = TargetModel.transform.position - actor.transform.position;
        CapToCapPos = CapToCapPos.normalized;



        

        Debug.Log("Distance: " + DistFromTarg.ToString());
        // Beyond 0.6 units the actor is pulled toward the hold point and pushed away from the
        // attacker's centre. Closer than that, it moves with the attacker's input.
        if (DistFromTarg > 0.6f)

        {
            actorManager.RB.AddForce(CaptToCaPos * actorData.statusCaptured_inwardForce, ForceMode.VelocityChange);
            actorManager.RB.AddForce(-CapToCapPos * actorData.statusCaptured_outwardForce, ForceMode.VelocityChange);
        }
        else
        {
            actorManager.actorMovement.Movement(TargetAM.actorInput.direction,TargetAM.actorData.movement_baseSpeed * TargetAM.actorData.abilityInteract_movementSpeedModifier);
        }
    }
    public override void OnPrimed() // Method called when the ability is primed
    {
        base.OnPrimed(); // Call base class's OnPrimed method
        Breakout();
       
        // Holding continues only while the attacker's interact toggle is on, otherwise the actor
        // recovers.
        if(TargetI.toggle == true)
        {
            MatchCaptor();
        }
        else
        {
            ImmediateStateChange(ActorState.Recovering, 0.3f);
        }
    }
    public override void OnExecuting() // Method called when the ability is in executing state
    {
        TimedStateChange(ActorState.Combo, actorData.statusCaptured_comboTime); // Do a timed state change to combo state
    }
    public override void OnCombo() // method called when the ability is in combo state
    {   
        base.OnCombo(); // Call base class's OnCombo method
        TimedStateChange(ActorState.Ready, 0.3f); // Do a timed state change to ready state
    }
    // Method called when the ability is in recovery state
    // Timed state change to ready state
    public override void OnRecovery()
    {

        base.OnRecovery();
        if (FinalFrame())
        {
            animator.ResetTrigger("Captured");
            // On release the actor always gets a level 1 flinch.
            actorManager.statusFlinched.flinchLevel = 1;
            TimedAbiiltySwap(actorManager.statusFlinched);
        }
        TimedStateChange(ActorState.Ready,0.3f);
    }
    // Method to return the string representation of the ability- For reference purposes
    public override string ToString()
    {
        return "Captured";
    }
}
