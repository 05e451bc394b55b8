using UnityEngine;

/// <summary>
/// Physics-driven locomotion covering slope and wall projection, footstep timing, animator values
/// and ground checks.
/// </summary>
public class ActorMovement
{
    //Reference to storable EntityActor
    GameObject actor;
    EntityActor actorManager;
    //Reference to Action control
    AbilityStateManager abilityStateManager;
    //Reference to actor settings
    ActorData actorData;

    Animator animator;
    ActorAnimationEvents animEvents;
    Rigidbody RB;

    public float currentSpeed { get; private set; }

    private bool waitingForNextFootstep;

    private float walkSoundEffectTime = 0.4f;
    private float runSoundEffectTime = 0.4f;

    // Time of the last footstep check
    float startTime;

    // Accelerator toggle
    float momentum;

    #region Initialize
    public ActorMovement(EntityActor _actorManager)
    {
        actorManager = _actorManager;
        actor = actorManager.gameObject;
        actorData = actorManager.actorData;
        RB = actorManager.RB;
        abilityStateManager = actorManager.abilityStateManager;
        animator = actorManager.animator;
        animEvents = actorManager.actorAnimEvents;
        currentSpeed = actorData.movement_baseSpeed;
    }
    #endregion

    #region Acceleration

    float Acceleration(Vector3 _dir)
    {
        // Momentum is reset every call, so it acts as a per-frame step rather than an accumulated
        // value.
        momentum = 0;
        if (_dir != Vector3.zero)
        {
            momentum += (Time.deltaTime * actorData.movement_acceleRate);
        }
        else
        {
            momentum -= (Time.deltaTime * (actorData.movement_acceleRate * actorData.movement_baseSpeed));
        }

        // Example: with baseSpeed 0.5 and full stick input (sqrMagnitude 1), the speed gate rises
        // toward 1. If baseSpeed exceeds the input, Mathf.Clamp returns the max bound.
        return actorData.movement_speedGate =
                Mathf.Clamp(
                    actorData.movement_speedGate + momentum,
                    actorData.movement_baseSpeed, 
                    _dir.sqrMagnitude);
    }
    #endregion

    #region Change Speeds
    /// <summary>
    /// Sets actor's current speed to be _speed
    /// </summary>
    /// <param name="_speed"></param>
    /// 
    public void SetCurrentSpeed(float _speed)
    {
        currentSpeed = _speed;
    }
    #endregion

    #region Movement
    public void Movement(Vector3 _dir, float _speed = 1)
    {
        //Project _dir on ground surface
        Vector3 projectedDir = SurfaceProjection(_dir);

        //Angle from the projected to non-projected vector
        float surfaceAngle = Vector3.Angle(_dir, projectedDir);

        Debug.Log("Slope Angle: " + surfaceAngle);

        //Set max limit for slopes to stop sliding down steeper slopes.
        if (surfaceAngle > actorData.movement_maxSlopeAngle)
        {
            // Above the slope limit, speed decays toward zero over frames instead of stopping at
            // once.
            currentSpeed = Mathf.Lerp(currentSpeed, 0, Time.deltaTime * actorData.movement_slopeDecelerationSpeed);
        }
        else
        {
            currentSpeed = _speed;
        }

        //Main Movement
        RB.AddForce(projectedDir * (currentSpeed * Time.fixedDeltaTime) * 1300, ForceMode.Acceleration);
        SetAnimatorMovementValues();

        // Footsteps need both real velocity and input, so sliding without input makes no sound.
        if (RB.velocity.magnitude > 0.1f && _dir.magnitude > 0.1f)
        {
            if (!waitingForNextFootstep)
            {
                // The first qualifying frame only starts the clock; a footstep fires on a later
                // frame once the interval has passed.
                waitingForNextFootstep = true;

                startTime = StateClock.instance.GetTime();
                Debug.Log("actor moved");
            }
            else
            {
                if (RB.velocity.magnitude > 3f)
                {
                    if (StateClock.instance.GetTime() > (startTime + runSoundEffectTime))
                    {
                        animEvents.Footsteps();
                        waitingForNextFootstep = false;
                        Debug.Log("actor moved");
                    }
                }
                else if (RB.velocity.magnitude < 3f && StateClock.instance.GetTime() > (startTime + walkSoundEffectTime))
                {
                    animEvents.Footsteps();
                    waitingForNextFootstep = false;
                    Debug.Log("actor moved");
                }
            }
        }
    }

    #region Surface Projection
    /// <summary>
    /// Projects the actor's direction if they are directly in front of a 
    /// wall
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    private Vector3 SurfaceProjection(Vector3 dir)
    {
        var direction = dir;
        //Creates a ray from our actor in the direction of dir
        RaycastHit[] hit = Physics.RaycastAll(actor.transform.position, dir, 1);
        // The hits come in no particular order, so they are sorted nearest first.
        System.Array.Sort(hit, (a, b) => a.distance.CompareTo(b.distance));

        Debug.DrawRay(actor.transform.position, dir, Color.green);

        //Test positive collision
        if (hit.Length > 0)
        {
            foreach (var _hit in hit)
            {
                // Actor colliders are skipped so other actors do not deflect movement.
                if (!_hit.collider.gameObject.CompareTag("Actor"))
                {
                    Debug.DrawRay(_hit.point, _hit.normal, Color.red);

                    //Projects the desired direction onto the surface so forces don't push into the wall
                    direction = Vector3.ProjectOnPlane(dir, _hit.normal);

                    Debug.DrawRay(_hit.point, direction, Color.yellow);

                    break;
                }
            }
        }

        return direction;
    }
    #endregion

    #region Setting Animating Values

    public void SetAnimatorMovementValues()
    {
        //Transform velocity into animatable Vector3
        Vector3 moveDir = actor.transform.InverseTransformDirection(RB.velocity);

        //Send Vector3.z and Vector3.x to animator movement variables
        animator.SetFloat("Forward", moveDir.z);
        animator.SetFloat("Right", moveDir.x);
    }

    #endregion

    #region Ability Movement
    /// <summary>
    /// Ability movement method with blank input to take care of both
    /// Vector3 and float inputs
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="force"></param>
    public void AbilityMove(Vector3 dir, float force = 1)
    {
        RB.AddForce(dir * force, ForceMode.Acceleration);
    }
    #endregion

    #endregion

    #region Ground & Gravity Check

    Vector3 FrontCheck()
    {
        Debug.Log("FrontCheckInvoked: " + actorData.movement_GroundCheckOffset + actor.transform.forward * actorData.movement_groundCheckFront);
        return actor.transform.position + actorData.movement_GroundCheckOffset + actor.transform.forward * actorData.movement_groundCheckFront;
    }
    Vector3 BackCheck()
    {
        return actor.transform.position + actorData.movement_GroundCheckOffset + actor.transform.forward * actorData.movement_groundCheckBack;
    }

    public bool IsGrounded()
    {
        // Either ray touching ground counts as grounded, so standing over an edge with one foot
        // still holds.
        if (Physics.Raycast(FrontCheck(), Vector3.down, actorData.movement_groundDepth) ||
            Physics.Raycast(BackCheck(), Vector3.down, actorData.movement_groundDepth))
        {
            return true;
        }

        return false;
    }

    private void OnDrawGizmos()
    {
        //GroundCheck
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(FrontCheck(), FrontCheck() + Vector3.down * actorData.movement_groundDepth);
        Gizmos.DrawLine(BackCheck(), BackCheck() + Vector3.down * actorData.movement_groundDepth);
    }

    public void GravityCheck()
    {
        // Gravity is off while grounded to stop sliding on slopes; dead actors always fall.
        if (!IsGrounded() || actorManager.isDead())
        {
            RB.useGravity = true;
            return;
        }
        else
        {
            RB.useGravity = false;
        }
    }
    #endregion
}
