/*
 * Maps the agent's aiBehaviour to a fixed score for the heavy attack, with no distance or target
 * check.
 */
using UnityEngine;
using UtilityAI;

public class BehaviourModeHeavy : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    {
        switch (context.agent.aiBehaviour)
        {
            case AIBehaviour.HealthyAndWinning:
                return 0.95f;
            case AIBehaviour.UnhealthyButWinning:
                return 0.8f;
            case AIBehaviour.HealthyButLosing:
                return 0.7f;
            // WeakAndLosing drops to 0.3, the lowest here, below even the 0.5 given to unlisted
            // values.
            case AIBehaviour.WeakAndLosing:
                return 0.3f;
            case AIBehaviour.StrongYetEven:
                return 0.8f;
            case AIBehaviour.WeakYetEven:
                return 0.6f;
            default:
                return 0.5f;
        }
    }
}
