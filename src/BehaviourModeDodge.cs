using UnityEngine;
using UtilityAI;

public class BehaviourModeDodge : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        // Dodge rises as the agent's state worsens and peaks at 0.8 for WeakAndLosing. This is
        // roughly the reverse of the heavy scorer.
        switch (context.agent.aiBehaviour)
        {
            case AIBehaviour.HealthyAndWinning:
                return 0.5f; //dont need to dodge, other decisions should be favoured instead, increases possibility to other decision takers being picked
            case AIBehaviour.UnhealthyButWinning:
                return 0.6f;
            case AIBehaviour.HealthyButLosing:
                return 0.7f;
            case AIBehaviour.WeakAndLosing:
                return 0.8f;
            case AIBehaviour.StrongYetEven:
                return 0.7f;
            case AIBehaviour.WeakYetEven:
                return 0.7f;
            default:
                return 0.5f;
        }
    }
}
