/*
 * Chooses and holds the lock-on target for one actor; this is a plain object built from the
 * actor's EntityActor, and Target equal to the actor's own object means no target. When nothing is
 * held, TargettingUpdate acquires the nearest valid enemy. While movement input is given, it
 * switches to the enemy most in line with that input, and drops the current target once it leaves
 * range, is on the same team or is downed. Each change sets or clears the rotation's targetLocking
 * flag.
 */
using UnityEngine;

public class ActorTargeting
{
    [SerializeField]
    public GameObject Target;

    private GameObject actor;
    private EntityActor actorManager;
    private ActorData actorData;

    float closestTargetDist;
    float smallestAngle;

    public ActorTargeting(EntityActor _actorManager)
    {
        actorManager = _actorManager;

        actor = actorManager.gameObject;
        actorData = actorManager.actorData;

        closestTargetDist = float.MaxValue;
        smallestAngle = float.MaxValue;
        Target = actor;
    }

    public void TargettingUpdate()
    {
        // Both trackers are reset on every call, so no comparison carries over from an earlier
        // frame.
        closestTargetDist = float.MaxValue;
        smallestAngle = float.MaxValue;

        if (Target == actor)
        {
            foreach (GameObject _actorObject in Blackboard.instance.Actors)
            {
                float tDist = Vector3.Distance(actor.transform.position, _actorObject.transform.position);
                Ability tAbility = _actorObject.GetComponent<EntityActor>().activeAbility;

                // A later actor replaces the choice only when strictly closer, so the nearest
                // in-range enemy that is not downed ends up as Target.
                if (_actorObject != actor && CheckTargetValid(_actorObject) && tDist <= actorData.targetting_distanceLimit && tDist < closestTargetDist)
                {
                    if (tAbility == null || tAbility.GetType() != typeof(StatusDowned))
                    {
                        closestTargetDist = tDist;
                        Target = _actorObject.gameObject;
                        actorManager.actorRotation.targetLocking = true;
                    }

                }
            }
        }

        else if (actorManager.actorInput.direction != Vector3.zero)
        {
            if (actorManager.activeAbility != null && actorManager.activeAbility.GetType() == typeof(AbilityDodge))
            {
                // A dodge in progress freezes the current choice.
                return;
            }

            foreach (GameObject _actorObject in Blackboard.instance.Actors)
            {
                Vector3 targetDir = _actorObject.transform.position - actor.transform.position;
                targetDir = targetDir.normalized;
                // This is the angle in degrees between the enemy's direction and the input: an
                // enemy straight ahead gives 0 and one directly to the side gives 90. The enemy is
                // taken if the angle is under targetting_targetChangeAngleLimit and smaller than
                // any seen so far in this call.
                float angle = Mathf.Acos(Vector3.Dot(targetDir, actorManager.actorInput.direction)) * Mathf.Rad2Deg;
                float tDist = Vector3.Distance(actor.transform.position, _actorObject.transform.position);
                Ability tAbility = _actorObject.GetComponent<EntityActor>().activeAbility;

                if (_actorObject == actor ||
                    !CheckTargetValid(_actorObject) ||
                    tDist > actorData.targetting_distanceLimit ||
                    (tAbility != null && tAbility.GetType() == typeof(StatusDowned)))
                {
                    if (_actorObject == Target)
                    {
                        Target = actor;
                        actorManager.actorRotation.targetLocking = false;
                    }

                    continue;
                }

                if (angle < actorData.targetting_targetChangeAngleLimit && angle < smallestAngle)
                {
                    smallestAngle = angle;

                    Target = _actorObject.gameObject;

                    actorManager.actorRotation.targetLocking = true;
                }
            }
        }

    }

    /// <summary>
    /// A target is valid only when it is present and on a different team; null counts as invalid.
    /// </summary>
    public bool CheckTargetValid(GameObject target)
    {
        if (target != null)
        {
            Team tTarget = target.GetComponent<EntityActor>().team;

            if (actorManager.team != tTarget)
            {
                return true;
            }
            else
                return false;
        }
        return false;
    }
}
