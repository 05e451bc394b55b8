/*
 * Dodge that moves the actor through Rigidbody velocity changes. Activation takes a direction from
 * input (backwards when there is none) and measures it against the actor's facing. If a targeting
 * component is present, it also computes a pivot point near the target. Executing either bursts
 * along that direction or, for in-between angles, along a tangent from a child Pivot object aimed
 * at the pivot point. Combo then keeps sliding at a capped speed and spawns dust sprites.
 */
using UnityEngine;

public class AbilityDodge : Ability
{
    protected float dodgeDistance;
    private Vector3 centrePoint = Vector3.zero;
    private Vector3 dodgeRadius;
    private float dotProduct;
    private float currentSpeed;
    /// <summary>
    /// Child object named Pivot, made once per dodge ability; each execution moves it to the actor
    /// and aims it at centrePoint to supply the tangent.
    /// </summary>
    GameObject virtualTransform;

    public AbilityDodge(EntityActor _actorManager) : base(_actorManager)
    {
        actorManager = _actorManager;
        virtualTransform = new GameObject();
        virtualTransform.transform.position = actor.transform.position;
        virtualTransform.transform.parent = actor.transform;
        virtualTransform.name = "Pivot";
        currentSpeed = actorData.abilityDodge_dodgeSpeed;
        dodgeDistance = 0;
    }



    public override string ToString()
    {
        return "Dodge";
    }

    public override bool ActivationCheck()
    {
        var actorState = abilityStateManager.actorState;
        // && binds tighter than ||, so this means Ready, or Combo while the active ability is not
        // a dodge; in Combo, ActiveAbility must be non-null.
        if (actorState == ActorState.Ready || actorState == ActorState.Combo && abilityStateManager.ActiveAbility.GetType() != typeof(AbilityDodge)) // Top part of hierchery - instant usage 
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
            currentSpeed = actorData.abilityDodge_dodgeSpeed;
            InitialDirection();
            // Both vectors are unit length, so this runs from 1 (along the facing) through 0
            // (sideways) to -1 (straight back).
            dotProduct = Vector3.Dot(actor.transform.forward, abilityDirection);
            if (actorManager.actorTargeting != null)
            {
                CalculateCentrePoint();
            }
            // Speed times execute time, e.g. speed 8 over 0.25 gives 2.
            dodgeDistance = actorData.abilityDodge_dodgeSpeed * actorData.abilityDodge_dodgeExeTime;
            animator.SetTrigger("Dodge");
            animator.SetBool("Alternate", alternate);
            // Scales playback so the clip fits the execute time, e.g. a 0.5 clip over 0.25 plays
            // at 2.
            animator.speed = (actorData.abilityDodge_dodgeAnimationClip.length / actorData.abilityDodge_dodgeExeTime);
            base.OnActivation();
            SpriteEffectCreator.instance.CreateSpriteEffect("cloud", actor.transform.position + new Vector3(0, 0.1f, 0) + (-abilityDirection * 0.1f), new Quaternion(0, 0, 0, 0), new Vector3(0.3f, 0.4f, 0.3f));
            ImmediateStateChange(ActorState.Preparing, actorData.abilityDodge_dodgePrepTime);
        }
    }

    public override void OnPreparing()
    {
        base.OnPreparing();
        // A small push against the dodge direction, one tenth of dodge speed, before the main
        // burst.
        actorManager.RB.AddForce(-abilityDirection * actorData.abilityDodge_dodgeSpeed / 10f, ForceMode.VelocityChange);

        ImmediateStateChange(ActorState.Executing, actorData.abilityDodge_dodgeExeTime);
    }

    public override void OnExecuting()
    {
        animator.speed = 1;
        base.OnExecuting();
        // A Target equal to the actor itself means no target; actorTargeting is read here without
        // a null check, so it must be set.
        if (actorManager.actorTargeting.Target != actor) // If there is a target
        {
            actor.transform.LookAt((actorManager.actorTargeting.Target.transform));
            virtualTransform.transform.position = actor.transform.position;
            virtualTransform.transform.LookAt(centrePoint);
            // Dot above 0.75 or at most -0.25 goes straight and anything between follows the
            // tangent, e.g. 0.5 takes the tangent branch. In the straight branch only
            // abilityDirection is scaled by speed, and the facing adds one unit.
            if (dotProduct <= -0.25f || dotProduct > 0.75f)
            {
                actorManager.RB.AddForce(actor.transform.forward + (abilityDirection) * actorData.abilityDodge_dodgeSpeed, ForceMode.VelocityChange);
            }
            else
            {
                actorManager.RB.AddForce(((CircleDodgeDirection() + HoldControl()) * actorData.abilityDodge_dodgeSpeed), ForceMode.VelocityChange);
            }
        }
        else // If there is no target - dodge forward only.
        {
            actorManager.RB.AddForce(((abilityDirection + HoldControl()) * actorData.abilityDodge_dodgeSpeed), ForceMode.VelocityChange);
        }
        TimedStateChange(ActorState.Combo, actorData.abilityDodge_dodgeComboTime);
    }

    public override void OnCombo()
    {
        base.OnCombo();
        InertialSlide();
       
        actorManager.actorMovement.SetAnimatorMovementValues();
        // Rotation speed grows by the modifier on each call and is held between 0 and the movement
        // rotation speed.
        actorManager.actorRotation.currentRotationSpeed += actorData.abilityDodge_rotationSpeedModifier;
        actorManager.actorRotation.currentRotationSpeed = Mathf.Clamp(actorManager.actorRotation.currentRotationSpeed, 0, actorData.rotation_movementRotationSpeed);
        actorManager.actorRotation.NewRotation();
        if (FinalFrame())
        {
            SpriteEffectCreator.instance.CreateSpriteEffect("cloud", actor.transform.position + new Vector3(0, 0.1f, 0) + (-abilityDirection * 0.1f), new Quaternion(0, 0, 0, 0), new Vector3(0.25f, 0.25f, 0.25f));
        }
        

        // Each call picks a random size for the dust puff, and the scale's x also shifts the puff
        // sideways.
        Vector3 newScale = new Vector3((UnityEngine.Random.Range(0.05f, 1f)), (UnityEngine.Random.Range(0.05f, 1f)), (UnityEngine.Random.Range(0.05f, 1f)));
        Debug.Log("OI" + newScale);
        SpriteEffectCreator.instance.CreateSpriteEffect("cloud", actor.transform.position + new Vector3(newScale.x, 0.1f, 0) - ((abilityDirection) * (UnityEngine.Random.Range(-0.25f, 1.25f))), new Quaternion(0, 0, 0, 0), (newScale));

        TimedStateChange(ActorState.Ready, .3f);
    }

    private Vector3 HoldControl()
    {
        // Holding dodge adds live input to the burst, so the player can steer.
        if (actorManager.actorInput.abilityDodgeHeld)
        {
            return actorManager.actorInput.ActorDirectionInput();
        }
        else { return Vector3.zero; }
    }

    private void InitialDirection() // Sets initial direction of dodge. 
    {
        Vector3 input = actorManager.actorInput.ActorDirectionInput();
        if (input == Vector3.zero) // if no input, dodge backwards
        {
            abilityDirection = actor.transform.forward * -1;
        }
        else { abilityDirection = input.normalized; }
        Debug.Log(actor.name + "DODGE VECTOR: " + abilityDirection);
    }

    private void InertialSlide()
    {
        Mathf.Clamp(currentSpeed, 0, float.MaxValue);
        // The slide keeps adding velocity along the dodge direction, then limits the actor's
        // local-space velocity to the inertia cap, e.g. a cap of 5 scales (3, 0, 6) down to length
        // 5.
        actorManager.RB.AddForce(abilityDirection * (currentSpeed), ForceMode.VelocityChange);
        Vector3 localVelocity = actor.transform.InverseTransformDirection(actorManager.RB.velocity);      
        localVelocity = Vector3.ClampMagnitude(localVelocity, actorData.abilityDodge_InertiaSpeedCap);
        actorManager.RB.velocity = actor.transform.TransformDirection(localVelocity);
    }

    private void CalculateCentrePoint() // Ensures that the "actor" (Pivot) used for circle dodge (see CircleDodgeDirection()) is travelling at a tangent to the target.
    {
        centrePoint = Vector3.zero;
        if (actorManager.actorTargeting.Target != null)
        {
            // Only the length of this vector to the target is used, to place an offset pivot at
            // 0.75 of that distance.
            dodgeRadius = (actorManager.actorTargeting.Target.transform.position - actor.transform.position);

            // Dot in (-0.25, 0.25] centres on the target and (0.25, 0.75] on a point beside it;
            // any other dot leaves centrePoint at zero.
            if (dotProduct <= .25f && dotProduct > -.25f) // Defend stance 
            {
                centrePoint = actorManager.actorTargeting.Target.transform.position; // true centre point - enemy position. 

            }
            else if (dotProduct <= .75f && dotProduct > .25f) // Back stance
            {
                if (Vector3.Dot(actor.transform.right, abilityDirection) > 0) // Pivot is dependant on pivot direction, indicated by the right vector.
                {
                    centrePoint = (actorManager.actorTargeting.Target.transform.position) + ((virtualTransform.transform.right * -1) * .75f * dodgeRadius.magnitude);
                }
                else
                {
                    centrePoint = (actorManager.actorTargeting.Target.transform.position) + ((virtualTransform.transform.right) * .75f * dodgeRadius.magnitude);
                }
            }
        }
        Debug.Log("point centre: " + centrePoint);
    }

    private Vector3 CircleDodgeDirection()
    {
        // Picks whichever side of the Pivot's right axis the dodge direction leans toward and
        // keeps the dodge's length, so a unit direction gives a unit tangent.
        if (Vector3.Dot(virtualTransform.transform.right, abilityDirection) > 0) // right == pivot
        {
            return abilityDirection.magnitude * virtualTransform.transform.right;
        }
        else
        {
            return abilityDirection.magnitude * (virtualTransform.transform.right * -1);
        }
    }
}
