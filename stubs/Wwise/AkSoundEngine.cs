// Stand-in for the Wwise sound engine's C# API (AkSoundEngine), for running the game's scripts without Wwise.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public enum AKRESULT
{
    AK_Success = 1,
    AK_IDNotFound = 15,
    AK_InvalidParameter = 31
}

public enum RTPCValue_type
{
    RTPCValue_Default,
    RTPCValue_Global,
    RTPCValue_GameObject
}

public static class AkSoundEngine
{
    public const uint AK_INVALID_UNIQUE_ID = 0;
    public const uint AK_INVALID_PLAYING_ID = 0;

    class Playing
    {
        public uint playingId;
        public string eventName;
        public GameObject gameObject;
        public string objectName;
    }

    static readonly Dictionary<uint, string> names = new Dictionary<uint, string>();
    static readonly List<Playing> playing = new List<Playing>();
    static readonly Dictionary<uint, float> globalRtpcs = new Dictionary<uint, float>();
    static readonly Dictionary<GameObject, Dictionary<uint, float>> objectRtpcs = new Dictionary<GameObject, Dictionary<uint, float>>();
    static readonly Dictionary<uint, uint> states = new Dictionary<uint, uint>();
    static readonly Dictionary<GameObject, Dictionary<uint, uint>> switches = new Dictionary<GameObject, Dictionary<uint, uint>>();
    static readonly HashSet<uint> banks = new HashSet<uint>();
    static uint nextPlayingId = 1;
    static int triggersPosted;
    static string lastTrigger;

    // FNV-1 32-bit hash of the lowercased name, as Wwise derives its short ids.
    public static uint GetIDFromString(string in_pszString)
    {
        if (string.IsNullOrEmpty(in_pszString))
        {
            return AK_INVALID_UNIQUE_ID;
        }
        uint hash = 2166136261;
        foreach (byte b in Encoding.UTF8.GetBytes(in_pszString.ToLowerInvariant()))
        {
            hash *= 16777619;
            hash ^= b;
        }
        names.TryAdd(hash, in_pszString);
        return hash;
    }

    /// <summary>
    /// Wwise plays the event's sounds and ends the playing instance when they finish. This stub
    /// only records the call: the record stays until StopAll or Reset clears it, so IsPlaying keeps
    /// reporting the event.
    /// </summary>
    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
    {
        if (string.IsNullOrEmpty(in_pszEventName) || in_gameObjectID == null)
        {
            return AK_INVALID_PLAYING_ID;
        }
        GetIDFromString(in_pszEventName);
        var p = new Playing { playingId = nextPlayingId++, eventName = in_pszEventName, gameObject = in_gameObjectID, objectName = in_gameObjectID.name };
        playing.Add(p);
        return p.playingId;
    }

    public static void StopAll()
    {
        playing.Clear();
    }

    public static void StopAll(GameObject in_gameObjectID)
    {
        playing.RemoveAll(p => ReferenceEquals(p.gameObject, in_gameObjectID));
    }

    public static AKRESULT SetRTPCValue(string in_pszRtpcName, float in_value, GameObject in_gameObjectID = null)
    {
        return SetRTPCValue(GetIDFromString(in_pszRtpcName), in_value, in_gameObjectID);
    }

    public static AKRESULT SetRTPCValue(uint in_rtpcID, float in_value, GameObject in_gameObjectID = null)
    {
        if (in_rtpcID == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_IDNotFound;
        }
        if (ReferenceEquals(in_gameObjectID, null))
        {
            globalRtpcs[in_rtpcID] = in_value;
        }
        else
        {
            PerObject(objectRtpcs, in_gameObjectID)[in_rtpcID] = in_value;
        }
        return AKRESULT.AK_Success;
    }

    public static AKRESULT GetRTPCValue(string in_pszRtpcName, GameObject in_gameObjectID, uint in_playingID, out float out_rValue, ref int io_rValueType)
    {
        return GetRTPCValue(GetIDFromString(in_pszRtpcName), in_gameObjectID, in_playingID, out out_rValue, ref io_rValueType);
    }

    // io_rValueType asks for a scope (RTPCValue_type) and returns the scope the value came from:
    // the object's own value, else the global one, else the default (0 here, no project data).
    public static AKRESULT GetRTPCValue(uint in_rtpcID, GameObject in_gameObjectID, uint in_playingID, out float out_rValue, ref int io_rValueType)
    {
        out_rValue = 0f;
        if (in_rtpcID == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_IDNotFound;
        }
        Prune();
        if (io_rValueType >= (int)RTPCValue_type.RTPCValue_GameObject && in_gameObjectID != null
            && objectRtpcs.TryGetValue(in_gameObjectID, out var values) && values.TryGetValue(in_rtpcID, out out_rValue))
        {
            io_rValueType = (int)RTPCValue_type.RTPCValue_GameObject;
        }
        else if (globalRtpcs.TryGetValue(in_rtpcID, out out_rValue))
        {
            io_rValueType = (int)RTPCValue_type.RTPCValue_Global;
        }
        else
        {
            io_rValueType = (int)RTPCValue_type.RTPCValue_Default;
        }
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetState(uint in_stateGroup, uint in_state)
    {
        if (in_stateGroup == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_IDNotFound;
        }
        states[in_stateGroup] = in_state;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetSwitch(uint in_switchGroup, uint in_switchState, GameObject in_gameObjectID)
    {
        if (in_gameObjectID == null)
        {
            return AKRESULT.AK_InvalidParameter;
        }
        if (in_switchGroup == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_IDNotFound;
        }
        PerObject(switches, in_gameObjectID)[in_switchGroup] = in_switchState;
        return AKRESULT.AK_Success;
    }

    /// <summary>
    /// Wwise hands the trigger to the music it targets. Here only a counter and the last trigger's
    /// name change.
    /// </summary>
    public static AKRESULT PostTrigger(uint in_triggerID, GameObject in_gameObjectID)
    {
        if (in_triggerID == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_IDNotFound;
        }
        triggersPosted++;
        lastTrigger = NameOf(in_triggerID) + (in_gameObjectID == null ? "" : " on " + in_gameObjectID.name);
        return AKRESULT.AK_Success;
    }

    public static AKRESULT LoadBank(string in_pszString, out uint out_bankID)
    {
        out_bankID = GetIDFromString(in_pszString);
        if (out_bankID == AK_INVALID_UNIQUE_ID)
        {
            return AKRESULT.AK_InvalidParameter;
        }
        banks.Add(out_bankID);
        return AKRESULT.AK_Success;
    }

    // Read access for the host and tests.
    public static bool IsPlaying(string eventName)
    {
        return playing.Any(p => string.Equals(p.eventName, eventName, System.StringComparison.OrdinalIgnoreCase));
    }

    public static bool IsBankLoaded(string bankName)
    {
        return banks.Contains(GetIDFromString(bankName));
    }

    public static string GetSwitch(string switchGroup, GameObject gameObject)
    {
        Prune();
        return gameObject != null && switches.TryGetValue(gameObject, out var groups)
            && groups.TryGetValue(GetIDFromString(switchGroup), out var value) ? NameOf(value) : null;
    }

    public static void Reset()
    {
        names.Clear();
        playing.Clear();
        globalRtpcs.Clear();
        objectRtpcs.Clear();
        states.Clear();
        switches.Clear();
        banks.Clear();
        nextPlayingId = 1;
        triggersPosted = 0;
        lastTrigger = null;
        AkSoundEnginePINVOKE.Reset();
    }

    public static string Dump()
    {
        Prune();
        var sb = new StringBuilder("Wwise sound engine:\n");
        sb.Append("  playing: ").Append(string.Join(", ", playing.Select(p => p.eventName + " on " + p.objectName + " #" + p.playingId))).Append('\n');
        sb.Append("  rtpc global: ").Append(Pairs(globalRtpcs, v => v.ToString("0.###"))).Append('\n');
        foreach (var o in objectRtpcs)
        {
            sb.Append("  rtpc on ").Append(o.Key.name).Append(": ").Append(Pairs(o.Value, v => v.ToString("0.###"))).Append('\n');
        }
        sb.Append("  states: ").Append(Pairs(states, NameOf)).Append('\n');
        foreach (var o in switches)
        {
            sb.Append("  switches on ").Append(o.Key.name).Append(": ").Append(Pairs(o.Value, NameOf)).Append('\n');
        }
        sb.Append("  triggers posted: ").Append(triggersPosted).Append(lastTrigger == null ? "" : " (last " + lastTrigger + ")").Append('\n');
        sb.Append("  banks: ").Append(string.Join(", ", banks.Select(NameOf))).Append('\n');
        sb.Append("  audio source change infos: ").Append(AkSoundEnginePINVOKE.HandleCount)
            .Append(", other audio playing: ").Append(AkSoundEnginePINVOKE.otherAudioPlaying ? "yes" : "no");
        return sb.ToString();
    }

    static string NameOf(uint id)
    {
        return names.TryGetValue(id, out var name) ? name : id.ToString();
    }

    static string Pairs<T>(Dictionary<uint, T> values, System.Func<T, string> show)
    {
        return string.Join(", ", values.Select(kv => NameOf(kv.Key) + "=" + show(kv.Value)));
    }

    static Dictionary<uint, T> PerObject<T>(Dictionary<GameObject, Dictionary<uint, T>> table, GameObject gameObject)
    {
        if (!table.TryGetValue(gameObject, out var values))
        {
            table[gameObject] = values = new Dictionary<uint, T>();
        }
        return values;
    }

    // A destroyed game object is unregistered: its own RTPC values and switches are dropped.
    static void Prune()
    {
        foreach (var go in objectRtpcs.Keys.Where(k => k == null).ToList())
        {
            objectRtpcs.Remove(go);
        }
        foreach (var go in switches.Keys.Where(k => k == null).ToList())
        {
            switches.Remove(go);
        }
    }
}
