/*
 * Each frame places this object on its parent's local z at ListenerPosition times the distance
 * from the parent to the camera manager's center. For example, 0.5 with the center 20 units away
 * gives z = 10.
 */
using UnityEngine;

public class CameraListener : MonoBehaviour
{
    CameraManager cameraManager;
    [SerializeField] [Range(1, 20)] float minDistanceFromCenter = 10;
    [SerializeField] [Range(0, 5)] float minDistanceFromCamera = 0;
    [SerializeField] [Range(0, 1)] float ListenerPosition = .5f;
    private void Awake()
    {
        cameraManager = Camera.main.GetComponent<CameraManager>();

        if (minDistanceFromCenter < minDistanceFromCamera + 1)
        {
            minDistanceFromCenter = minDistanceFromCamera + 1;
        }
    }

    private void LateUpdate()
    {
        transform.localPosition = new Vector3(0, 0, ListenerBoundary());
    }

    float ListenerRange()
    {
        return (ListenerPosition * (Vector3.Distance(transform.parent.position, cameraManager.center)));
    }

    float ListenerBoundary()
    {
        return ListenerRange();
    }

    private void OnDrawGizmos()
    {
        // cameraManager is set only in Awake, so the gizmo is drawn only while playing.
        if (!Application.isPlaying)
        {
            return;
        }

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
        Gizmos.DrawLine(transform.position, cameraManager.center);
    }
}
