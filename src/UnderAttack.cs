/*
 * Rates a dodge high, at 0.95, while the target is preparing its normal attack.
 */
using UnityEngine;
using UtilityAI;

public class UnderAttack : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        // An attack already in the Executing state, or any other ability, scores 0.01.
        if (context.targetActiveAbility == context.Target.GetComponent<EntityActor>().attack && context.targetActorState == ActorState.Preparing)
        {
            return 0.95f; //dodge it
        }
        else
        {
            return 0.01f; //no
        }
    }
}
