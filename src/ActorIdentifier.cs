/*
 * Static helpers turn a collider hit into the actor object it belongs to, by walking up to a
 * parent tagged "Actor", and then fetch that actor's ActorHealth or compare teams.
 */
using UnityEngine;

public static class ActorIdentifier
{
    /// <summary>
    /// Returns the nearest ancestor tagged Actor, or null when there is none.
    /// </summary>
    public static GameObject VerifyTarget(Collider _other, GameObject _default)
    {
        GameObject newTarget = FindParentWithTag(_other.gameObject, _default, "Actor");

        if (newTarget != null)
        {
            return newTarget;
        }
        return null;
    }

    public static ActorHealth VerifyHealth(Collider _other, GameObject _default)
    {
        GameObject target = VerifyTarget(_other, _default);
        // VerifyTarget returns null when no tagged parent exists, and then there is no health.
        ActorHealth health = target != null ? target.GetComponent<EntityActor>().actorHealth : null;

        return health;
    }

    public static bool TargetIsValid(GameObject _Target, GameObject _Self)
    {
        if(_Target != null && _Target.tag == "Actor" && _Target != _Self)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Returns the target with true, unless it is null, is named "Nothing" or equals _default; in
    /// those cases it returns _default with false.
    /// </summary>
    public static (GameObject, bool) TargetSafeCheck(GameObject _target, GameObject _default)
    {
        if(_target != null && (_target).name != "Nothing" && !_target.Equals(_default))
        {
            return (_target, true);
        }
        return (_default, false);
    }

    /// <summary>
    /// The search starts at the parent, so the collider's own object is never tested. A hitbox
    /// child of an actor root resolves to the root, but a collider on the root itself gives null.
    /// </summary>
    static GameObject FindParentWithTag(GameObject childObject, GameObject _default, string _tag = "Actor")
    {
        Transform t = childObject.transform;

        while (t.parent != null)
        {
            if (t.parent.tag == _tag)
            {
                return t.parent.gameObject;
            }
            t = t.parent.transform;
        }
        return null; // Could not find a parent with given tag.
    }

    /// <summary>
    /// Both objects need an EntityActor. The result is true when the teams differ or the target's
    /// team is None, so two None actors may attack each other.
    /// </summary>
    public static bool canAttack(GameObject _self, GameObject _target)
    {
        Team t1 = _self.GetComponent<EntityActor>().team;

        Team t2 = _target.GetComponent<EntityActor>().team;

        if (t1 != t2 || t2 == Team.None)
        {
            return true;
        }
        else return false;
    }
}
