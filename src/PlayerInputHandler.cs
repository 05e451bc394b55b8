using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Sits on an input prefab that InputManager places under a human actor, and turns the input
/// events sent to it (OnMove, OnAttack, OnDefend, OnDodge, OnInteract) into that actor's
/// ActorInput: the stick steers, and each button holds its ability and presses and releases it.
/// </summary>
public class PlayerInputHandler : MonoBehaviour
{
    EntityActor actorManager;
    ActorInput actorInput;

    /// <summary>
    /// Binds this handler to the EntityActor above it.
    /// </summary>
    public void init()
    {
        actorManager = GetComponentInParent<EntityActor>();
        actorInput = actorManager.actorInput;
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        // The stick's x and y steer along the world's x and z.
        Vector2 stick = context.phase == InputActionPhase.Canceled ? Vector2.zero : context.ReadValue<Vector2>();
        actorInput.direction = new Vector3(stick.x, 0, stick.y);
    }

    public void OnAttack(InputAction.CallbackContext context)
    {
        Button(context, ref actorInput.abilityAttackHeld, actorManager.attack);
    }

    public void OnDefend(InputAction.CallbackContext context)
    {
        Button(context, ref actorInput.abilityDefendHeld, actorManager.defend);
    }

    public void OnDodge(InputAction.CallbackContext context)
    {
        Button(context, ref actorInput.abilityDodgeHeld, actorManager.dodge);
    }

    public void OnInteract(InputAction.CallbackContext context)
    {
        Button(context, ref actorInput.abilityInteractHeld, actorManager.interact);
    }

    /// <summary>
    /// The button is held from its start until it is cancelled; the press (performed) activates
    /// the ability after the held flag is set, as abilities read it while they run.
    /// </summary>
    void Button(InputAction.CallbackContext context, ref bool held, Ability ability)
    {
        held = context.phase != InputActionPhase.Canceled;
        if (context.phase == InputActionPhase.Performed)
        {
            actorInput.OnAbility(ability);
        }
        else if (!held)
        {
            actorInput.OnReleased(ability);
        }
    }
}
