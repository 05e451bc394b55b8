/*
 * Scores a counter from whether the target's active ability is its statusExposed one.
 */
using UnityEngine;
using UtilityAI;

public class ExposedOpponentCounter : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        if (context.targetActiveAbility == context.Target.GetComponent<EntityActor>().statusExposed)
        {
            return 0.999f; //strike
        }
        {
            return 1f;
        }
    }
}
