/*
 * Holds one actor's input state: the movement direction and held-button flags. Direction reads and
 * ability activations are blocked while pauseCheck is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ActorInput
{
    GameObject actor;
    EntityActor entityActor;
    AbilityStateManager abilityStateManager;

    public bool abilityDodgeHeld;
    public bool abilityInteractHeld;
    public bool abilityAttackHeld;
    public bool abilityDefendHeld;

    [SerializeField]
    public int playerIndex;

    [SerializeField]
    public bool human;

    [SerializeField]
    public Vector3 direction;

    /// <summary>
    /// While true, ActorDirectionInput returns zero and OnAbility does not activate anything.
    /// </summary>
    public bool pauseCheck;

    //Agent elements
    #region Input Agent Setup

    public ActorInput(EntityActor _actorManager)
    {
        entityActor = _actorManager;
        abilityStateManager = entityActor.abilityStateManager;
        pauseCheck = false;
    }

    public int GetPlayerIndex()
    {
        return playerIndex;
    }

    #endregion

    #region Agent Methods for Playerinput
    public Vector3 ActorDirectionInput()
    {
        if (!pauseCheck)
        {
            return direction;
        }
        else return Vector3.zero;
    }

    /// <summary>
    /// Activation happens on press. OnReleased only logs, so releasing does not notify the ability.
    /// </summary>
    public void OnAbility(Ability _ability)
    {
        if (!pauseCheck)
        {
            _ability.OnActivation();
            Debug.Log(_ability + " Invoked!");
        }
    }

    public void OnReleased(Ability _ability)
    {
        if (!pauseCheck)
        {
            Debug.Log(_ability + " Released");
        }
    }
    #endregion
}
