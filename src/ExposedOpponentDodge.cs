/*
 * Scores a dodge 0.1 when the target's active ability equals its statusExposed, and 1 otherwise
 * through the bare block that follows.
 */
using UnityEngine;
using UtilityAI;

public class ExposedOpponentDodge : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        if (context.targetActiveAbility == context.Target.GetComponent<EntityActor>().statusExposed)
        {
            return 0.1f; //no
        }
        {
            return 1f;
        }
    }
}
