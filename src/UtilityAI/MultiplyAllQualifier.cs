/*
 * Multiplies all contextual scores, so a single zero vetoes the qualifier; with no scorers the
 * result is 1.
 */
using UnityEngine;

namespace UtilityAI
{
    public class MultiplyAllQualifier : UtilityQualifier
    {
        public override float Score(UNode node)
        {
            float score = 1f;
            foreach (ContextualScorerCore scorer in scorers)
            {
                float s = scorer.Score(node);
                score *= s;
            }
            return score;
        }
    }
}
