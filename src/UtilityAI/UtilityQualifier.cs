/*
 * A scored option in a selector: Score rates it for a node, and Select returns the option itself
 * when it holds an action or else defers to its nested selector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UtilityAI
{
    public abstract class UtilityQualifier : ScriptableObject
    {
        [HideInInspector] public ActionCore action;
        [HideInInspector] public UtilitySelector selector;

        [HideInInspector] public List<ContextualScorerCore> scorers;


        public abstract float Score(UNode node);


        public UtilityQualifier Select(UNode node)
        {
            if (action != null)
            {
                return this;
            }
            // This recursion lets qualifiers chain selectors until one with an action is reached.
            return selector.Select(node);
        }
    }
}
