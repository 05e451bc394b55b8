using UnityEngine;
using UtilityAI;

public class WithinDodgeRange : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        // The band is above closeRange and up to 4 inclusive. Inside closeRange this scorer hands
        // over to the attack scorers.
        if(Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) <= 4f && Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) > context.agent.closeRange)
        {
            return 0.98f; //just the right distance to start looking for a chance to dodge
        }
        else
        {
            return 0.5f; //can be within range of a heavy attack and too close to dodge so leave them to do more situational considerations
        }
    }
}
