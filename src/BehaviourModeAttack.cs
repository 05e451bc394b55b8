/*
 * Scores the attack option from the agent's aiBehaviour alone, one fixed value per case. Distance
 * and the target's state play no part here.
 */
using UnityEngine;
using UtilityAI;

public class BehaviourModeAttack : ContextualScorer<TestContext>
{ //agent attributes
    protected override float RawScore(TestContext context)
    {
        switch (context.agent.aiBehaviour)
        {
            case AIBehaviour.HealthyAndWinning:
                return 0.96f;
            case AIBehaviour.UnhealthyButWinning:
                return  0.86f;
            case AIBehaviour.HealthyButLosing:
                return 0.76f;
            case AIBehaviour.WeakAndLosing:
                return 0.8f;
            case AIBehaviour.StrongYetEven:
                return 0.86f;
            case AIBehaviour.WeakYetEven:
                return 0.66f;
            // Any value not listed falls to 0.56, the lowest score in this switch.
            default:
                return 0.56f;
        }
    }
}
