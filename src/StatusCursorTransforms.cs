using UnityEngine;

/// <summary>
/// Places a status cursor on the surface below a destination, blocked by any geometry between the
/// actor and that point.
/// </summary>
public class StatusCursorTransforms : MonoBehaviour
{
    [SerializeField] protected float raycastLength;
    [SerializeField] protected GameObject statusCursor;

    [SerializeField] public Vector3 cursorOffset;

    internal Vector3 newStatusCursorPos;

    private Vector3 rotationReset;

    private float charHeight;
    private float statusCursorRadius;

    private EntityActor actorManager;

    void Awake()
    {
        newStatusCursorPos = transform.position;

        actorManager = GetComponent<EntityActor>();
        // The height comes from the collider bounds at Awake, so later changes to the collider do
        // not update it.
        charHeight = GetComponent<Collider>().bounds.size.y;
        statusCursorRadius = statusCursor.GetComponent<SpriteRenderer>().bounds.size.x;
        rotationReset = statusCursor.transform.localRotation.eulerAngles;

        // The z rotation is cleared so that later rotations can add their own z value.
        rotationReset.z = 0;
    }

    public void StatusCursorUpdate(Vector3 oldPosition, Vector3 destination, float duration)
    {
        // Casts down from half a ray length above the destination, so ground up to half that
        // length above it is still found.
        Vector3 adjustedDestination = destination + Vector3.up * raycastLength / 2;
        Vector3 targetPos = GetHitPoint(adjustedDestination, Vector3.down * raycastLength);

        //Find startPos
        Vector3 startPos = transform.position + Vector3.up * charHeight / 2;
        // A second ray from mid-height on the actor stops at the first blocking surface on the way
        // to the destination.
        targetPos = GetHitPoint(startPos, targetPos - startPos);
        Debug.DrawLine(startPos, startPos + (targetPos - startPos), Color.blue);

        // duration is used as the lerp fraction, so 1 places the cursor at the target and 0 keeps
        // it at oldPosition.
        statusCursor.transform.position = Vector3.Lerp(oldPosition, targetPos + cursorOffset, duration);

        newStatusCursorPos = statusCursor.transform.position;
    }


    private Vector3 GetHitPoint(Vector3 startPos, Vector3 direction)
    {
        //Create ray to find where end position will be
        RaycastHit[] hits = Physics.RaycastAll(startPos, direction, direction.magnitude);
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        foreach (RaycastHit hit in hits)
        {
            // Actors and the cursor itself are ignored, so the nearest other collider along the
            // ray is used.
            if (!(hit.collider.CompareTag("Actor") || hit.collider.CompareTag("StatusCursor")))
            {
                Debug.Log("Ray just hit: " + hit.collider.gameObject + " = " + hit.collider.tag);
                return hit.point;
            }
        }

        // If nothing is hit, the point falls back to the ray's end.
        return startPos + direction;
    }

    private Vector3 GetNewCursorPos(Vector3 hitPoint)
    {
        // A point above the character's head is replaced by a point along the forward reach at
        // head height.
        if (hitPoint.y > transform.position.y + charHeight) //targetPos.y > height of char
        {
            //find new position of cursor is still on the player's Y
            RaycastHit[] newHits = Physics.RaycastAll(
            transform.position + Vector3.up * charHeight,
            transform.forward * actorManager.actorData.abilityHeavyAttack_prepReach
            );

            Vector3 targetPosForward = GetHitPoint(
                transform.position + Vector3.up * charHeight,
                transform.forward * actorManager.actorData.abilityHeavyAttack_prepReach);

            //set target position 1 status cursor width closer to the player
            Vector3 adjustedDestination = targetPosForward - (transform.forward * statusCursorRadius);

            //Find position of cursor on ground of adjusted destination
            Vector3 projectedCursorPos = GetHitPoint(adjustedDestination + (Vector3.up * raycastLength / 2), Vector3.down * raycastLength / 2);
            return projectedCursorPos + cursorOffset;
        }
        else
        {
            Vector3 adjustedDestination = hitPoint + (Vector3.up * raycastLength / 2);

            Vector3 projectedCursorPos = GetHitPoint(adjustedDestination, Vector3.down * raycastLength / 2);
            return projectedCursorPos + cursorOffset;
        }
    }

    private void AngleUpdate(Vector3 surfaceNormal)
    {
        //Rotate cursor to match surface normals of hit surface
        Vector3 targetRotation = surfaceNormal + rotationReset + Vector3.forward * statusCursor.transform.rotation.eulerAngles.z;
        statusCursor.transform.localRotation = Quaternion.Euler(targetRotation);
    }
}
