/*
 * Draws the rings around an actor every frame. LateUpdate turns the charge and team rings to face
 * along the camera's z, points the direction ring along the actor's level input, and fills the
 * charge image while an attack is held. It then shows or hides the lock-on ring by target validity
 * and last sets the ring's height from the terrain. Input, attack and targeting state are read
 * from actorManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActorStatusRingManager : MonoBehaviour
{
    public EntityActor actorManager;
    Color teamColour = Color.red;
    public GameObject DirectionRing;
    public GameObject ChargeRing;
    public Image chargeImage;
    public float statusCursorMoveSpeed = 5;
    public float minDistanceFromGround = 1.5f;
    bool changeColour;
    public GameObject BaseRing;
    public GameObject LockOnRing;
    public GameObject TeamRing;

    Team team;
    Vector3 statusCursorResetPos;

    Vector3 positionToKeep;

    void Start()
    {
        statusCursorResetPos = transform.localPosition;
        // The lock-on ring stays hidden until UpdateLockOn first finds a valid target.
        LockOnRing.SetActive(false);
    }

    #region Methods
    void LookAtCamera()
    {
        Vector3 lookDir = -Camera.main.transform.forward;
        // Only the z part of the camera's backward vector is kept, so the rings face along world
        // z, forward or back by its sign.
        lookDir = new Vector3(0, 0, lookDir.z);

        ChargeRing.transform.rotation = Quaternion.LookRotation(lookDir, Vector3.up);
        // The second assignment keeps the look rotation's angles and lays the ring flat with 90 on
        // x.
        ChargeRing.transform.rotation = Quaternion.Euler(90, ChargeRing.transform.rotation.eulerAngles.y, ChargeRing.transform.rotation.eulerAngles.z - 45);

        TeamRing.transform.rotation = Quaternion.LookRotation(lookDir, Vector3.up);
        TeamRing.transform.rotation = Quaternion.Euler(90, TeamRing.transform.rotation.eulerAngles.y, TeamRing.transform.rotation.eulerAngles.z + 113);
    }

    void UpdateDirectionRing()
    {
        // Zero input skips the update, so the ring keeps its last heading while the actor stands
        // still.
        if (actorManager.actorInput.direction != Vector3.zero)
        {
            Vector3 directionTemp = actorManager.actorInput.direction;

            directionTemp = new Vector3(directionTemp.x, 0, directionTemp.z);

            DirectionRing.transform.LookAt(directionTemp + actorManager.gameObject.transform.position, Vector3.up);
            DirectionRing.transform.rotation = Quaternion.Euler(90, DirectionRing.transform.rotation.eulerAngles.y, DirectionRing.transform.rotation.eulerAngles.z);
        }
    }

    void UpdateDirection()
    {
    }

    // sets the ring on the ground high above the stairs/ramps   x :  z
    public void KeepRingAboveSurface()
    {
        // Takes the highest of four terrain samples 0.7 off diagonally, caps it at the parent's y
        // plus 0.3, then lifts it 0.1: samples 2.0, 2.4, 1.9 and 2.1 with the parent at 2.0 give
        // min(2.4, 2.3) + 0.1 = 2.4.
        float yPos = Terrain.activeTerrain.SampleHeight(transform.position + new Vector3(0.7f, 0, 0.7f));
        yPos = Mathf.Max(yPos, Terrain.activeTerrain.SampleHeight(transform.position + new Vector3(-0.7f, 0, -0.7f)));
        yPos = Mathf.Max(yPos, Terrain.activeTerrain.SampleHeight(transform.position + new Vector3(-0.7f, 0, 0.7f)));
        yPos = Mathf.Max(yPos, Terrain.activeTerrain.SampleHeight(transform.position + new Vector3(0.7f, 0, -0.7f)));

        yPos = Mathf.Min(yPos, transform.parent.position.y + 0.3f);

        transform.position = new Vector3(transform.position.x, yPos + 0.1f, transform.position.z);

    }

    public void KeepMovedPosition()
    {
        transform.position = positionToKeep;
    }

    // Reset the position 
    public void ResetPosition()
    {
        transform.position = transform.parent.transform.position;
        transform.localPosition = statusCursorResetPos;
    }

    void UpdateCharge()
    {
        if (actorManager.attack.holdNotBroken)
        {
            // Adds deltaTime divided by maxAttackChargeTime, so a full ring takes that many
            // seconds of unbroken hold; with 2 seconds at 60 frames per second each frame adds
            // about 0.0083.
            chargeImage.fillAmount += (1 / actorManager.attack.maxAttackChargeTime) * Time.deltaTime;

            if (chargeImage.fillAmount == 1)
            {
                chargeImage.color = new Color32(253, 219, 104, 255);
            }
        }
        // Runs after the charge step, so letting go of the ability input empties the ring and
        // restores the base colour in the same frame.
        if (!actorManager.actorInput.abilityAttackHeld)
        {
            chargeImage.fillAmount = 0;
            if (chargeImage.fillAmount == 0)
            {
                chargeImage.color = new Color32(214, 170, 21, 255);
            }
        }
    }

    void UpdateLockOn()
    {
        if (actorManager.actorTargeting.CheckTargetValid(actorManager.actorTargeting.Target))
        {
            if (!LockOnRing.activeSelf)//this is so it doesnt keep trying to load and unload all the time
            {
                LockOnRing.SetActive(true);
            }
        }
        else
        {
            if (LockOnRing.activeSelf)
            {
                LockOnRing.SetActive(false);
            }
        }
    }

    void UpdateTeam()
    {

    }

    void LateUpdate()
    {
        LookAtCamera();
        UpdateDirectionRing();
        UpdateCharge();
        UpdateLockOn();
        KeepRingAboveSurface();
    }

    public IEnumerator Delay()
    {
        yield return new WaitForSeconds(2.0f);
    }
    #endregion
}
