using UnityEngine;

/// <summary>
/// Play-mode gizmo from the parent to ActorTargeting.Target. Needs an EntityActor on this object
/// or a parent.
/// </summary>
public class TargetLineGizmo : MonoBehaviour
{
    //Offset
    public Vector3 selfOffset;
    public Vector3 targetOffset;

    public Color WireColor = Color.white;

    //Held reference
    [SerializeField]
    private ActorTargeting actorTargeting;

    //If in bad practice, im saving time
    private void Awake()
    {
        //Get reference to actor target script (Unity)
        actorTargeting = GetComponentInParent<EntityActor>().actorTargeting;
    }

    //Method that draws gizmos on the scene so you have visual indication when calling an actor "Targeted"
    private void OnDrawGizmos()
    {
        //So the first frame stuff isnt null
        if(!Application.isPlaying)
        {
            // Awake has not run in edit mode, so actorTargeting may be unset.
            return;
        }

        //Basic
        Gizmos.color = WireColor;

        // When Target is null the parent is written in as Target. Drawing this gizmo therefore
        // changes ActorTargeting state.
        if (actorTargeting.Target != null)
        {
            Gizmos.DrawLine(transform.parent.transform.position+selfOffset, actorTargeting.Target.transform.position+targetOffset);
        }
        else
        {
            //If the actor has nobody does have a target, this will set itself as a target (this is actually so i can see where a raycast is finishing aah! bad practice)
            actorTargeting.Target = transform.parent.gameObject;
        }
        //Debug
        Debug.Log(actorTargeting.Target);
    }
}
