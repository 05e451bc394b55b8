/*
 * Picks a qualifier for a node in one of two modes, chosen by its behaviour state. In advantageous
 * states it ranks qualifiers by score and returns a random one of the top three. Otherwise it
 * returns the qualifier whose score, scaled by DifficultyUtilityInhibitor, is highest, as long as
 * it beats the default's score. Either way, the winner's Select resolves it to an action or to a
 * nested selector's choice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UtilityAI
{
    public class HighestScoringSelector : UtilitySelector
    {
        [Range(0f, 1f)]
        public float minScoreThreshold;

		public override UtilityQualifier Select(UNode node)
        {
			float aib = DifficultyUtilityInhibitor(node);

            // Get action with highest score:
            UtilityQualifier deflt = defaultQualifier; // the default qualifier set in the inspector
            // The default's own score is not multiplied by the inhibitor, while the others' are.
            // With no default, float.MinValue lets any qualifier win.
            float highScore = (defaultQualifier != null) ? defaultQualifier.Score(node) : float.MinValue;  
            
			if (IsAdvantageous(node))
			{	report("Advantageous");
				// Ascending order puts the best scores last; the scaled scores in the loop below
				// are only logged and do not change the ranking.
				List<UtilityQualifier> quals = qualifiers.OrderBy(o => o.Score(node)).ToList();
                foreach (UtilityQualifier q in quals)
                {
                    var score = q.Score(node);
					score *= aib;
                    report(q.action + " qualifier score: " + score);
                }
				List<UtilityQualifier> amended = new List<UtilityQualifier>();
				// Collects the highest, second and third scores, or fewer when the list is
				// shorter.
				if (quals.Count >= 1) amended.Add(quals[quals.Count - 1]);
				if (quals.Count >= 2) amended.Add(quals[quals.Count - 2]);
				if (quals.Count >= 3) amended.Add(quals[quals.Count - 3]);

				// The integer overload excludes the upper bound, so each of the one to three
				// candidates is equally likely.
				int rand = Random.Range(0, amended.Count);
				
				deflt = amended[rand];

				return deflt.Select(node);
			}
			if (!IsAdvantageous(node))
			{
				report("Disadvantageous");
				for(int i = 0; i < qualifiers.Count; i++)
				{
					UtilityQualifier q = qualifiers[i];
					var score = q.Score(node);
					score *= aib;
					report(q.action + " qualifier score: " + score);

					// Strictly greater, so ties keep the earlier qualifier or the default. For
					// HealthyButLosing the inhibitor is 0.9, so a raw 0.8 becomes 0.72.
					if (score > highScore)
					{
						highScore = score;
						deflt = q;
					}
				}
				
				return deflt.Select(node);
			}
			report("Not how it should go!!");
			deflt = defaultQualifier;
            return deflt.Select(node);
        }

        /// <summary>
        /// Table value minus 0.5: 0.6→0.1, 1.2→0.7, 1.4→0.9, 1.5→1.0, 1.0→0.5, 1.1→0.6, and any
        /// other state gives 0.
        /// </summary>
        public float DifficultyUtilityInhibitor(UNode node)

		{
            float scaleValue = 0.5f; //default value for if doesn't enter the switch below
			switch (node.aIBehaviour)
            {
                case AIBehaviour.HealthyAndWinning:
                    scaleValue = 0.6f;
                    break;
                case AIBehaviour.UnhealthyButWinning: 
                    scaleValue = 1.2f;
                    break;
                case AIBehaviour.HealthyButLosing:
                    scaleValue = 1.4f;
                    break;
                case AIBehaviour.WeakAndLosing:
                    scaleValue = 1.5f;
                    break;
                case AIBehaviour.StrongYetEven:
                    scaleValue = 1f;
                    break;
                case AIBehaviour.WeakYetEven:
                    scaleValue = 1.1f;
                    break;
            }
            return scaleValue - 0.5f;
        }

        /// <summary>
        /// True only for HealthyAndWinning, UnhealthyButWinning and StrongYetEven.
        /// </summary>
        public bool IsAdvantageous(UNode node)
        {
            if (node.aIBehaviour == AIBehaviour.HealthyAndWinning || node.aIBehaviour == AIBehaviour.UnhealthyButWinning || node.aIBehaviour == AIBehaviour.StrongYetEven) { return true; }
            return false;
        }

		protected void report(string _s) => Debug.Log("<color=#cc99ff>USys - selector: " + _s.ToString() + "</color>");
    }
}
