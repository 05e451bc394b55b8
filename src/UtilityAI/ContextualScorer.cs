/*
 * Scores a node in context: a subclass computes a raw score for its node type N, and Score passes
 * that through the mapping curve. The default curve is linear from (0,0) to (1,1), so a raw 0.3
 * maps to 0.3.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UtilityAI
{
    public abstract class ContextualScorer<N> : ContextualScorerCore
        where N : UNode
    {
        protected abstract float RawScore(N node);

        protected override float RawScore(UNode node)
        {
            // The cast throws if the node is not an N.
            return RawScore((N)node);
        }
    }

    public abstract class ContextualScorerCore : ScriptableObject
    {
        protected abstract float RawScore(UNode node);

        public float Score(UNode node)
        {
            float score = RawScore(node);
            return mapping.Evaluate(score);
        }

        public AnimationCurve mapping = new AnimationCurve(
            new Keyframe(0, 0),
            new Keyframe(1, 1)
        );
    }
}
