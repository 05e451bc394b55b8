/*
 * Runs an ability through a coroutine: AbilityControl activates it, logs, waits _time seconds,
 * then logs its release. Awake reads input and the state manager from the EntityActor on this
 * object, so EntityActor must have them ready by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionController : MonoBehaviour
{
    private ActorInput actorInput;
    private EntityActor actorManager;
    [HideInInspector]
    internal AbilityStateManager abilityStateManager;


    private void Awake()
    {
        actorManager = GetComponent<EntityActor>();
        actorInput = actorManager.actorInput;
        abilityStateManager = actorManager.abilityStateManager;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public IEnumerator AbilityControl(Ability _ability, bool _holding, float _time)
    {
        _ability.OnActivation();
        Debug.Log(_ability.ToString() + " Invoked!");
        yield return new WaitForSeconds(_time);
        Debug.Log(_ability.ToString() + " Released");
    }
}
