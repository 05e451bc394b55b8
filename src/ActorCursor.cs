/*
 * Each frame, after other updates have run, points this object toward the actor's direction input,
 * measured from its own position.
 */
using UnityEngine;

public class ActorCursor : MonoBehaviour
{
   
    [Header("Rotates")]
    EntityActor actorManager;
    AbilityStateManager abilityStateManager;
    ActorInput actorInput;
    
    [Range(0f, 1f)]
    [SerializeField] private float deadZoneThreshold = 0.1f;
    [SerializeField] private Vector3 positionOffset = new Vector3(0f, 0.3f, 0f);
    [SerializeField] private float dirDistance = 2.2f;
    [SerializeField] private Vector3 ArrowRotationOffset = new Vector3(180, 0, 0);
    // Start is called before the first frame update
    void Start()
    {
        abilityStateManager = GetComponentInParent<AbilityStateManager>();
        actorManager = GetComponentInParent<EntityActor>();
    }

    void LateUpdate()
    {
        Vector3 pos = actorManager.actorInput.ActorDirectionInput();
        pos += transform.position;
        // Vector3.right is passed as the up hint, so the roll follows the world x axis rather than
        // world up.
        transform.LookAt(pos, Vector3.right);
    }
    
}
