// Stand-in for the Wwise Unity integration's components (AkTriggerBase, AkSwitch, AkBank), for running the game's scripts without Wwise.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Base of the components that fire Wwise actions; handlers add themselves to triggerDelegate.
public abstract class AkTriggerBase : MonoBehaviour
{
    public delegate void Trigger(GameObject in_gameObject);

    [NonSerialized]
    public Trigger triggerDelegate;

    // Finds a trigger class by name among the loaded assemblies that can derive from AkTriggerBase.
    public static Type FindTriggerType(string name)
    {
        var stubs = typeof(AkTriggerBase).Assembly;
        return AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a == stubs || a.GetReferencedAssemblies().Any(r => r.FullName == stubs.FullName))
            .SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == name && typeof(AkTriggerBase).IsAssignableFrom(t) && !t.IsAbstract);
    }
}

// Sets its switch on its own object whenever one of the listed triggers (class names such as
// "AkNeutral") fires on this object; missing trigger components are added. AK.Wwise.Switch is
// declared in the game's assembly, so data holds it through its base type (set an AK.Wwise.Switch).
public class AkSwitch : MonoBehaviour
{
    public AK.Wwise.BaseGroupType data;
    public List<string> triggerList = new List<string>();

    [NonSerialized]
    List<AkTriggerBase> registered;

    void Awake()
    {
        registered = new List<AkTriggerBase>();
        foreach (var triggerName in triggerList)
        {
            var type = AkTriggerBase.FindTriggerType(triggerName);
            if (type == null)
            {
                Debug.LogError("AkSwitch on " + name + ": no trigger named " + triggerName);
                continue;
            }
            var trigger = (AkTriggerBase)GetComponent(type);
            if (trigger == null)
            {
                trigger = (AkTriggerBase)gameObject.AddComponent(type);
            }
            trigger.triggerDelegate += HandleEvent;
            registered.Add(trigger);
        }
    }

    void OnDestroy()
    {
        foreach (var trigger in registered ?? new List<AkTriggerBase>())
        {
            if (trigger != null)
            {
                trigger.triggerDelegate -= HandleEvent;
            }
        }
    }

    public void HandleEvent(GameObject in_gameObject)
    {
        // What AK.Wwise.Switch.SetValue does, reached through the base type.
        if (data != null && data.IsValid())
        {
            data.Verify(AkSoundEngine.SetSwitch(data.GroupId, data.Id, gameObject));
        }
    }
}

// Loads its sound bank by name when it awakes.
public class AkBank : MonoBehaviour
{
    public string bankName;

    void Awake()
    {
        var result = AkSoundEngine.LoadBank(bankName, out uint bankId);
        if (result != AKRESULT.AK_Success)
        {
            Debug.LogError("Wwise: could not load bank " + bankName + " (" + result + ")");
        }
    }
}
