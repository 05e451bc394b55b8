/*
 * Holds an AIVashkir agent along with its target's object, ability and state.
 */
using UnityEngine;
using UtilityAI;

public class TestContext : UNode
{
    public AIVashkir agent;
    public GameObject Target;
    public Ability targetActiveAbility;
    public ActorState targetActorState;
}
