/*
 * Gives the grapple option a fixed score for each aiBehaviour case, read straight from the agent
 * with no other input.
 */
using UnityEngine;
using UtilityAI;

public class BehaviourModeGrapple : ContextualScorer<TestContext>
{
    protected override float RawScore(TestContext context)
    { 
        // Every listed case but HealthyAndWinning (0.94) and HealthyButLosing (0.7) scores 0.8,
        // and unlisted values get 0.5.
        switch (context.agent.aiBehaviour)
        {
            case AIBehaviour.HealthyAndWinning:
                return 0.94f;
            case AIBehaviour.UnhealthyButWinning:
                return 0.8f;
            case AIBehaviour.HealthyButLosing:
                return 0.7f;
            case AIBehaviour.WeakAndLosing:
                return 0.8f;
            case AIBehaviour.StrongYetEven:
                return 0.8f;
            case AIBehaviour.WeakYetEven:
                return 0.8f;
            default:
                return 0.5f;
        }
    }
}
