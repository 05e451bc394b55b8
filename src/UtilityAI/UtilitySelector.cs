/*
 * Base for choosing among qualifiers; defaultQualifier is the fallback that HighestScoringSelector
 * starts from.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UtilityAI
{
    public abstract class UtilitySelector : ScriptableObject
    {
        [HideInInspector] public UtilityQualifier defaultQualifier;

        [HideInInspector] public List<UtilityQualifier> qualifiers;

        public abstract UtilityQualifier Select(UNode node);
    }
}
