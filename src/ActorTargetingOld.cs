/*
 * Trigger-based lock-on for an actor whose collider sits on a child object; self is the parent,
 * and Target equal to self means no target. While a collider stays in the trigger, the object
 * returned by ActorIdentifier.VerifyTarget becomes Target unless its active ability is
 * StatusDowned. Every frame, DisengagementCheck drops the target once it is beyond distanceLimit,
 * dodging or downed, and clears targetLocking.
 */
using UnityEngine;

public class ActorTargetingOld : MonoBehaviour
{
    [SerializeField]
    public GameObject Target;
    [SerializeField]
    [Range(1, 30)]
    public float distanceLimit = 20;

    float targetBreakCooldown;

    GameObject IgnoreTarget;

    EntityActor actorManager;
    AttackCollider attackCollider;
    ActorRotation actorRotation;
    AbilityStateManager abilityStateManager;
    GameObject placeHolder;

    public GameObject self;

    private void Awake()
    {
        actorManager = GetComponentInParent<EntityActor>();
        attackCollider = actorManager.attackCollider;
        self = transform.parent.gameObject;

        actorRotation = actorManager.actorRotation;
        abilityStateManager = transform.GetComponentInParent<AbilityStateManager>();

        // Starting at self keeps CheckTargetSelf true until something is acquired.
        Target = self;
    }

    public void OnTriggerStay(Collider other)
    {
        GameObject target = ActorIdentifier.VerifyTarget(other, Target);

        if (target == self)
        {
            return;
        }

        if (target != null)
        {
            // A target with no active ability can be locked; otherwise any ability except
            // StatusDowned allows it.
            if(target.GetComponent<EntityActor>().activeAbility != null)
            {
                if (target.GetComponent<EntityActor>().activeAbility.GetType() != typeof(StatusDowned))
                {
                    Debug.Log(target.name);
                    actorRotation.targetLocking = true;

                    Target = target;
                    return;
                }
            }
            else
            {
                Debug.Log(target.name);
                actorRotation.targetLocking = true;

                Target = target;
                return;
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {

    }

    public void DisengagementCheck()
    {
        // Unity's bool conversion is false for a null or destroyed object, so a removed target is
        // skipped here.
        if (Target)
        {
            Debug.Log(self.name + " target is: " + Target.name);
            // The target needs an AbilityStateManager; a null ActiveAbility (Ready) passes the type checks.
            Ability tAbility = Target.GetComponent<AbilityStateManager>().ActiveAbility;

            if(Vector3.Distance(self.transform.position, Target.transform.position) > distanceLimit ||
                tAbility?.GetType() == typeof(AbilityDodge) || tAbility?.GetType() == typeof(StatusDowned))
            {
                Debug.Log("disengaging " + Target.name);
                Target = self;
                actorRotation.targetLocking = false;
                return;
            }
        }
    }

    public void Update()
    {
        DisengagementCheck();
    }

    public bool CheckTargetSelf()
    {
        if (Target == self)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// True only when a target other than self is held and that target belongs to another team.
    /// </summary>
    public bool CheckTargetValid()
    {
        if(CheckTargetSelf() == false)
        {
            Team tTarget = Target.GetComponent<EntityActor>().team;

            if(actorManager.team != tTarget)
            {
                return true;
            }
            else
                return false;
        }
        return false;
    }
}
