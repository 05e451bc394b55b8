using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One health bar on the health canvas: the actor it belongs to, the point it follows, and the
/// other bars that overlap it on screen, which HealthCanvasController pushes it away from.
/// </summary>
public class HealthUIController : MonoBehaviour
{
    public GameObject actor;
    public Transform healthUIWorldTargetPos;
    public bool moveUI;
    public List<GameObject> collidingObjs = new List<GameObject>();

    // Screen pixels between two bar centres below which the bars overlap.
    [SerializeField] float overlapDistance = 60f;

    void Update()
    {
        collidingObjs.Clear();
        foreach (Transform bar in transform.parent)
        {
            if (bar != transform && bar.gameObject.activeInHierarchy && bar.GetComponent<HealthUIController>() != null
                && Vector2.Distance(bar.position, transform.position) < overlapDistance)
            {
                collidingObjs.Add(bar.gameObject);
            }
        }
    }
}
