using System;
using UnityEngine;

/// <summary>
/// One hit: who dealt it, its knock-back force, its damage (power) and the status it puts on the
/// actor it hits. Attack packages in ActorData carry one, so it is serialized with the asset.
/// </summary>
[Serializable]
public class DamagePackage
{
    public enum ElementalContext { NonElemental }

    public GameObject Attacker;
    public float force;
    public float power;
    public ElementalContext elementalContext;
    public StatusRef statusEffect;

    public DamagePackage()
    {
    }

    // The power is an int here so that (attacker, 0, 0, status) picks this constructor and not the
    // elemental one.
    public DamagePackage(GameObject _attacker, float _force, int _power, StatusRef _statusEffect)
    {
        Attacker = _attacker;
        force = _force;
        power = _power;
        statusEffect = _statusEffect;
    }

    public DamagePackage(GameObject _attacker, float _power, StatusRef _statusEffect)
    {
        Attacker = _attacker;
        power = _power;
        statusEffect = _statusEffect;
    }

    public DamagePackage(GameObject _attacker, float _power, ElementalContext _elementalContext, StatusRef _statusEffect)
        : this(_attacker, _power, _statusEffect)
    {
        elementalContext = _elementalContext;
    }
}
