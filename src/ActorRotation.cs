/*
 * Turns an actor through its Rigidbody, either toward its locked target or toward its direction
 * input, by a capped angle each physics step. The constructor caches the EntityActor's parts and
 * starts the turn speed at the data's movement rotation speed.
 */
using UnityEngine;

public class ActorRotation
{
    public float currentRotationSpeed;
    public bool targetLocking;


    private GameObject actor; // Reference to the actor GameObject
    private EntityActor actorManager; 
    private ActorData actorData;
    private AbilityStateManager abilityStateManager;
    private Rigidbody rigidbody;

    public ActorRotation(EntityActor _actorManager)
    {
        actorManager = _actorManager;
        actor = actorManager.gameObject;
        actorData = actorManager.actorData;
        abilityStateManager = actorManager.abilityStateManager;
        rigidbody = actorManager.RB;

        currentRotationSpeed = actorData.rotation_movementRotationSpeed;
    }

    public void NewRotation() // Rotates an actor to their new facing direction.
    {
        if(targetLocking)
        {
            // If the locked target isn't valid, the actor doesn't turn at all this step.
            if(ActorIdentifier.TargetIsValid(actorManager.actorTargeting.Target, actor))
            {
                Vector3 newForward =(actorManager.actorTargeting.Target.transform.position - actor.transform.position).normalized; 
                // Zeroing y keeps the turn horizontal when the target stands higher or lower.
                newForward.y= 0f;// Set new forward direction
                RotationTowardsDir(newForward); // Rotate to new forward direction
            }
        }
        else
        {
            RotationTowardsDir(actorManager.actorInput.ActorDirectionInput()); // Rotate towards input direction
        }
    }

    public void RotationTowardsDir(Vector3 _dir)
    {
        // The forward turns at most fixedDeltaTime × currentRotationSpeed radians per call. For
        // example, 0.02 × 10 = 0.2 rad. The zero magnitude delta keeps the forward's length.
        rigidbody.MoveRotation(Quaternion.LookRotation(Vector3.RotateTowards(actor.transform.forward, _dir, Time.fixedDeltaTime * currentRotationSpeed, 0f)));
    }
}
