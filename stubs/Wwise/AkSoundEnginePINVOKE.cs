// Stand-in for the Wwise native bridge (AkSoundEnginePINVOKE), for running the game's scripts without Wwise.
using System;
using System.Collections.Generic;

public static class AkSoundEnginePINVOKE
{
    // Whether other audio is playing is a fact of the device: false unless the host sets it.
    public static bool otherAudioPlaying;

    static readonly HashSet<IntPtr> handles = new HashSet<IntPtr>();
    static long nextHandle = 1;

    public static int HandleCount
    {
        get { lock (handles) { return handles.Count; } }
    }

    public static IntPtr CSharp_new_AkAudioSourceChangeCallbackInfo()
    {
        lock (handles)
        {
            var handle = new IntPtr(nextHandle++);
            handles.Add(handle);
            return handle;
        }
    }

    public static bool CSharp_AkAudioSourceChangeCallbackInfo_bOtherAudioPlaying_get(IntPtr jarg1)
    {
        return otherAudioPlaying;
    }

    // Finalisers free handles on their own thread, hence the lock.
    public static void CSharp_delete_AkAudioSourceChangeCallbackInfo(IntPtr jarg1)
    {
        lock (handles)
        {
            handles.Remove(jarg1);
        }
    }

    internal static void Reset()
    {
        lock (handles)
        {
            handles.Clear();
        }
        otherAudioPlaying = false;
    }
}
