using UnityEngine;
using UtilityAI;

public class UnderHeavyAttack : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        // && binds tighter than |, so this reads as (heavyAttack && Preparing) | Executing. Any
        // Executing state passes, whatever the ability.
        if (context.targetActiveAbility == context.Target.GetComponent<EntityActor>().heavyAttack && context.targetActorState == ActorState.Preparing | context.targetActorState == ActorState.Executing)
        {
            return 0.98f; //dodge it, grapple can be an option too via a situational consideration
        }
        {
            return 0.5f; //other options
        }
    }
}
