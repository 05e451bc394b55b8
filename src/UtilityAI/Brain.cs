/*
 * Asset pairing the timing settings AIUtility reads with the root selector it queries.
 */
using UnityEngine;

namespace UtilityAI
{
    public class Brain : ScriptableObject
    {
        public UtilitySettings settings;
        [HideInInspector] public UtilitySelector root;
    }
}
