using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Crowd Control settings: only the Ashborn within zoneRange of this object fight; the others
/// are kept dormant (AIVashkir.isDormant) and listed in dormantAIs, which the camera leaves out.
/// </summary>
public class CrowdControlAI : MonoBehaviour
{
    public float zoneRange = 10f;
    public List<GameObject> dormantAIs = new List<GameObject>();

    void Update()
    {
        dormantAIs.Clear();
        foreach (GameObject ashborn in Blackboard.instance.Ashborn)
        {
            if (ashborn == null)
            {
                continue;
            }
            // The zone is a circle on the ground, as ZoneGizmo draws it.
            Vector3 offset = ashborn.transform.position - transform.position;
            offset.y = 0;
            bool outside = offset.magnitude > zoneRange;
            if (outside)
            {
                dormantAIs.Add(ashborn);
            }
            AIVashkir ai = ashborn.GetComponent<AIVashkir>();
            if (ai != null)
            {
                ai.isDormant = outside;
            }
        }
    }
}
