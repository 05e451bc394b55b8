using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Per-actor health: resolve is spent before vigour, regenerates on a timer, and drives the UI
/// bars.
/// </summary>
public class ActorHealth
{
    GameObject actor;
    EntityActor actorManager;
    ActorData actorData;
    AbilityStateManager abilityStateManager;

    GameObject healthUI;
    Image shieldBar;
    Image healthBar;
    Image HealthBarFX;
    Image ShieldBarFX;

    [HideInInspector]
    CameraManager cameraManager;

    [SerializeField]
    float actualRegenTime;

    [SerializeField]
    float regenTimer;

    DamagePackage damagePackage;
    DefenceChallenge defenceInfo;

    public float health = 3;
    public float resolve = 3;

    //Health Methods

    #region Health Constructor
    /// <summary>
    /// Is called once on startup
    /// </summary>
    /// <param name="_actorManager"></param>
    public ActorHealth(EntityActor _actorManager)
    {
        actorManager = _actorManager;
        actor = actorManager.gameObject;
        actorData = actorManager.actorData;
        abilityStateManager = actorManager.abilityStateManager;
        defenceInfo = DefenceChallenge.AttackSuccess;

        // Needs a child named HealthUI containing ShieldBar and HealthBar images, or construction
        // throws.
        healthUI = actor.transform.Find("HealthUI").gameObject;
        shieldBar = healthUI.transform.Find("ShieldBar").GetComponent<Image>();
        healthBar = healthUI.transform.Find("HealthBar").GetComponent<Image>();
        // Requires a main camera with a CameraManager attached.
        cameraManager = Camera.main.GetComponent<CameraManager>();

        health = actorData.health_maxVigour;
        resolve = actorData.health_maxResolve;
    }
    #endregion

    #region Damage Calculations
    public void DamageRequest(DamagePackage _damagePackage)
    {
        //Attack Debugging
        Debug.Log($"{actorManager.gameObject.name} is under attack by {_damagePackage.Attacker.name}");

        //Attack Processing
        damagePackage = _damagePackage;

        // With no ability running, the dodge handles the defence check; otherwise the active
        // ability decides whether the hit lands.
        if (abilityStateManager.ActiveAbility == null)
        {
            actorManager.dodge.AbstractDefenceCheck(_damagePackage);
        }
        else
        {
            abilityStateManager.ActiveAbility.DefenceCheck(_damagePackage);
        }
    }

    //Called purely as a messaging function to each Ability
    public void OnDamage(DamagePackage _damagePackage)
    {
        cameraManager.cameraShake = true;

        // Damage goes to resolve while any remains, and any excess is discarded by the clamp, so
        // vigour is only touched once resolve is already zero.
        if (resolve > 0)
        {
            resolve -= _damagePackage.power;
            resolve = Mathf.Clamp(resolve, 0, actorData.health_maxResolve);
        }
        else if (health > 0)
        {
            // Health is not clamped here and can drop below zero.
            health -= _damagePackage.power;

            Debug.Log("critical damage, resolve regen timer up to: " + RegenHealthFactor().ToString() + " seconds");
        }
        //Condition checking
        if (health > 0)
        {
            StatusManager(_damagePackage);
        }
        else
        {
            resolve = 0;
            actorManager.statusDowned.OnActivation();
        }
    }

    //Sets the status effect
    public void StatusManager(DamagePackage _damagePackage)
    {
        switch (_damagePackage.statusEffect)
        {
            case StatusRef.Captured:
                actorManager.statusCaptured.SetAttacker(_damagePackage.Attacker);
                actorManager.statusCaptured.OnActivation();
                break;

            case StatusRef.Flinched1:
                // Sets the flinch level.
                actorManager.statusFlinched.flinchLevel = 1;

                // Activates stagger status.
                actorManager.statusFlinched.OnActivation();
                break;

            case StatusRef.Flinched2:
                // Sets the flinching level.
                actorManager.statusFlinched.flinchLevel = 2;

                // Activates stagger status.
                actorManager.statusFlinched.OnActivation();
                break;

            case StatusRef.Flinched3:
                // Sets the flinching level.
                actorManager.statusFlinched.flinchLevel = 3;

                // Activates stagger status.
                actorManager.statusFlinched.OnActivation();
                break;

            case StatusRef.Exposed:
                // Activates stepback status.
                actorManager.statusExposed.OnActivation();
                break;

            case StatusRef.Downed:
                // Activates downed status.
                actorManager.statusDowned.OnActivation();
                break;

            default:
                Debug.Log("No Status changes for " + this);
                break;
        }
    }
    #endregion

    #region Health Calculations

    private bool RegenClock()
    {
        // When the timer runs out and resolve is short, the timer is re-armed and one tick is
        // reported, so each interval restores one point. At full resolve it waits armed, so the
        // first point lost also comes back one interval later.
        if (regenTimer <= 0 && resolve < actorData.health_maxResolve)
        {
            regenTimer = RegenHealthFactor();
            return true;
        }
        else if (regenTimer > 0 && resolve < actorData.health_maxResolve)
        {
            regenTimer -= Time.deltaTime;
            // The upper bound of 30 is harmless since RegenHealthFactor never exceeds 25.
            regenTimer = Mathf.Clamp(regenTimer, 0, 30);
            return false;
        }

        regenTimer = RegenHealthFactor();
        return false;
    }

    private float RegenHealthFactor()
    {
        // Example: with maxVigour 3, health 1 and base time 5, the interval is 15 seconds. At zero
        // health the division gives infinity, which clamps to 25.
        actualRegenTime = Mathf.Clamp((actorData.health_maxVigour / health) * actorData.health_baseRegenTime, 0.25f, 25);
        return actualRegenTime;
    }

    #endregion

    #region UI Elements

    // Called Each Frame to start accurate Regen Checking
    public void LateUpdateCheck()
    {

        if (RegenClock())
        {
            // Resolve is increased without a clamp, but it is only incremented while it is below
            // the max.
            resolve++;
        }

        // Dividing by the maxima gives fill amounts from 0 to 1.
        shieldBar.fillAmount = resolve / actorData.health_maxResolve;
        healthBar.fillAmount = health / actorData.health_maxVigour;
    }
    #endregion
}
