/*
 * Shows the actor's current state, and the active ability's name, in a Text under its HealthUI,
 * coloured by state. Nothing happens unless activeStateSignalling is set when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorStateSignalling : MonoBehaviour
{
    Color stateColor = Color.grey;

    ActorState actorState;
    Ability currentAbility;
    AbilityStateManager abilityStateManager;
    EntityActor actorManager;
    Text stateText;
    Text abilityText;

    public bool stateTextActive;

    public bool activeStateSignalling;

    // Start is called before the first frame update
    void Start()
    {
        if (activeStateSignalling)
        {
            actorManager = GetComponent<EntityActor>();
            abilityStateManager = actorManager.abilityStateManager;
            actorState = abilityStateManager.actorState;
            // Both fields point to the same Text, so when an ability is active its name overwrites
            // the state name written just before.
            stateText = abilityText = transform.Find("HealthUI").gameObject.GetComponentInChildren<Text>();
            stateTextActive = stateText.gameObject.activeSelf;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (activeStateSignalling && stateTextActive)
        {
            // The colour uses the state read in the previous LateUpdate (or in Start), because
            // actorState is refreshed only after this call.
            StateSwitch(actorState.ToString());
            actorState = abilityStateManager.actorState;
            currentAbility = abilityStateManager.ActiveAbility;
            stateText.text = actorState.ToString();
            if (currentAbility != null)
            {
                // Keeps the text after the first space; with no space, IndexOf gives -1, +1 makes
                // 0, and the whole string is kept. For example, "A B" becomes "B".
                abilityText.text = currentAbility.ToString().Substring(currentAbility.ToString().IndexOf(' ') + 1);
            }
        }
    }

    /// <summary>
    /// Matches both ability names and phase names; any other string turns the text white.
    /// </summary>
    void StateSwitch(string state)
    {
        switch (state)
        {
            case "AbilityDodge":
                stateColor = Color.green;
                break;
            case "AbilityAttack":
                stateColor = Color.blue;
                break;
            case "AbilityDefend":
                stateColor = Color.yellow;
                break;
            case "AbilityInteract":
                stateColor = Color.red;
                break;

            case "Ready":
                stateColor = Color.green;
                break;
            case "Preparing":
                stateColor = Color.yellow;
                break;
            case "Primed":
                stateColor = Color.magenta;
                break;
            case "Executing":
                stateColor = Color.red;
                break;
            case "Recovering":
                stateColor = Color.black;
                break;
            case "Combo":
                stateColor = Color.cyan;
                break;

            default:
                stateColor = Color.white;
                break;
        }
        stateText.color = stateColor;
    }

    /// <summary>
    /// Keeps stateTextActive in step with the text's visibility, and that flag gates LateUpdate.
    /// </summary>
    public void StateTextSwitch(bool state)
    {
        stateText.gameObject.SetActive(state);
        stateTextActive = state;
    }
}
