/*
 * Wraps a native callback-info object held by pointer and reads its one flag, bOtherAudioPlaying,
 * through native calls. The native object is deleted on disposal only if this wrapper owns it.
 */
using System;

public class AkAudioSourceChangeCallbackInfo : IDisposable {
  private IntPtr swigCPtr;
  protected bool swigCMemOwn;

  internal AkAudioSourceChangeCallbackInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = cPtr;
  }

  internal static IntPtr getCPtr(AkAudioSourceChangeCallbackInfo obj) {
    return (obj == null) ? System.IntPtr.Zero : obj.swigCPtr;
  }

  /// <summary>
  /// Disposing first releases any owned native object and stops the finalizer before the new
  /// pointer is adopted.
  /// </summary>
  internal virtual void setCPtr(IntPtr cPtr) {
    Dispose();
    swigCPtr = cPtr;
  }

  ~AkAudioSourceChangeCallbackInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr != System.IntPtr.Zero) {
        // Ownership is cleared before the native delete, so later Dispose calls cannot delete it
        // again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          AkSoundEnginePINVOKE.CSharp_delete_AkAudioSourceChangeCallbackInfo(swigCPtr);
        }
        swigCPtr = System.IntPtr.Zero;
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public bool bOtherAudioPlaying {
    get {
      bool ret = AkSoundEnginePINVOKE.CSharp_AkAudioSourceChangeCallbackInfo_bOtherAudioPlaying_get(swigCPtr);
      return ret;
    }
  }

  public AkAudioSourceChangeCallbackInfo() : this(AkSoundEnginePINVOKE.CSharp_new_AkAudioSourceChangeCallbackInfo(), true) {
  }
}
