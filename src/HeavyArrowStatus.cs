/*
 * Moves an arrow marker toward a destination at a set height over terrain and sends it back under
 * its parent. Start records its local start position and hides it. Each MoveArrow call shows it,
 * eases it toward the target and toward the nearest Terrain hit below, and stores the result for
 * KeepMovedPosition to restore. ResetPosition puts it back and hides it again.
 */
using System.Linq;
using UnityEngine;

public class HeavyArrowStatus : MonoBehaviour
{
    public float MoveSpeed = 3;
    Vector3 positionToKeep;
    Vector3 arrowResetPos;
    float distanceFromGround;

	private void Start()
    {
        arrowResetPos = gameObject.transform.localPosition;
        gameObject.SetActive(false);
	}

	public void MoveArrow(Vector3 destination)
    {
        gameObject.SetActive(true);
        // Each call covers only part of the gap, so MoveArrow must be called every frame. At
        // MoveSpeed 3 and 60 fps each call covers 5%.
        transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * MoveSpeed);

        Vector3 locationP = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        RaycastHit[] hits;

        // The ray starts 1 unit above the arrow and reaches 10 units down, so it finds ground up
        // to 9 units below the arrow.
        hits = Physics.RaycastAll(locationP, -Vector3.up, 10);

        Debug.DrawRay(locationP, -Vector3.up, Color.white);
        // RaycastAll results are unordered, so the terrain hits are taken nearest first.
        if (hits.Any(hit => hit.collider.gameObject.CompareTag("Terrain")))
        {
            RaycastHit hit = hits.OrderBy(h => h.distance).First(h => h.collider.gameObject.CompareTag("Terrain"));
            Vector3 adjustedHeight = new Vector3(hit.point.x, hit.point.y + distanceFromGround, hit.point.z);
            transform.position = Vector3.Lerp(transform.position, adjustedHeight, Time.deltaTime * 2);
        }

        positionToKeep = transform.position;
	}

    public void KeepMovedPosition()
    {
        transform.position = positionToKeep;
    }

    public void ResetPosition()
    {
        transform.position = gameObject.transform.parent.transform.position;
        gameObject.transform.localPosition = arrowResetPos;
        gameObject.SetActive(false);

    }
}
