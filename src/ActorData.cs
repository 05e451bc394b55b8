/*
 * Holds one actor type's tuning values as a Unity asset made from the ScriptableObjects/ActorData
 * menu, and every actor that references the same asset reads the same numbers. ActorHealth reads
 * the health group, and ActorMovement reads the movement group for speed, slopes and ground
 * probes. ActorMovement's Acceleration also writes movement_speedGate back here, so that value is
 * shared too. The Range attributes only bound the Inspector sliders; values assigned in code are
 * not clamped.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ActorData", menuName = "ScriptableObjects/ActorData")]
public class ActorData : ScriptableObject
{
    #region Health Variables

    [Header("Health Variables")]
    public float health_maxVigour = 3;
    /// <summary>
    /// Starting resolve and its ceiling. Damage drains resolve before health, resolve is clamped to
    /// 0..this value, regen adds one point per interval up to it, and the shield bar shows resolve
    /// divided by it.
    /// </summary>
    public float health_maxResolve = 3;
    /// <summary>
    /// Regen interval at full health, clamped to 0.25..25 seconds. With maxVigour 3 and this at 5,
    /// health 3 gives 5 s, health 1 gives 15 s, and health 0.5 gives 30, which is clamped to 25.
    /// </summary>
    [Range(0.2f, 10)]
    public float health_baseRegenTime = 5;

    #endregion

    #region Movement Variables

    /// <summary>
    /// movement_baseSpeed is ActorMovement's starting currentSpeed and the lower bound of the
    /// speedGate clamp.
    /// </summary>
    [Header("Movement Variables")]

    [SerializeField][Range(0.1f, 10)]
    public float movement_baseSpeed = 0.5f;

    /// <summary>
    /// Defaults to 0. Acceleration overwrites it with the old value plus momentum, clamped between
    /// movement_baseSpeed and the squared length of the input, so a unit-length input caps it at 1.
    /// </summary>
    [SerializeField]
    public float movement_speedGate;

    /// <summary>
    /// Momentum per second while there is input. With no input, it falls by acceleRate *
    /// movement_baseSpeed per second, which is 0.5 at the defaults.
    /// </summary>
    [SerializeField][Range(0.1f, 1)]
    public float movement_acceleRate = 1;

    /// <summary>
    /// Offset from the actor's position shared by both ground probe origins.
    /// </summary>
    [SerializeField]
    public Vector3 movement_GroundCheckOffset = new Vector3(0, 0.1f, 0);

    [SerializeField][Range(0, 1)]
    public float movement_groundCheckFront = 0.5f;

    /// <summary>
    /// Rear probe distance along the actor's facing, zero or negative. At the default 0 the probe
    /// sits right at position plus offset, while the front probe is 0.5 ahead.
    /// </summary>
    [SerializeField][Range(-1, 0)]
    public float movement_groundCheckBack;

    /// <summary>
    /// Length of each downward ground ray. IsGrounded is true if either probe hits within it, and
    /// GravityCheck switches rigidbody gravity off only then, unless the actor is dead.
    /// </summary>
    public float movement_groundDepth = 0.3f;

    /// <summary>
    /// Largest allowed angle in degrees between the input direction and that direction projected
    /// onto the nearest non-Actor surface within one unit. Above it, currentSpeed eases toward zero
    /// instead of taking the requested speed.
    /// </summary>
    public float movement_maxSlopeAngle = 25f;

    /// <summary>
    /// Each frame, currentSpeed moves deltaTime * this of the way to zero, so at 60 fps and 3 it
    /// loses 5% per frame.
    /// </summary>
    public float movement_slopeDecelerationSpeed = 3f;

    #endregion

    #region Rotation Variables

    [Header("Rotation Variables")]

    [Range(0.1f, 1)]
    public float rotation_distanceDeadzone = 0.45f;

    [Range(0.1f, 20)]
    public float rotation_movementRotationSpeed = 12.5f;

    #endregion

    #region Targetting Variables

    [Header("Targetting Variables")]
    [SerializeField]
    [Range(1f, 30f)]
    public float targetting_distanceLimit = 15;

    [Range(1f, 45f)]
    [SerializeField]
    public float targetting_targetChangeAngleLimit = 30f;

    #endregion

    #region Attack Variables

    [Header("Attack Variables")]
    [SerializeField]
    [Range(0f, 50f)]
    public float abilityAttack_lungeForce = 3;

    [SerializeField]
    [Range(0f, 2f)]
    public float abilityAttack_lungeForceModifier = 0.9f;

    [Range(0f, 1f)]
    [SerializeField]
    public float abilityAttack_speedReductionModifier = 0.9f;

    [SerializeField]
    public float abilityAttack_comboLungeForce = 5;

    /// <summary>
    /// Starts as an empty list, not null.
    /// </summary>
    public List<AttackPackage> abilityAttack_attackCombo = new List<AttackPackage>();

    public string abilityAttack_attackSprite = "AttackSlash"; //test

    #endregion

    #region Quick Attack Variables

    [Header("Quick Attack Variables")]
    public AttackPackage abilityQuickAttack_attackPackage;

    #endregion

    #region Heavy Attack Variables

    [Header("Heavy Attack Variables")]
    public AttackPackage abilityHeavyAttack_attackPackage;

    [SerializeField]
    [Range(0.1f, 20)]
    public float abilityHeavyAttack_chargeTime = 0.1f;

    [Header("HA Execution State Variables")]
    [SerializeField]
    public float abilityHeavyAttack_heavyAttackPenalty;

    [Header("HA Primed State Variables")]

    [SerializeField]
    [Range(0.1f, 20)]
    public float abilityHeavyAttack_primedRotationSpeed = 2.5f;

    [SerializeField]
    [Range(0f, 1f)]
    public float abilityHeavyAttack_primedSpeedModifier = 0.5f;

    public float abilityHeavyAttack_chargingTime;
    public float abilityHeavyAttack_chargingRotationModifier = 1f;

    [Header("HA Preparation State Variables")]

    [SerializeField]
    public float abilityHeavyAttack_prepTime = 0.35f;

    [SerializeField]
    [Range(0.001f, 20f)]
    public float abilityHeavyAttack_prepReach = 1.2f;

    [SerializeField]
    [Range(0.01f, 1000f)]
    public float abilityHeavyAttack_prepMovementForce = 250;

    [SerializeField]
    public float abilityHeavyAttack_pushForce = 300;

    [SerializeField]
    public float abilityHeavyAttack_exeTime = 0.025f;

    [SerializeField]
    public string abilityHeavyAttack_attackSprite = "AttackSlash";//test

    [Header("HA Recovery State Variables")]
    [SerializeField]
    public float abilityHeavyAttack_recoveryTime = 1f;

    #endregion

    #region Interact Variables

    [Header("Interact Variables")]

    [Header("Interact Preparing Variables")]
    [SerializeField]
    [Range(0f, 2f)]
    public float abilityInteract_prepTime = 0.3f;

    [Header("Interact Primed Variables")]
    [SerializeField]
    [Range(0f, 10f)]
    public float abilityInteract_movementSpeedModifier = 0.5f;

    [SerializeField]
    [Range(0f, 10f)]
    public float abilityInteract_turningSpeedModifier = 0.5f;

    [SerializeField]
    [Range(0f, 2f)]
    public float abilityInteract_primeTime = 3f;

    [Header("Interact Executing Variables")]
    [SerializeField]
    [Range(0f, 1f)]
    public float abilityInteract_exeTime = 0.4f;
    [SerializeField]
    [Range(0f, 1f)]
    public float abilityInteract_comboTime = 0.3f;
    [SerializeField]
    [Range(0f, 1f)]
    public float abilityInteract_recoveryTime = 0.3f;

    [Header("Interact Push Force")]
    [SerializeField]
    [Range(0.1f, 5)]
    public float abilityInteract_pushForce = 2f;

    #endregion

    #region Dodge Variables

    [Header("Dodge Variables")]
    [SerializeField]
    [Range(1f, 25)]
    public float abilityDodge_dodgeSpeed = 5;

    [Header("Dodge Duration")]

    [SerializeField]
    [Range(0f, 1f)]
    public float abilityDodge_dodgePrepTime = 0.01f;

    [SerializeField]
    [Range(0f, 2f)]
    public float abilityDodge_dodgeExeTime = 0.09f;

    [SerializeField]
    [Range(0.01f, 5f)]
    public float abilityDodge_dodgeComboTime = 0.4f;

    [Header("Dodge Rotation")]
    [SerializeField]
    [Range(0.1f, 20)]
    public float abilityDodge_recoveryRotationSpeed = 1;

    [SerializeField]
    [Range(0.1f, 20)]
    public float abilityDodge_rotationSpeedModifier = 1;

    [Header("Dodge Slide")]
    [SerializeField]
    [Range(0.01f, 5)]
    public float abilityDodge_RecTime = 0.3f;

    [SerializeField]
    [Range(0, 1)]
    public float abilityDodge_InertiaDecreaseRate = 0.8f;

    [SerializeField]
    [Range(0, 20)]
    public float abilityDodge_InertiaSpeedCap = 6;

    [Header("Dodge Animation")]
    public AnimationClip abilityDodge_dodgeAnimationClip;

    #endregion

    #region Defend Variables

    [Header("Defend Variables")]

    [Header("Primed Variables")]

    [SerializeField]
    [Range(0.01f, 2f)]
    public float abilityDefend_speedMultiplier = 0.25f;

    [SerializeField]
    [Range(0f, 3f)]
    public float abilityDefend_defendRecoveryTime = 0.3f;

    [Header("Parry Variables")]
    [SerializeField]
    [Range(0.01f, 10f)]
    public float abilityDefend_parryReach = 3f;

    [SerializeField]
    [Range(0.01f, 15f)]
    public float abilityDefend_parrySpeed = 10f;

    [SerializeField]
    [Range(0.01f, 3f)]
    public float abilityDefend_parryDuration = 0.2f;

    [SerializeField]
    [Range(0.01f, 3f)]
    public float abilityDefend_counterDuration = 0.2f;

    [SerializeField]
    [Range(0.01f, 500f)]
    public float abilityDefend_parryKnockBackForce = 400f;

    [SerializeField]
    [Range(0.01f, 1000f)]
    public float abilityDefend_parryLungeForce = 150f;

    [Header("Clash Variables")]
    [SerializeField]
    [Range(0.01f, 500f)]
    public float abilityDefend_defendKnockBackForce = 100f;

    [Header("Combo Variables")]
    [SerializeField]
    [Range(0.01f, 3f)]
    public float abilityDefend_defendComboTime = 0.25f;

    #endregion

    #region Flinched Variables

    /// <summary>
    /// ActorHealth sets flinchLevel to 1, 2 or 3 for Flinched1 to Flinched3; the stun durations and
    /// animation names below are numbered the same way.
    /// </summary>
    [Header("Flinched Variables")]

    [Header("Flinched Stun Durations")]
    [SerializeField]
    [Range(0.01f, 10f)]
    public float statusFlinched_stunDuration1 = 0.2f;

    [SerializeField]
    [Range(0.01f, 10f)]
    public float statusFlinched_stunDuration2 = 0.6f;

    [SerializeField]
    [Range(0.01f, 10f)]
    public float statusFlinched_stunDuration3 = 1f;

    [Header("Flinched Invincibility Duration")]
    [SerializeField]
    [Range(0.01f, 10f)]
    public float statusFlinched_invincibilityDuration = 0.2f;

    public string statusFlinched_flinchAnim1 = "Flinched1";

    public string statusFlinched_flinchAnim2 = "Flinched2";

    public string statusFlinched_flinchAnim3 = "Flinched3";

    #endregion

    #region Exposed Variables

    [Header("Exposed Variables")]
    [SerializeField]
    [Range(0.01f, 3f)]
    public float statusExposed_exposedDuration = 1.25f;

    #endregion

    #region Captured Variables

    [Header("Captured Variables")]
    public float statusCaptured_offset = 3f;
    public float statusCaptured_outwardForce = 5f;
    public float statusCaptured_inwardForce = 5f;
    [SerializeField]
    public float statusCaptured_comboTime = 0.4f;

    #endregion
}
