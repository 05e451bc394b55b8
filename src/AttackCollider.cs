/*
 * Tracks the defence colliders inside this trigger. When PushDamagePackage is called with a
 * package loaded, it sends that package as a damage request to each actor behind those colliders.
 * LoadPackage must come before the push. ResetAttackCollider forgets which actors were hit, so the
 * next attack can hit them again, and ResetDamagePackage drops the package. Colliders join the
 * list in OnTriggerStay and leave it in OnTriggerExit.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackCollider : MonoBehaviour
{
    private GameObject Self;

    public DamagePackage damagePackage;

    public bool packageLoaded =false;

    public List<Collider> collidersInRange;
    private List<GameObject> actorsAttacked;


    private void Awake()
    {
        actorsAttacked = new List<GameObject>();
        Self= GetComponentInParent<Entity>().gameObject;
    }

    public void ResetDamagePackage()
    {
        damagePackage= null;
        packageLoaded=false;
    }
  
    private void OnTriggerStay(Collider other)
    {
        // Only colliders named exactly "Defence Collider" are tracked. The Contains check stops
        // the repeated Stay calls from adding the same collider twice.
        if (other.name.Equals("Defence Collider") && !collidersInRange.Contains(other))
        {
            collidersInRange.Add(other);
        }
    }

    public void PushDamagePackage()
    {
        Debug.Log("Damage package : " + packageLoaded.ToString());
        // Gets animation event to push relevant ADP through to colliders in range.
        if (packageLoaded)
        {
            // Combo packages live on the ActorData asset that actors share, so the attacker is set
            // as the package is pushed.
            damagePackage.Attacker = Self;
            foreach (Collider col in collidersInRange)
            {
                GameObject target = ActorIdentifier.VerifyTarget(col, Self);

                // actorsAttacked limits each target to one hit per attack, even when several of
                // its colliders are in range. The attacker's own colliders are skipped.
                if (!(target.Equals(Self)) && !actorsAttacked.Contains(target))
                {
                    Debug.Log(Self.name+"Attack path cleared YEET YEET");
                    target.GetComponent<EntityActor>().actorHealth.DamageRequest(damagePackage);
                    actorsAttacked.Add(target);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (collidersInRange.Contains(other))
        {
            collidersInRange.Remove(other);
        }
    }

    public void ResetAttackCollider()
    {
        actorsAttacked.Clear();
        packageLoaded = false;
    }

    public void LoadPackage(DamagePackage _damagePackage)
    {
        damagePackage = _damagePackage;
        packageLoaded = true;
        Debug.Log("PackageLoaded");
    }

    public bool DefenceColliderInRange(Collider collider)
    {

        if (collidersInRange.Contains(collider))
        {
            return true;
        }
        return false;
    }
}
