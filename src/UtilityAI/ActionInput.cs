/*
 * Adds input choice to actions: GetBest rates each candidate input by multiplying every scorer's
 * result and returns the highest, using the scorers list kept on the non-generic base.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UtilityAI
{
    public abstract class ActionInput<N, I> : ActionInputCore
        where N : UNode
    {
        public abstract void Execute(N node);
        public abstract void Stop(N node);

        protected I GetBest(N node, IEnumerable<I> inputs)
        {
            I best = default(I);

            // Starting at 0 means an input must score strictly above zero to be picked; an empty
            // input set yields default(I), and ties keep the earlier input.
            float bestScore = 0;
            foreach (I input in inputs)
            {
                // Score input:
                float score = 1;
                foreach (var s in scorers)
                {
                    // Each scorer is cast to InputScorer<I>, so one for another input type throws
                    // here. Scores 0.5 and 0.8 give 0.4; with no scorers every input scores 1 and
                    // the first wins.
                    var m = ((InputScorer<I>)s).Score(node, input);
                    score *= m;
                }

                if (score > bestScore)
                {
                    bestScore = score;
                    best = input;
                }
            }
            return best;
        }
    }

    public abstract class ActionInputCore : ActionCore
    {
        [HideInInspector] public List<InputScorerCore> scorers;
    }
}
