/*
 * Bridges untyped ActionCore calls to typed ones: subclasses implement Execute and Stop for their
 * own node type U, and the overrides cast the UNode down before forwarding.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UtilityAI
{
    public abstract class Action<U> : ActionCore
        where U : UNode
    {
        public abstract void Execute(U node);
        public abstract void Stop(U node);

        public override void Execute(UNode node)
        {
            // The cast throws InvalidCastException if the node is not a U.
            Execute((U)node);
        }

        public override void Stop(UNode node)
        {
            Stop((U)node);
        }
    }

    public abstract class ActionCore : ScriptableObject
    {
        public abstract void Execute(UNode node);
        public abstract void Stop(UNode node);
    }
}
