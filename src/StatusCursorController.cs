using System.Linq;
using UnityEngine;

/// <summary>
/// Moves a cursor toward a destination while keeping it a set height above ground tagged Terrain.
/// </summary>
public class StatusCursorController : MonoBehaviour
{
    public float statusCursorMoveSpeed = 5f;
    public float minDistanceFromGround = 1.5f;

    private Vector3 statusCursorResetPos;

    private Vector3 positionToKeep;

    void Start()
    {
        statusCursorResetPos = transform.localPosition;
    }

    void Update()
    {
        
    }

    public void MoveStatusCursor(Vector3 destination)
    {
        // move towards destination
        transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * statusCursorMoveSpeed);

        // keep status cursor above ground as player moves
        // raycast startpos is player's position + height just to make sure raycast ALWAYS starts on top of the ground
        Vector3 raycastStartPos = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        RaycastHit[] hits = Physics.RaycastAll(raycastStartPos, -Vector3.up, 10f); // raycast downwards towards the ground
        Debug.DrawRay(raycastStartPos, -Vector3.up, Color.white);
        if(hits.Any(hit => hit.collider.gameObject.CompareTag("Terrain"))) // if raycast hit the ground
        {
            // place the status cursor just above ground - minDistanceFromGround
            RaycastHit closestGround = hits.OrderBy(hit => hit.distance).First(hit => hit.collider.gameObject.CompareTag("Terrain"));
            Vector3 newStatusCursorPos = new Vector3(closestGround.point.x, closestGround.point.y + minDistanceFromGround, closestGround.point.z);
            // The height adjustment eases at a fixed rate of 2 per second, separate from the move
            // speed.
            transform.position = Vector3.Lerp(transform.position, newStatusCursorPos, Time.deltaTime * 2);
        }

        // keep current position to avoid status cursor from snapping back to train position as player stops and raycast hits train collider again
        this.positionToKeep = this.transform.position;
        
    }

    public void KeepMovedPosition()
    {
        this.transform.position = positionToKeep;
    }

    public void ResetPosition()
    {
        // Moves to the parent first, then restores the local offset recorded in Start.
        transform.position = transform.parent.transform.position;
        transform.localPosition = statusCursorResetPos;
    }
}
