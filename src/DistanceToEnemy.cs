using UnityEngine;
using UtilityAI;

/// <summary>
/// Three bands: 0.1 inside closeRange, 0.5 for over 4.5 up to 6, and 0.98 for everything else,
/// which includes both closeRange to 4.5 and beyond 6.
/// </summary>
public class DistanceToEnemy : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    { //should cover moving away and towards
        if(Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) <= context.agent.closeRange)
        {
            return 0.1f; //do nothing, this distance is best left alone, its saftey means attack and dodge desirability should outscore it
        }
        else if(Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) <= 6f && Vector3.Distance(context.agent.transform.position, context.agent.Target.transform.position) > 4.5f)
        {
           return 0.5f;
        }
        else
        {
            return 0.98f; //best distance to be at if you need to attack
        }
    }
}
