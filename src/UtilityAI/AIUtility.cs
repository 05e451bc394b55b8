/*
 * Runs a Brain on a node at most once per UpdateIntervalSec of game time. On each run it asks the
 * root selector for a qualifier and stops the current action when the choice differs. It then
 * executes the current action, which is kept across runs.
 */
using UnityEngine;

namespace UtilityAI
{
    public class AIUtility
    {
        public Brain brain { get { return _brain; } }


        Brain _brain;
        ActionCore _currentAction;
        float _nextUpdateTime = 0;


        public AIUtility(Brain brain)
        {
            _brain = brain;
        }

        public void Process(UNode node)
        {
            if (Time.time < _nextUpdateTime) return;
            // Schedules the next run: with an interval of 0.5 at time 3.0, any call before 3.5
            // returns at once.
            _nextUpdateTime = Time.time + brain.settings.UpdateIntervalSec;

            UtilityQualifier qualifier = _brain.root.Select(node);

            if (_currentAction != null)
            {
                // Stop runs only when the choice changes, so picking the same action again does
                // not stop it; Execute still runs on every pass.
                if (qualifier == null || qualifier.action != _currentAction)
                {
                    _currentAction.Stop(node);
                }
            }

            if (qualifier != null)
            {
                _currentAction = qualifier.action;
            }

            if (_currentAction != null)
            {
                report("chosen action is " + _currentAction.ToString());
                _currentAction.Execute(node);
            }
        }

        protected void report(string _s) => Debug.Log("<color=#7f00ff>USys - processor: " + _s.ToString() + "</color>");
    }
}
