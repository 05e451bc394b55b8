namespace UtilityAI
{
    /// <summary>
    /// How often a Brain's selector may be queried: AIUtility decides at most once per interval.
    /// </summary>
    [System.Serializable]
    public class UtilitySettings
    {
        public float UpdateIntervalSec;
    }
}
