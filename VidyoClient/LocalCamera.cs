/*
 * Wraps one native camera object from libVidyoClient in a managed class whose public methods
 * forward to C-convention entry points, passing objPtr as the first argument. The constructor
 * makes a native copy of the pointer it is given and stores a weak GCHandle to the wrapper in the
 * native user-data slot. Dispose frees that handle and clears the slot before destroying the copy.
 * Capability lists cross the boundary as native vectors: managed code allocates a vector, writes
 * or reads a pointer array against it, and releases both once the call is done. The asynchronous
 * capability query keeps its listener and delegate in fields, and a static callback finds the
 * wrapper again through the user-data slot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VidyoClient
{
/// <summary>
/// Boolean-returning methods pass back the native result unchanged, so false comes from the native
/// side and is not raised as an exception here.
/// </summary>
public class LocalCamera : IDisposable
{
  /// <summary>
  /// Listener for GetVideoCapabilitiesAsync; it receives a managed list built by the static
  /// callback from the native capability vector.
  /// </summary>
  public interface IGetVideoCapabilitiesAsync
  {
    void OnGetVideoCapabilitiesComplete(List<VideoCapability> capabilities);
  }


  /// <summary>
  /// Values are fixed explicitly because GetPosition receives them from native code as a 32-bit
  /// integer (MarshalAs I4) and casts directly to this enum.
  /// </summary>
  public enum LocalCameraPosition
  {
    LocalcamerapositionUnknown = 0,
LocalcamerapositionFront = 1,
LocalcamerapositionBack = 2,

  };

  /// <summary>
  /// Shared by the framerate and resolution getters and setters; each value crosses the boundary as
  /// a 32-bit integer, so 0 to 2 must match the native numbering.
  /// </summary>
  public enum LocalCameraTradeOffProfile
  {
    LocalcameratradeoffprofileHigh = 0,
LocalcameratradeoffprofileMedium = 1,
LocalcameratradeoffprofileLow = 2,

  };

    /// <summary>
    /// Makes a second Dispose call a no-op, so the GCHandle is freed and the native destructor runs
    /// at most once per wrapper.
    /// </summary>
    private bool disposed = false;
    /// <summary>
    /// Native copy owned by this wrapper, created in the constructor and destroyed in Dispose.
    /// </summary>
    private IntPtr objPtr;





  private const String importLib = "libVidyoClient";
  /// <summary>
  /// Unlike the other add and remove calls, this one returns a ulong rather than a one-byte
  /// Boolean.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern ulong VidyoLocalCameraAddToLocalRendererNative(IntPtr c, IntPtr localRenderer);
  /// <summary>
  /// MarshalAs I1 reads a one-byte native bool; without it the default Boolean marshalling reads a
  /// four-byte value.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraAddToRemoteRendererNative(IntPtr c, IntPtr remoteRenderer);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraAllowRemoteCameraControlNative(IntPtr c, bool allow);
  /// <summary>
  /// Returns a new native object; the wrapper owns this copy, and the caller's pointer stays the
  /// caller's.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraConstructCopyNative(IntPtr other);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraControlPTZNative(IntPtr c, Int32 pan, Int32 tilt, Int32 zoom);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraControlPTZStartNative(IntPtr c, [MarshalAs(UnmanagedType.I4)] CameraControlCapabilities.CameraControlDirection cmd, ulong timeout);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraControlPTZStopNative(IntPtr c);
  /// <summary>
  /// Called only from Dispose, after the user-data handle has been released.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern void VidyoLocalCameraDestructNative(IntPtr obj);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraGetBacklightCompensationNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetControlCapabilitiesNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I4)]
  private static extern LocalCamera.LocalCameraTradeOffProfile VidyoLocalCameraGetFramerateTradeOffProfileNative(IntPtr c);
  /// <summary>
  /// Returns a pointer to a string that GetId decodes as UTF-8; the name and preview-label getters
  /// follow the same path.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetIdNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetNameNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I4)]
  private static extern LocalCamera.LocalCameraPosition VidyoLocalCameraGetPositionNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetPreviewLabelNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I4)]
  private static extern LocalCamera.LocalCameraTradeOffProfile VidyoLocalCameraGetResolutionTradeOffProfileNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraGetVideoCapabilitiesNative(IntPtr c, IntPtr capabilities);
  /// <summary>
  /// Get and Free form a pair: Get writes the element count through size and returns an array of
  /// element pointers, and Free takes that same pointer and count.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetVideoCapabilitiesGetcapabilitiesArrayNative(IntPtr obj, ref Int32 size);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraGetVideoCapabilitiesFreecapabilitiesArrayNative(IntPtr obj, Int32 size);
  /// <summary>
  /// Allocate and Deallocate bracket a scratch vector used by GetVideoCapabilities,
  /// SetCapabilitiesConstraint and SetConstraints; each method deallocates its own vector before
  /// returning.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraVectorVidyoVideoCapabilityAllocateNative();
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern void VidyoLocalCameraVectorVidyoVideoCapabilityDeallocateNative(IntPtr param);
  /// <summary>
  /// The runtime turns the managed delegate into a native function pointer for this call, so the
  /// delegate has to stay reachable for as long as native code may invoke it.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraGetVideoCapabilitiesAsyncNative(IntPtr c, OnGetVideoCapabilitiesComplete onComplete);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraIsControlDigitalNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraIsPausedNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraIsSuspendedNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraRemoveFromLocalRendererNative(IntPtr c, IntPtr localRenderer);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraRemoveFromRemoteRendererNative(IntPtr c, IntPtr remoteRenderer);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern void VidyoLocalCameraResumeNative(IntPtr c);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetAspectRatioConstraintNative(IntPtr c, UInt32 aspectRatioWidth, UInt32 aspectRatioHeight);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetBacklightCompensationNative(IntPtr c, bool backlightCompensation);
  /// <summary>
  /// The frame intervals are 64-bit here, while SetConstraints passes them as 32-bit values.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetBoundsConstraintNative(IntPtr c, UInt32 minWidth, UInt32 minHeight, UInt32 maxWidth, UInt32 maxHeight, ulong maxFrameInterval, ulong minFrameInterval, UInt32 aspectRatioWidth, UInt32 aspectRatioHeight, UInt32 temporalSpatialTradeOff);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetCapabilitiesConstraintNative(IntPtr c, IntPtr capabilities, UInt32 temporalSpatialTradeOff);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraSetCapabilitiesConstraintSetcapabilitiesArrayNative(IntPtr obj, IntPtr objArray, Int32 size);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetConstraintsNative(IntPtr c, UInt32 minWidth, UInt32 minHeight, UInt32 maxWidth, UInt32 maxHeight, UInt32 maxFrameInterval, UInt32 minFrameInterval, UInt32 aspectRatioWidth, UInt32 aspectRatioHeight, UInt32 temporalSpatialTradeOff, IntPtr capabilities);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraSetConstraintsSetcapabilitiesArrayNative(IntPtr obj, IntPtr objArray, Int32 size);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetControlCapabilitiesNative(IntPtr c, IntPtr caps);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern void VidyoLocalCameraSetControlDigitalNative(IntPtr c, bool digital);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetFramerateTradeOffProfileNative(IntPtr c, [MarshalAs(UnmanagedType.I4)] LocalCamera.LocalCameraTradeOffProfile profile);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetMaxConstraintNative(IntPtr c, UInt32 width, UInt32 height, ulong frameInterval);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetNudgeTimesNative(IntPtr c, ulong panTime, ulong tiltTime, ulong zoomTime);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetOrientationNative(IntPtr c, [MarshalAs(UnmanagedType.I4)] Device.DeviceOrientation orientation, bool lockOrientation);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetPositionInLocalRendererNative(IntPtr c, IntPtr localRenderer, Int32 x, Int32 y, UInt32 width, UInt32 height, ulong frameInterval);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetPreviewLabelNative(IntPtr c, IntPtr previewLabel);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetPreviewStreamLabelNative(IntPtr c, IntPtr previewLabel);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraSetResolutionTradeOffProfileNative(IntPtr c, [MarshalAs(UnmanagedType.I4)] LocalCamera.LocalCameraTradeOffProfile profile);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern void VidyoLocalCameraSetTargetBitRateNative(IntPtr c, UInt32 bitRate);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.I1)]
  private static extern bool VidyoLocalCameraShowCameraControlNative(IntPtr c, bool show);

  /// <summary>
  /// Public so that other code can read and write the slot holding this wrapper's GCHandle pointer.
  /// </summary>
  [DllImport (importLib, CallingConvention = CallingConvention.Cdecl)]
  public static extern IntPtr VidyoLocalCameraGetUserDataNative(IntPtr obj);

  [DllImport (importLib, CallingConvention = CallingConvention.Cdecl)]
  public static extern void VidyoLocalCameraSetUserDataNative(IntPtr obj, IntPtr userData);


  /// <summary>
  /// This pair reads the vector that native code hands to the completion callback, not a vector
  /// allocated by this class.
  /// </summary>
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraOnGetVideoCapabilitiesCompleteGetcapabilitiesArrayNative(IntPtr obj, ref Int32 size);
  [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
  private static extern IntPtr VidyoLocalCameraOnGetVideoCapabilitiesCompleteFreecapabilitiesArrayNative(IntPtr obj, Int32 size);

  /// <summary>
  /// Other wrappers expose pointers the same way; this class calls GetObjectPtr on renderers and
  /// capabilities before passing them to native code.
  /// </summary>
  public IntPtr GetObjectPtr()
  {
    return objPtr;
  }

  /// <summary>
  /// Only the copy's pointer is kept, so the object behind other can be released by its owner
  /// without affecting this wrapper.
  /// </summary>
  public LocalCamera(IntPtr other)
  {
    objPtr = VidyoLocalCameraConstructCopyNative(other);
    // The handle's IntPtr is stored as native user data so that static callbacks can cast it back
    // to this wrapper. The handle is weak, so it does not keep the wrapper from its finalizer, and
    // Dispose frees it.
    VidyoLocalCameraSetUserDataNative(objPtr, GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak)));
  }
  /// <summary>
  /// The finalizer runs the same cleanup as Dispose(), because Dispose(bool) does not branch on
  /// disposing.
  /// </summary>
  ~LocalCamera() {
    Dispose(false);
  }
  /// <summary>
  /// SuppressFinalize comes after the cleanup so that the finalizer does not repeat it.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
  /// <summary>
  /// Public, so it can be called directly; the disposed flag keeps a repeated call harmless.
  /// </summary>
  public void Dispose(bool disposing) {
    if (!this.disposed) {
      // If the wrapper has no native object, the handle and destructor steps are skipped, but
      // disposed is still set.
      if(objPtr != IntPtr.Zero)
      {
      // User data is freed and cleared before the destruct call, so a later lookup on this pointer
      // sees zero instead of a handle to this wrapper.
      GCHandle.FromIntPtr(VidyoLocalCameraGetUserDataNative(objPtr)).Free();
      VidyoLocalCameraSetUserDataNative(objPtr, IntPtr.Zero);
      // Destruction comes last because the user-data get and set calls need the native object to
      // still exist.
      VidyoLocalCameraDestructNative(objPtr);
      }
      disposed = true;
    }
  }

  /// <summary>
  /// Matches the native completion signature: the camera pointer followed by the capability vector,
  /// both passed as raw pointers.
  /// </summary>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  private delegate void OnGetVideoCapabilitiesComplete(IntPtr c, IntPtr capabilities);

  /// <summary>
  /// A null renderer is sent as IntPtr.Zero, and native code decides the outcome; the other
  /// renderer methods handle null the same way.
  /// </summary>
  public ulong AddToLocalRenderer(LocalRenderer localRenderer)
  {
    return VidyoLocalCameraAddToLocalRendererNative(objPtr, (localRenderer != null) ? localRenderer.GetObjectPtr() : IntPtr.Zero);
  }


  public bool AddToRemoteRenderer(RemoteRenderer remoteRenderer)
  {
    return VidyoLocalCameraAddToRemoteRendererNative(objPtr, (remoteRenderer != null) ? remoteRenderer.GetObjectPtr() : IntPtr.Zero);
  }


  public bool AllowRemoteCameraControl(bool allow)
  {
    return VidyoLocalCameraAllowRemoteCameraControlNative(objPtr, allow);
  }





  /// <summary>
  /// Pan, tilt and zoom are passed through without any range check in managed code.
  /// </summary>
  public bool ControlPTZ(Int32 pan, Int32 tilt, Int32 zoom)
  {
    return VidyoLocalCameraControlPTZNative(objPtr, pan, tilt, zoom);
  }


  /// <summary>
  /// Direction is sent as a 32-bit integer along with a timeout; ControlPTZStop is the matching
  /// call with no arguments.
  /// </summary>
  public bool ControlPTZStart(CameraControlCapabilities.CameraControlDirection cmd, ulong timeout)
  {
    return VidyoLocalCameraControlPTZStartNative(objPtr, cmd, timeout);
  }


  public bool ControlPTZStop()
  {
    return VidyoLocalCameraControlPTZStopNative(objPtr);
  }


  public bool GetBacklightCompensation()
  {
    return VidyoLocalCameraGetBacklightCompensationNative(objPtr);
  }


  /// <summary>
  /// Each call wraps the returned pointer in a new CameraControlCapabilities instance.
  /// </summary>
  public CameraControlCapabilities GetControlCapabilities()
  {
    IntPtr capabilitiesGetNative = VidyoLocalCameraGetControlCapabilitiesNative(objPtr);
    CameraControlCapabilities capabilitiesGet = new CameraControlCapabilities(capabilitiesGetNative);
    return capabilitiesGet;
  }


  public LocalCamera.LocalCameraTradeOffProfile GetFramerateTradeOffProfile()
  {
    return VidyoLocalCameraGetFramerateTradeOffProfileNative(objPtr);
  }


  /// <summary>
  /// The string is decoded from UTF-8 by the shared MarshalPtrToUtf8 instance; GetName and
  /// GetPreviewLabel work the same way.
  /// </summary>
  public String GetId()
  {
    IntPtr resultPtr = VidyoLocalCameraGetIdNative(objPtr);
    return (String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(resultPtr);
  }


  public String GetName()
  {
    IntPtr resultPtr = VidyoLocalCameraGetNameNative(objPtr);
    return (String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(resultPtr);
  }


  public LocalCamera.LocalCameraPosition GetPosition()
  {
    return VidyoLocalCameraGetPositionNative(objPtr);
  }


  public String GetPreviewLabel()
  {
    IntPtr resultPtr = VidyoLocalCameraGetPreviewLabelNative(objPtr);
    return (String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(resultPtr);
  }


  public LocalCamera.LocalCameraTradeOffProfile GetResolutionTradeOffProfile()
  {
    return VidyoLocalCameraGetResolutionTradeOffProfileNative(objPtr);
  }


  /// <summary>
  /// Builds the list from a scratch native vector that the native call fills, then releases both
  /// the pointer array and the vector before returning the native result.
  /// </summary>
  public bool GetVideoCapabilities(ref List<VideoCapability> capabilities)
  {
    IntPtr capabilitiesPtr = VidyoLocalCameraVectorVidyoVideoCapabilityAllocateNative();
    // The Boolean result is kept for the return value, but the list is read from the vector
    // whatever it says.
    bool result = VidyoLocalCameraGetVideoCapabilitiesNative(objPtr, capabilitiesPtr);
    List<VideoCapability> capabilitiesGet = new List<VideoCapability>();
    Int32 capabilitiesSize = 0;
    // The count arrives through capabilitiesSize; if native code leaves it at 0, the loop is
    // skipped and the caller gets an empty list.
    IntPtr capabilitiesGetNative = VidyoLocalCameraGetVideoCapabilitiesGetcapabilitiesArrayNative(capabilitiesPtr, ref capabilitiesSize);
    for (int i = 0; i < capabilitiesSize; i++)
    {
    // Each element is one pointer wide; with 8-byte pointers, element 2 is read at offset 2 * 8 =
    // 16 from the array start.
    VideoCapability capabilitiesGetElement = new VideoCapability(Marshal.ReadIntPtr(capabilitiesGetNative + i*Marshal.SizeOf(capabilitiesGetNative)));
    capabilitiesGet.Add(capabilitiesGetElement);
    }
    // The caller's reference is replaced with a new list, so any list it passed in is left
    // unchanged.
    capabilities = capabilitiesGet;
    // The array is freed only after every element pointer has been read into a VideoCapability,
    // and the vector is deallocated after that.
    VidyoLocalCameraGetVideoCapabilitiesFreecapabilitiesArrayNative(capabilitiesGetNative, capabilitiesSize);
    VidyoLocalCameraVectorVidyoVideoCapabilityDeallocateNative(capabilitiesPtr);
    return result;
  }

/// <summary>
/// Each GetVideoCapabilitiesAsync call overwrites this, so a completion delivers its list to the
/// listener stored most recently.
/// </summary>
private IGetVideoCapabilitiesAsync _mIGetVideoCapabilitiesAsync;

/// <summary>
/// Keeps the delegate given to native code reachable, so the garbage collector cannot reclaim it
/// while a callback is pending.
/// </summary>
private OnGetVideoCapabilitiesComplete _mOnGetVideoCapabilitiesComplete;

  /// <summary>
  /// The return value reports only whether native code accepted the request; the capability list
  /// arrives later through the static callback.
  /// </summary>
  public bool GetVideoCapabilitiesAsync(IGetVideoCapabilitiesAsync _iIGetVideoCapabilitiesAsync)
  {
    this._mIGetVideoCapabilitiesAsync = _iIGetVideoCapabilitiesAsync;
    _mOnGetVideoCapabilitiesComplete = new OnGetVideoCapabilitiesComplete(OnGetVideoCapabilitiesCompleteDelegate);
    return VidyoLocalCameraGetVideoCapabilitiesAsyncNative(objPtr, _mOnGetVideoCapabilitiesComplete);
  }

  /// <summary>
  /// Static, so native code can call it without an instance; the wrapper is recovered from the
  /// camera pointer's user-data slot.
  /// </summary>
  private static void OnGetVideoCapabilitiesCompleteDelegate(IntPtr c, IntPtr capabilities)
  {
    LocalCamera _localCamera;
    // A zero camera pointer leaves _localCamera null.
    if (c == IntPtr.Zero)
    {
      _localCamera = null;
    } else {
      // When the slot is zero, a new wrapper is built around c, and its constructor places a fresh
      // handle in the slot.
      if (VidyoLocalCameraGetUserDataNative (c) == IntPtr.Zero) {
        _localCamera = new LocalCamera (c);
      } else {
        // Otherwise the slot holds the GCHandle stored by a constructor, and its Target is the
        // wrapper that was registered.
        _localCamera = (LocalCamera)((GCHandle)VidyoLocalCameraGetUserDataNative(c)).Target;
      }
    }
    // The list is built the same way as in GetVideoCapabilities, with pointer-sized steps through
    // the native array.
    List<VideoCapability> capabilitiesGet = new List<VideoCapability>();
    Int32 capabilitiesSize = 0;
    IntPtr capabilitiesGetNative = VidyoLocalCameraOnGetVideoCapabilitiesCompleteGetcapabilitiesArrayNative(capabilities, ref capabilitiesSize);
    for (int i = 0; i < capabilitiesSize; i++)
    {
      VideoCapability capabilitiesGetElement = new VideoCapability(Marshal.ReadIntPtr(capabilitiesGetNative + i*Marshal.SizeOf(capabilitiesGetNative)));
      capabilitiesGet.Add(capabilitiesGetElement);
    }
    // If no listener is stored, the list is built and then dropped without being delivered.
    if (_localCamera._mIGetVideoCapabilitiesAsync != null) {
    _localCamera._mIGetVideoCapabilitiesAsync.OnGetVideoCapabilitiesComplete(capabilitiesGet);
    }
    // The pointer array is freed after the listener returns, so the listener runs while the array
    // is still allocated.
    VidyoLocalCameraOnGetVideoCapabilitiesCompleteFreecapabilitiesArrayNative(capabilitiesGetNative, capabilitiesSize);
  }

  public bool IsControlDigital()
  {
    return VidyoLocalCameraIsControlDigitalNative(objPtr);
  }


  public bool IsPaused()
  {
    return VidyoLocalCameraIsPausedNative(objPtr);
  }


  public bool IsSuspended()
  {
    return VidyoLocalCameraIsSuspendedNative(objPtr);
  }


  /// <summary>
  /// Mirrors AddToLocalRenderer, including sending a null renderer as IntPtr.Zero.
  /// </summary>
  public bool RemoveFromLocalRenderer(LocalRenderer localRenderer)
  {
    return VidyoLocalCameraRemoveFromLocalRendererNative(objPtr, (localRenderer != null) ? localRenderer.GetObjectPtr() : IntPtr.Zero);
  }


  public bool RemoveFromRemoteRenderer(RemoteRenderer remoteRenderer)
  {
    return VidyoLocalCameraRemoveFromRemoteRendererNative(objPtr, (remoteRenderer != null) ? remoteRenderer.GetObjectPtr() : IntPtr.Zero);
  }


  /// <summary>
  /// Returns nothing; IsPaused and IsSuspended report the state afterwards.
  /// </summary>
  public void Resume()
  {
    VidyoLocalCameraResumeNative(objPtr);
  }


  public bool SetAspectRatioConstraint(UInt32 aspectRatioWidth, UInt32 aspectRatioHeight)
  {
    return VidyoLocalCameraSetAspectRatioConstraintNative(objPtr, aspectRatioWidth, aspectRatioHeight);
  }


  public bool SetBacklightCompensation(bool backlightCompensation)
  {
    return VidyoLocalCameraSetBacklightCompensationNative(objPtr, backlightCompensation);
  }


  /// <summary>
  /// All nine constraint values go to native code unchanged, in the order they are declared.
  /// </summary>
  public bool SetBoundsConstraint(UInt32 minWidth, UInt32 minHeight, UInt32 maxWidth, UInt32 maxHeight, ulong maxFrameInterval, ulong minFrameInterval, UInt32 aspectRatioWidth, UInt32 aspectRatioHeight, UInt32 temporalSpatialTradeOff)
  {
    return VidyoLocalCameraSetBoundsConstraintNative(objPtr, minWidth, minHeight, maxWidth, maxHeight, maxFrameInterval, minFrameInterval, aspectRatioWidth, aspectRatioHeight, temporalSpatialTradeOff);
  }


  /// <summary>
  /// capabilities must not be null, because capabilities.Count is read to size the buffer before
  /// anything else runs.
  /// </summary>
  public bool SetCapabilitiesConstraint(List<VideoCapability> capabilities, UInt32 temporalSpatialTradeOff)
  {
    IntPtr capabilitiesVector = VidyoLocalCameraVectorVidyoVideoCapabilityAllocateNative();
    Int32 capabilitiesSize = 0;
    // One pointer slot per element; three capabilities with 8-byte pointers need a 24-byte buffer.
    IntPtr unmanagedArrayCapabilities = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * capabilities.Count);
    foreach(VideoCapability capabilitiesElement in capabilities)
    {
      // The slot index is the running count, so the pointers are written in list order with no
      // gaps.
      Marshal.WriteIntPtr(unmanagedArrayCapabilities + capabilitiesSize*Marshal.SizeOf(unmanagedArrayCapabilities), capabilitiesElement.GetObjectPtr());
      capabilitiesSize++;
    }
    // The vector is filled from the buffer before FreeHGlobal releases it, so the constraint call
    // afterwards reads only the vector.
    VidyoLocalCameraSetCapabilitiesConstraintSetcapabilitiesArrayNative(capabilitiesVector, unmanagedArrayCapabilities, capabilitiesSize);
    Marshal.FreeHGlobal(unmanagedArrayCapabilities);
    bool result = VidyoLocalCameraSetCapabilitiesConstraintNative(objPtr, capabilitiesVector, temporalSpatialTradeOff);
    // The scratch vector is released after the constraint call regardless of its result.
    VidyoLocalCameraVectorVidyoVideoCapabilityDeallocateNative(capabilitiesVector);
    return result;
  }


  /// <summary>
  /// Packs the capability list into a vector in the same way as SetCapabilitiesConstraint, but
  /// sends 32-bit frame intervals together with the bounds.
  /// </summary>
  public bool SetConstraints(UInt32 minWidth, UInt32 minHeight, UInt32 maxWidth, UInt32 maxHeight, UInt32 maxFrameInterval, UInt32 minFrameInterval, UInt32 aspectRatioWidth, UInt32 aspectRatioHeight, UInt32 temporalSpatialTradeOff, List<VideoCapability> capabilities)
  {
    IntPtr capabilitiesVector = VidyoLocalCameraVectorVidyoVideoCapabilityAllocateNative();
    Int32 capabilitiesSize = 0;
    IntPtr unmanagedArrayCapabilities = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * capabilities.Count);
    foreach(VideoCapability capabilitiesElement in capabilities)
    {
      Marshal.WriteIntPtr(unmanagedArrayCapabilities + capabilitiesSize*Marshal.SizeOf(unmanagedArrayCapabilities), capabilitiesElement.GetObjectPtr());
      capabilitiesSize++;
    }
    VidyoLocalCameraSetConstraintsSetcapabilitiesArrayNative(capabilitiesVector, unmanagedArrayCapabilities, capabilitiesSize);
    Marshal.FreeHGlobal(unmanagedArrayCapabilities);
    // The capability vector is the last native argument, passed after the nine numeric
    // constraints.
    bool result = VidyoLocalCameraSetConstraintsNative(objPtr, minWidth, minHeight, maxWidth, maxHeight, maxFrameInterval, minFrameInterval, aspectRatioWidth, aspectRatioHeight, temporalSpatialTradeOff, capabilitiesVector);
    VidyoLocalCameraVectorVidyoVideoCapabilityDeallocateNative(capabilitiesVector);
    return result;
  }


  /// <summary>
  /// A null caps is sent as IntPtr.Zero.
  /// </summary>
  public bool SetControlCapabilities(CameraControlCapabilities caps)
  {
    return VidyoLocalCameraSetControlCapabilitiesNative(objPtr, (caps != null) ? caps.GetObjectPtr() : IntPtr.Zero);
  }


  public void SetControlDigital(bool digital)
  {
    VidyoLocalCameraSetControlDigitalNative(objPtr, digital);
  }


  public bool SetFramerateTradeOffProfile(LocalCamera.LocalCameraTradeOffProfile profile)
  {
    return VidyoLocalCameraSetFramerateTradeOffProfileNative(objPtr, profile);
  }


  public bool SetMaxConstraint(UInt32 width, UInt32 height, ulong frameInterval)
  {
    return VidyoLocalCameraSetMaxConstraintNative(objPtr, width, height, frameInterval);
  }


  public bool SetNudgeTimes(ulong panTime, ulong tiltTime, ulong zoomTime)
  {
    return VidyoLocalCameraSetNudgeTimesNative(objPtr, panTime, tiltTime, zoomTime);
  }


  /// <summary>
  /// The orientation is sent as a 32-bit integer; lockOrientation is passed alongside it unchanged.
  /// </summary>
  public bool SetOrientation(Device.DeviceOrientation orientation, bool lockOrientation)
  {
    return VidyoLocalCameraSetOrientationNative(objPtr, orientation, lockOrientation);
  }


  /// <summary>
  /// The renderer pointer is resolved the same way as in AddToLocalRenderer, and the position, size
  /// and frame interval are passed unchanged.
  /// </summary>
  public bool SetPositionInLocalRenderer(LocalRenderer localRenderer, Int32 x, Int32 y, UInt32 width, UInt32 height, ulong frameInterval)
  {
    return VidyoLocalCameraSetPositionInLocalRendererNative(objPtr, (localRenderer != null) ? localRenderer.GetObjectPtr() : IntPtr.Zero, x, y, width, height, frameInterval);
  }


  /// <summary>
  /// A null label is sent as an empty string, and the UTF-8 buffer lives only for the native call
  /// before FreeHGlobal releases it.
  /// </summary>
  public bool SetPreviewLabel(String previewLabel)
  {
    IntPtr previewLabelMarshaled = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(previewLabel ?? string.Empty);
    bool result = VidyoLocalCameraSetPreviewLabelNative(objPtr, previewLabelMarshaled);
    Marshal.FreeHGlobal(previewLabelMarshaled);
    return result;
  }


  /// <summary>
  /// Follows the same marshalling and release order as SetPreviewLabel, but calls the stream-label
  /// entry point.
  /// </summary>
  public bool SetPreviewStreamLabel(String previewLabel)
  {
    IntPtr previewLabelMarshaled = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(previewLabel ?? string.Empty);
    bool result = VidyoLocalCameraSetPreviewStreamLabelNative(objPtr, previewLabelMarshaled);
    Marshal.FreeHGlobal(previewLabelMarshaled);
    return result;
  }


  public bool SetResolutionTradeOffProfile(LocalCamera.LocalCameraTradeOffProfile profile)
  {
    return VidyoLocalCameraSetResolutionTradeOffProfileNative(objPtr, profile);
  }


  /// <summary>
  /// Returns nothing, so a rejected bit rate does not show up here.
  /// </summary>
  public void SetTargetBitRate(UInt32 bitRate)
  {
    VidyoLocalCameraSetTargetBitRateNative(objPtr, bitRate);
  }


  /// <summary>
  /// The native Boolean result is returned unchanged.
  /// </summary>
  public bool ShowCameraControl(bool show)
  {
    return VidyoLocalCameraShowCameraControlNative(objPtr, show);
  }

}
}
