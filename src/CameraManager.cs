using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frames the actors near the current center: it weights their positions into a center, zooms by
/// how far apart they are and eases the offsets, height and field of view toward their targets each
/// frame.
/// </summary>
public class CameraManager : MonoBehaviour
{

    [Header("Crowd Control")]
    [SerializeField] CrowdControlAI crowdControl;

    [Header("Potential Targets")]
    [SerializeField] GameObject[] targets;
    [SerializeField] GameObject[] partyTargets;
    [SerializeField] GameObject[] ashborn;

    [Header("Current Camera Targets")]
    [SerializeField] List<GameObject> currentCameraTargets;

    [Header("Live Distances")]
    public float currentDistance;
    public float greatestDistance;

    [Header("Live Offset")]
    [SerializeField] [Range(-10, 30)] float offsetY = 3;
    [SerializeField] [Range(-50, 20)] float offsetZ = -30;
    [Header("Height Offset")]
    [SerializeField] Vector3 actorHeightOffset = new Vector3(0, .5f, 0);
    [SerializeField] Vector3 actorHeightOffsetCurrent;
    float minOffsetYCurrent;

    [Header("Camera Distance")]
    [SerializeField] float standardCameraDist = 17;
    [SerializeField] float soloDistance = 20;
    [SerializeField] float minCameraDist = 15;
    [SerializeField] float maxCameraDist = 25;
    [SerializeField] float ignoreActorDist = 6;
    [SerializeField] float orientationChangePoint = 10;

    [Header("Camera Offset Y")]
    [SerializeField] float maxOffsetY = 2;
    [SerializeField] float minOffsetYOneTarget = 5;
    [SerializeField] float minOffsetYMultiTarget = 2;

    [Header("Camera Offset Z")]
    [SerializeField] float maxOffsetZ;
    [SerializeField] float minOffsetZ = -12;

    [Header("Camera Weights")]
    [SerializeField] float firstPartyWeight = 1f;
    [SerializeField] float aiAttackingWeight = 0.9f;
    [SerializeField] float deadPartyWeight = 0.8f;
    [SerializeField] float aiBystanderWeight = 0.3f;

    [Header("Impact Effects")]
    public bool cameraShake;
    float timer;
    public float shakeDuration = 0.1f;
    public float shakeAmount = 0.05f;
    public float impactZoom;

    [Header("Actor Zoom")]
    [SerializeField] float actorZoomOffset = 5;
    [SerializeField] float actorZoomAmount = 8;
    [SerializeField] float actorZoomOffsetY = 4;
    [SerializeField] Vector3 actorZoomHeightOffset = new Vector3(0, .75f, 0);

    [Header("Actor Zoom Switch")]
    public bool cameraMovementEnabled;
    Vector3 previousCenter;
    bool zoomChangesReverted;

    [SerializeField] bool FOVON = true;

    [HideInInspector] public Vector3 center = Vector3.one;

    Vector3 lookPos = Vector3.one;

    #region Update      
    void Start()
    {
        cameraMovementEnabled = true;
        zoomChangesReverted = true;

        center = Vector3.one;
        lookPos = center;
        currentDistance = 0;
        minOffsetYCurrent = minOffsetYOneTarget;
        actorHeightOffsetCurrent = actorHeightOffset;
        timer = shakeDuration;

        if (crowdControl == null)
        {
            crowdControl = FindObjectOfType<CrowdControlAI>();
        }

        //Epic game ready camera positioning [LEAVE THIS AS THE LAST TWO LINES]
        transform.position = new Vector3(95.478f, 8f, 67.35f);
        // Fixed opening pose; LateUpdate moves the camera from this pose on its first frame.
        transform.rotation = new Quaternion(0.19082147f, -0.65257f, 0.17485563f, 0.7121553f);
    }

    private void LateUpdate()
    {
        // Runs before the position update, so this frame's field of view uses last frame's
        // greatestDistance.
        FOVAdjust();

        //Update camera position to target things
        if (cameraMovementEnabled)
        {
            //Adjust the player offset value
            actorHeightOffsetCurrent = new Vector3(actorHeightOffsetCurrent.x, Mathf.Lerp(actorHeightOffsetCurrent.y, actorHeightOffset.y, Time.unscaledDeltaTime), actorHeightOffsetCurrent.z);

            // An ActorZoom call moved the center; the saved center is put back before normal
            // tracking runs, so tracking goes on from the group and its fresh center is kept.
            if (!zoomChangesReverted)
            {
                center = previousCenter;
                zoomChangesReverted = true;
            }
            UpdateTargetPosition();
        }

        //Always update the position of the camera
        UpdateCameraPositionRotation();

        //Enable camera shake effect on certain context ex. impact
        if (cameraShake)
        {
            if (timer > 0)
            {
                // Shake adds to the already set position, so it is cleared next frame when
                // UpdateCameraPositionRotation sets the position again.
                transform.localPosition = transform.localPosition + Random.insideUnitSphere * shakeAmount;
                timer -= Time.deltaTime;
            }
            else
            {
                timer = shakeDuration;
                cameraShake = false;
            }
        }
    }
    #endregion

    #region Position Updaters
    void UpdateTargetPosition()
    {
        LocatePlayers();
        FindMaxDiameter();
        FindCenter();
        SetYOffset();
    }

    void UpdateCameraPositionRotation()
    {
        //Calc center point
        lookPos = Vector3.Lerp(lookPos, center, Time.unscaledDeltaTime * 3);

        //Change orientation at maxDistance / switch offsets
        if (greatestDistance > orientationChangePoint)
        {
            offsetY = Mathf.Lerp(offsetY, maxOffsetY, Time.unscaledDeltaTime);
            offsetZ = Mathf.Lerp(offsetZ, maxOffsetZ, Time.unscaledDeltaTime);
        }
        else
        {
            offsetY = Mathf.Lerp(offsetY, minOffsetYCurrent, Time.unscaledDeltaTime);
            offsetZ = Mathf.Lerp(offsetZ, minOffsetZ, Time.unscaledDeltaTime);
        }

        // Every axis gets the same distance, so the camera backs off along a diagonal; impactZoom
        // cuts the distance, for example distance 17 with impact 3 gives 14 per axis.
        Vector3 desiredCameraPosition = (-currentDistance + impactZoom) * Vector3.one;
        desiredCameraPosition.y += offsetY;
        desiredCameraPosition.z -= offsetZ;

        //Apply camera settings each tick
        transform.position = lookPos - desiredCameraPosition;
        // The height offset tilts the view up or down a little above the look point.
        transform.rotation = Quaternion.LookRotation(lookPos - transform.position + actorHeightOffsetCurrent);
    }
    #endregion

    #region EncounterControl Property
    void LocatePlayers()
    {
        // An empty Blackboard list leaves the last array in place, so the camera keeps its last
        // targets instead of none.
        if (Blackboard.instance.Actors.Count > 0)
        {
            targets = Blackboard.instance.Actors.ToArray();
        }
        if (Blackboard.instance.Villagers.Count > 0)
        {
            partyTargets = Blackboard.instance.Villagers.ToArray();
        }
        if (Blackboard.instance.Ashborn.Count > 0)
        {
            ashborn = Blackboard.instance.Ashborn.ToArray();
        }
    }
    #endregion

    #region Center Calculators
    void FindCenter()
    {
        Vector3 weightPositionSum = new Vector3(0, 0, 0);
        float sumOfWeights = 0;

        foreach (GameObject obj in targets)
        {
            // Dormant AIs and actors 6 or more units (ignoreActorDist) from the last center are
            // dropped, so the center follows the group it already holds and far actors cannot pull
            // it away.
            if ((crowdControl != null && crowdControl.dormantAIs.Contains(obj))
                || Vector3.Distance(obj.transform.position, center) >= ignoreActorDist)
            {
                if (currentCameraTargets.Contains(obj))
                {
                    currentCameraTargets.Remove(obj);
                }
                continue;
            }
            else
            {
                if (!currentCameraTargets.Contains(obj))
                {
                    currentCameraTargets.Add(obj);
                }
            }

            float weight = weightPicker(obj);
            weightPositionSum += obj.transform.position * weight;
            sumOfWeights += weight;
        }
        if (sumOfWeights == 0)
        {
            // With no weighted actor the center jumps to the first party member; this needs at
            // least one Villager at some point or it throws.
            center = partyTargets[0].transform.position;
            return;
        }

        center = weightPositionSum / sumOfWeights;
    }

    void FindMaxDiameter()
    {
        float greatestDist = 0;
        float dist = 0;

        // Compares each pair of actors near the center once and keeps the largest gap; one actor
        // or none leaves it at 0.
        for (int i = 0; i < targets.Length - 1; i++)
        {
            if (Vector3.Distance(targets[i].transform.position, center) >= ignoreActorDist) continue;
            for (int j = i + 1; j < targets.Length; j++)
            {
                if (Vector3.Distance(targets[j].transform.position, center) >= ignoreActorDist) continue;
                Vector3 p1 = targets[i].transform.position;
                Vector3 p2 = targets[j].transform.position;
                dist = Vector3.Distance(p1, p2);
                if (dist > greatestDist)
                {
                    greatestDist = dist;
                }
            }
        }
        greatestDistance = greatestDist;

        if (greatestDistance > maxCameraDist)
        {
            // If distance is above the camera scale maxDistance, go back to normal distance
            currentDistance = Mathf.Lerp(currentDistance, standardCameraDist, Time.unscaledDeltaTime * 3);
        }
        else if (currentCameraTargets.Count == 1)
        {
            // Only display one actor doesn't cause crazy zoom, instead stays small then zoom out if another target enters
            currentDistance = Mathf.Lerp(currentDistance, Mathf.Lerp(soloDistance, maxCameraDist, greatestDistance / maxCameraDist), Time.unscaledDeltaTime * 3);
        }
        else
        {
            // Zoom in based on the greatest distance between multiple actors
            currentDistance = Mathf.Lerp(currentDistance, Mathf.Lerp(minCameraDist, maxCameraDist, greatestDistance / maxCameraDist), Time.unscaledDeltaTime * 3);
        }
    }
    #endregion

    #region Helper Methods
    float weightPicker(GameObject obj)
    {
        //returns weights based on the object's type
        Team team = obj.GetComponent<EntityActor>().team;

        // Playable characters has weighted priority normally
        if (team == Team.TeamA)
        {
            // Dead Actors dont get camera priority
            if (obj.GetComponent<EntityActor>().actorHealth.health <= 0)
            {
                return deadPartyWeight;
            }

            return firstPartyWeight;
        }
        // AI attacking actors get lower priority than the playable character
        else if (team == Team.TeamB)
        {
            return aiAttackingWeight;
        }

        // AI that arn't attacking have the low bystander priority
        return aiBystanderWeight;
    }

    // Y Offset when there are other targets
    void SetYOffset()
    {
        if (currentCameraTargets.Count == 1)
        {
            // Only one target do not change offsetMinY
            minOffsetYCurrent = minOffsetYOneTarget;
            return;
        }

        // AI In Camera Focus
        foreach (GameObject obj in currentCameraTargets)
        {
            if (obj.GetComponent<EntityActor>().team == Team.TeamB)
            {
                //Adjust the offset for enemies in view
                minOffsetYCurrent = minOffsetYMultiTarget;
                return;
            }
        }

        // Default Value
        minOffsetYCurrent = minOffsetYOneTarget;
    }

    //Party center used for zooming after a party member defeats an enemy
    Vector3 GetPartyCenter()
    {
        Vector3 sum = new Vector3(0, 0, 0);
        for (int i = 0; i < partyTargets.Length; i++)
        {
            sum += partyTargets[i].transform.position;
        }

        // An empty partyTargets divides by zero and gives NaN components.
        return sum / partyTargets.Length;
    }
    #endregion

    #region Zoom In
    //Focuses camera on actor to create impact
    public void ActorZoom(GameObject actor)
    {
        //Block new zoom used by blackhole ability
        if (zoomChangesReverted) previousCenter = center;

        center = actor.transform.position;
        greatestDistance = 1;
        // Each call moves only part way, so the zoom needs calling every frame to settle.
        currentDistance = Mathf.Lerp(currentDistance, actorZoomAmount, Time.unscaledDeltaTime);
        minOffsetYCurrent = actorZoomOffsetY;
        actorHeightOffsetCurrent = new Vector3(actorHeightOffsetCurrent.x, Mathf.Lerp(actorHeightOffsetCurrent.y, actorZoomHeightOffset.y, Time.unscaledDeltaTime), actorHeightOffsetCurrent.z);

        zoomChangesReverted = false;
    }
    #endregion

    #region Zoom Out
    // Zoom effect used on enemy impact
    public void ZoomImpact(float _force = 3.0f, float _time = 1f, float _wait = 0.0f)
    {
        StartCoroutine(zoomForce(_force, _time, _wait));
    }

    IEnumerator zoomForce(float _force = 3.0f, float _time = 1f, float _wait = 0.0f)
    {
        float timer = 0f;

        // Eases impactZoom up to the force over _time in unscaled time, holds it for _wait in
        // scaled time, then decays it and snaps it to 0.
        while (timer < _time)
        {
            timer += Time.unscaledDeltaTime;
            impactZoom = Mathf.Lerp(0, _force, timer / _time);
            yield return null;
        }

        yield return new WaitForSeconds(_wait);

        while (impactZoom > 0.01f)
        {
            // Lerp toward 0 only nears zero and would stall at a tiny value, so the loop stops
            // below 0.01 and the final assignment snaps it.
            impactZoom = Mathf.Lerp(impactZoom, 0, Time.unscaledDeltaTime * 5);
            yield return null;
        }

        impactZoom = 0;
    }
    #endregion

    #region Debugging
    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, 1f);
        Gizmos.color = Color.white;
        Gizmos.DrawLine(transform.position, center);
    }

    #endregion

    void FOVAdjust()
    {
        if (FOVON)
        {
            // Two units of actor spread switches between wide 20 and close 12 field of view.
            if (greatestDistance >= 3)
            {
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 20, Time.deltaTime * 2);
            }
            else
            {
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 12, Time.deltaTime * 2);
            }
        }
        else
        {
            Camera.main.fieldOfView = 15;
        }
    }

}
