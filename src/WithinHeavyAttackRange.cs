/*
 * Favours the heavy attack at 0.99 inside a fixed distance band from the Target, and 0.1
 * elsewhere.
 */
using UnityEngine;
using UtilityAI;

public class WithinHeavyAttackRange : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    { 
        // The band is (4.5, 6]: at 5 units it scores 0.99, at exactly 4.5 only 0.1.
        if (Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) <= 6f && Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) > 4.5f)
        {
            return 0.99f;
        }
        else
        {
            return 0.1f;
        }
    }
}
