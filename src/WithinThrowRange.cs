/*
 * Scores by distance to the agent's ClosestEntity rather than its Target: 0.96 from 5 to 10 units
 * inclusive, otherwise 0.5.
 */
using UnityEngine;
using UtilityAI;

public class WithinThrowRange : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        if(Vector3.Distance(context.agent.transform.position, context.agent.ClosestEntity().transform.position) <= 10f && Vector3.Distance(context.agent.transform.position, context.agent.ClosestEntity().transform.position) >= 5f)
        {
            return 0.96f; //whats closest enemy to agent, dont return the target
        }
        {
            return 0.5f; 
        }
    }
}
