/*
 * Scores 0.96 when the agent is within its closeRange of its Target, and 0.1 otherwise.
 */
using UnityEngine;
using UtilityAI;

public class WithinAttackRange : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        // The test is inclusive, so at exactly closeRange the high score still applies.
        if(Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) <= context.agent.closeRange)
        {
            return 0.96f; //i aint worrying bout nofin, just win
        }
        else
        {
            return 0.1f;
        }
    }
}
