// Stand-in for the Unity engine's Animator, Animation and AnimationClip (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    // Legacy animation: carries its clip; nothing is played here.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
    }

    // Records the parameters set on it (a trigger stays true until reset); plays no clip and
    // fires no animation event.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        [NonSerialized] Dictionary<string, object> m_Parameters;

        public Dictionary<string, object> parameters => m_Parameters ??= new Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }
}
