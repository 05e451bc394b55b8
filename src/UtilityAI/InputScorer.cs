/*
 * Scores one candidate input for a node; the non-generic base lets one list hold scorers of any
 * input type.
 */
using UnityEngine;

namespace UtilityAI
{
    public abstract class InputScorerCore : ScriptableObject
    {

    }

    public abstract class InputScorer<T> : InputScorerCore
    {
        public abstract float Score(UNode node, T input);
    }
}
