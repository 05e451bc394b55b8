// Stand-in for the Wwise Unity integration's object types (AK.Wwise.BaseType, WwiseObjectReference), for running the game's scripts without Wwise.
using UnityEngine;

public enum WwiseObjectType
{
    AuxBus = 1,
    State = 8,
    StateGroup = 9,
    Switch = 10,
    SwitchGroup = 11,
    GameParameter = 13,
    Trigger = 14,
    AcousticTexture = 15
}

// An asset naming one object of the Wwise project; its id is the hash of its name.
public abstract class WwiseObjectReference : ScriptableObject
{
    public string objectName;

    public uint Id => AkSoundEngine.GetIDFromString(objectName);
    public string DisplayName => objectName;
}

// A value inside a group (a state in a state group, a switch in a switch group).
public abstract class WwiseGroupValueObjectReference : WwiseObjectReference
{
    public string groupName;

    public uint GroupId => AkSoundEngine.GetIDFromString(groupName);
}

public class WwiseAcousticTextureReference : WwiseObjectReference { }
public class WwiseAuxBusReference : WwiseObjectReference { }
public class WwiseRtpcReference : WwiseObjectReference { }
public class WwiseTriggerReference : WwiseObjectReference { }
public class WwiseStateReference : WwiseGroupValueObjectReference { }
public class WwiseSwitchReference : WwiseGroupValueObjectReference { }

namespace AK.Wwise
{
    public abstract class BaseType
    {
        public abstract WwiseObjectReference ObjectReference { get; set; }
        public abstract WwiseObjectType WwiseObjectType { get; }

        public virtual string Name => ObjectReference != null ? ObjectReference.DisplayName : string.Empty;
        public uint Id => ObjectReference != null ? ObjectReference.Id : AkSoundEngine.AK_INVALID_UNIQUE_ID;

        public virtual bool IsValid()
        {
            return ObjectReference != null;
        }

        protected internal void Verify(AKRESULT result)
        {
            if (result != AKRESULT.AK_Success)
            {
                Debug.Log("Wwise: unsuccessful call made on " + GetType().Name + " " + Name + " (" + result + ")");
            }
        }

        public override string ToString()
        {
            return IsValid() ? ObjectReference.objectName : string.Empty;
        }
    }

    public abstract class BaseGroupType : BaseType
    {
        public abstract WwiseObjectType WwiseObjectGroupType { get; }

        WwiseGroupValueObjectReference GroupValueReference => ObjectReference as WwiseGroupValueObjectReference;

        public uint GroupId => GroupValueReference != null ? GroupValueReference.GroupId : AkSoundEngine.AK_INVALID_UNIQUE_ID;

        public override bool IsValid()
        {
            return base.IsValid() && !string.IsNullOrEmpty(GroupValueReference.groupName);
        }
    }
}
