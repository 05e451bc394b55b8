/*
 * Keeps each child health UI element near its actor on screen every frame. A child eases toward
 * its actor's world target point, converted to screen coordinates. When the actor is close on
 * screen to another actor and the child overlaps other objects, the child is pushed away from the
 * mean position of those objects instead. The Blackboard on ActorManager supplies the actors for
 * the closeness check.
 */
using UnityEngine;

public class HealthCanvasController : MonoBehaviour
{
    public float resetUIDist = 140.0f;
    public float maxActorToUIDist = 120.0f;

    Blackboard blackboard;

    private void Start()
    {
        blackboard = GameObject.Find("ActorManager").GetComponent<Blackboard>();
    }

    void LateUpdate()
    {
        foreach (Transform child in transform)
        {
            HealthUIController child_controller = child.gameObject.GetComponent<HealthUIController>(); 

            // Screen distance in pixels between the element's current position and its
            // EntityActor's healthUITargetPos.
            float dist = Vector3.Distance(child.position, Camera.main.WorldToScreenPoint(child_controller.actor.GetComponent<EntityActor>().healthUITargetPos.position));
            // If neither branch runs, moveUI keeps its last value, so a pushed element stays where
            // it is until one of the distances grows past its limit.
            if (ClosestActorScreenDist(child_controller.actor.gameObject) > resetUIDist || dist > maxActorToUIDist)
            {
                child_controller.moveUI = false;

            }
            else if(child_controller.collidingObjs.Count > 0)
            {

                child_controller.moveUI = true;

                Vector3 weightedPos = Vector3.zero;

                foreach(GameObject obj in child_controller.collidingObjs) {
                    weightedPos += obj.transform.position;
                }

                weightedPos /= child_controller.collidingObjs.Count;

                Vector3 push_dir = (weightedPos - child.transform.position).normalized;

                // Moves toward a point 3 units away from the overlap centre. At 60 fps the factor
                // Time.deltaTime × 50 is about 0.83 of that step per frame.
                child.position = Vector3.Lerp(child.position, child.position + (-push_dir*3), Time.deltaTime * 50.0f);
            }

            if(!child_controller.moveUI)
            child.position = Vector3.Lerp(child.position, Camera.main.WorldToScreenPoint(child_controller.healthUIWorldTargetPos.position), Time.deltaTime * 15.0f);
        }
    }

    /// <summary>
    /// Returns the smallest screen distance from obj's health target to any other actor's. With no
    /// other actors it returns float.MaxValue, which counts as far away.
    /// </summary>
    float ClosestActorScreenDist(GameObject obj)
    {
        float minDist = float.MaxValue;
        Vector3 objScreenPosition = Camera.main.WorldToScreenPoint(obj.transform.GetComponent<EntityActor>().healthUITargetPos.position);
        foreach (var actors in blackboard.Actors)
        {
            if (actors != obj)
            {
                var actorsScreenPosition = actors.transform.GetComponent<EntityActor>().healthUITargetPos.position;
                float actorDist = Vector3.Distance(objScreenPosition, Camera.main.WorldToScreenPoint(actorsScreenPosition));
                if (minDist > actorDist)
                {
                    minDist = actorDist;
                }
            }
        }
        return minDist;
    }
}
