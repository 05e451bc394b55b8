/*
 * Entity that, after the base Model lookup, caches the first AttackCollider and EnvironmentAttack
 * found on itself or its children.
 */
using UnityEngine;

public class EntityTree : Entity
{
    public AttackCollider attackCollider;
    public EnvironmentAttack environmentAttack;
    protected override void Awake()
    {
        // Runs the base lookup first so that model is set as it is for any Entity.
        base.Awake();
        attackCollider = GetComponentInChildren<AttackCollider>();
        environmentAttack = GetComponentInChildren<EnvironmentAttack>();
    }

    void Update()
    {
        
    }
}
