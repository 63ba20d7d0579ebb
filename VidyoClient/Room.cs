/*
 * Wraps one native room object for managed callers. Most public methods forward to a native entry
 * point with the room's pointer, turning wrapper arguments into their native pointers and strings
 * into temporary UTF-8 buffers. Calls that answer later all follow one shape: the caller's
 * listener interface and newly built callback delegates are stored in fields, then the delegates
 * are handed to native code. The constructor creates the native object and links it back to this
 * wrapper through a weak GCHandle kept as native user data; Dispose or the finalizer destroys it.
 * List arguments are copied into temporary native vectors that are released before the method
 * returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace VidyoClient {
  public partial class Room : IDisposable {
    /// <summary>
    /// Keyed by string. GetParticipantsMap returns this same instance rather than a copy, so any
    /// change made through the returned reference is seen by every other holder of it.
    /// </summary>
    private System.Collections.Generic.Dictionary<String, Participant> participantsMap = new System.Collections.Generic.Dictionary<String, Participant>();

    /// <summary>
    /// Other wrappers pass this raw pointer into their own native calls. Dispose destroys the
    /// native object without clearing this field, so the value must not be used once the room is
    /// disposed.
    /// </summary>
    public System.IntPtr GetObjectPtr() {
      return this.objPtr;
    }

    public System.Collections.Generic.Dictionary<String, Participant> GetParticipantsMap() {
      return this.participantsMap;
    }

    /// <summary>
    /// Builds this wrapper's own native object from `other` through the native copy-construct call.
    /// Dispose later destroys that object.
    /// </summary>
    public Room(System.IntPtr other) {
      this.objPtr = VidyoRoomConstructCopyNative(other);
      // A GCHandle to this wrapper is stored as native user data. Code that starts from a native
      // pointer, as GetUser does for User, can then find the existing managed object instead of
      // creating a second one. The handle is weak, so the finalizer can still run, and Dispose
      // frees it.
      VidyoRoomSetUserDataNative(this.objPtr, GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak)));

      // The delegates are stored in fields so they stay reachable for as long as the room does. A
      // delegate that native code may still invoke must not be garbage-collected.
      _mOnParticipantJoined = new OnParticipantJoined(OnParticipantJoinedDelegate);
      _mOnParticipantLeft = new OnParticipantLeft(OnParticipantLeftDelegate);
      _mOnDynamicParticipantChanged = new OnDynamicParticipantChanged(OnDynamicParticipantChangedDelegate);
      _mOnLoudestParticipantChanged = new OnLoudestParticipantChanged(OnLoudestParticipantChangedDelegate);

      // The four participant callbacks are registered here without storing any listener interface.
      // RegisterParticipantEventListener later builds fresh delegates, stores its interface and
      // registers again.
      VidyoRoomRegisterParticipantEventListenerNative(this.objPtr, _mOnParticipantJoined, _mOnParticipantLeft, _mOnDynamicParticipantChanged, _mOnLoudestParticipantChanged);
    }

    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization. It calls
    /// the same cleanup with disposing set to false.
    /// </summary>
    ~Room() {
      Dispose(false);
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Both values of disposing take the same path: free the handle, clear user data, destroy the
    /// native object. The disposed flag turns any later call into a no-op, so calling Dispose twice
    /// does not destroy the native object twice.
    /// </summary>
    public void Dispose(bool disposing) {
      if(!this.disposed) {
        if (this.objPtr != IntPtr.Zero) {
          // User data is freed and cleared before the native object is destroyed. Anything that
          // reads it afterwards then finds zero instead of a handle to this wrapper.
          GCHandle.FromIntPtr(VidyoRoomGetUserDataNative(this.objPtr)).Free();
          VidyoRoomSetUserDataNative(this.objPtr, IntPtr.Zero);
          // Destruction comes last because the user-data calls just above still need a live native
          // object.
          VidyoRoomDestructNative(this.objPtr);
        }
      
        disposed = true;
      }
    }

    /// <summary>
    /// The listener and both delegates are stored before the native call, so they are already in
    /// place if native code calls back at once. The returned bool is the native call's result, not
    /// the outcome of the incoming request.
    /// </summary>
    public bool AcceptIncoming(IAcceptIncoming _iIAcceptIncoming) {

      // Calling this method again replaces the stored listener and both delegate fields, so only
      // the most recent registration stays referenced from here.
      _mIAcceptIncoming = _iIAcceptIncoming;
      _mOnIncomingEntered = new OnIncomingEntered(OnIncomingEnteredDelegate);
      _mOnIncomingExited = new OnIncomingExited(OnIncomingExitedDelegate);

      return VidyoRoomAcceptIncomingNative(this.objPtr, _mOnIncomingEntered, _mOnIncomingExited);
    }

    /// <summary>
    /// Follows the same shape as AcceptIncoming: the success and failure callbacks are kept in
    /// fields, and the bool only says whether the native request was accepted.
    /// </summary>
    public bool AcquireMediaRoute(IAcquireMediaRoute _iIAcquireMediaRoute) {

      _mIAcquireMediaRoute = _iIAcquireMediaRoute;
      _mOnMediaRouteAcquired = new OnMediaRouteAcquired(OnMediaRouteAcquiredDelegate);
      _mOnMediaRouteAcquireFailed = new OnMediaRouteAcquireFailed(OnMediaRouteAcquireFailedDelegate);

      return VidyoRoomAcquireMediaRouteNative(this.objPtr, _mOnMediaRouteAcquired, _mOnMediaRouteAcquireFailed);
    }

    public void AddLocalCamera(LocalCamera localCamera, bool removeOthers) {
      // A null camera and a camera whose pointer is zero both reach native code as IntPtr.Zero.
      // Otherwise the camera's own pointer is passed. removeOthers is forwarded unchanged.
      VidyoRoomAddLocalCameraNative(this.objPtr, (((localCamera == null) ? System.IntPtr.Zero : localCamera.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localCamera.GetObjectPtr(), removeOthers);
    }

    public void AddLocalMicrophone(LocalMicrophone localMicrophone, bool removeOthers, bool isAES) {
      // isAES and removeOthers are passed through untouched. The microphone is converted to a
      // pointer the same way as the camera in AddLocalCamera.
      VidyoRoomAddLocalMicrophoneNative(this.objPtr, (((localMicrophone == null) ? System.IntPtr.Zero : localMicrophone.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localMicrophone.GetObjectPtr(), removeOthers, isAES);
    }

    public void AddLocalMonitor(LocalMonitor localMonitor, bool removeOthers) {
      VidyoRoomAddLocalMonitorNative(this.objPtr, (((localMonitor == null) ? System.IntPtr.Zero : localMonitor.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localMonitor.GetObjectPtr(), removeOthers);
    }

    public void AddLocalRenderer(LocalRenderer localRenderer, bool removeOthers) {
      VidyoRoomAddLocalRendererNative(this.objPtr, (((localRenderer == null) ? System.IntPtr.Zero : localRenderer.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localRenderer.GetObjectPtr(), removeOthers);
    }

    public void AddLocalSpeaker(LocalSpeaker localSpeaker, bool removeOthers, bool isAES) {
      // Mirrors AddLocalMicrophone, including the isAES flag, for a speaker.
      VidyoRoomAddLocalSpeakerNative(this.objPtr, (((localSpeaker == null) ? System.IntPtr.Zero : localSpeaker.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localSpeaker.GetObjectPtr(), removeOthers, isAES);
    }

    public void AddLocalWindowShare(LocalWindowShare localWindowShare, bool removeOthers) {
      VidyoRoomAddLocalWindowShareNative(this.objPtr, (((localWindowShare == null) ? System.IntPtr.Zero : localWindowShare.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localWindowShare.GetObjectPtr(), removeOthers);
    }

    public void AddVirtualVideoSource(VirtualVideoSource virtualVideoSource, bool removeOthers) {
      // Virtual sources go through the same null-to-zero conversion as the local devices above.
      VidyoRoomAddVirtualVideoSourceNative(this.objPtr, (((virtualVideoSource == null) ? System.IntPtr.Zero : virtualVideoSource.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : virtualVideoSource.GetObjectPtr(), removeOthers);
    }

    public void AddVirtualWindowShare(VirtualWindowShare virtualWindowShare, bool removeOthers) {
      VidyoRoomAddVirtualWindowShareNative(this.objPtr, (((virtualWindowShare == null) ? System.IntPtr.Zero : virtualWindowShare.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : virtualWindowShare.GetObjectPtr(), removeOthers);
    }

    public bool ApproveRaisedHand(Participant participant, string requestId) {
    
      // A null requestId is sent as an empty string. The UTF-8 copy sits in unmanaged memory and
      // is freed right after the native call, so it is only valid during that call.
      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      bool returnValue = VidyoRoomApproveRaisedHandNative(this.objPtr, (((participant == null) ? System.IntPtr.Zero : participant.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : participant.GetObjectPtr(),in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      return returnValue;
    }

    public bool BootAllParticipants(string reason, string requestId) {
    
      // Each string gets its own unmanaged buffer. The buffers are freed in reverse order of
      // allocation once the native call has returned.
      IntPtr in_reason = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(reason ?? string.Empty);
      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      bool returnValue = VidyoRoomBootAllParticipantsNative(this.objPtr,in_reason,in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      Marshal.FreeHGlobal(in_reason);
      return returnValue;
    }

    public bool BootParticipant(string userId, string reason, string requestId) {
    
      // All three strings, including userId, become empty strings when null. No check rejects an
      // empty userId before the native call.
      IntPtr in_userId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
      IntPtr in_reason = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(reason ?? string.Empty);
      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      bool returnValue = VidyoRoomBootParticipantNative(this.objPtr,in_userId,in_reason,in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      Marshal.FreeHGlobal(in_reason);
      Marshal.FreeHGlobal(in_userId);
      return returnValue;
    }

    public bool CancelInvite(string inviteeId) {
    
      // Same pattern as ApproveRaisedHand: one temporary UTF-8 buffer, freed once the native call
      // returns.
      IntPtr in_inviteeId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(inviteeId ?? string.Empty);
      bool returnValue = VidyoRoomCancelInviteNative(this.objPtr,in_inviteeId);
      Marshal.FreeHGlobal(in_inviteeId);
      return returnValue;
    }

    public VidyoClient.Room.RoomParticipantProfile CreateParticipantProfile(VidyoClient.Room.RoomParticipantProfile p, string userId, VidyoClient.Room.RoomProfileControlMode microphone, VidyoClient.Room.RoomProfileControlMode camera, VidyoClient.Room.RoomProfileControlMode windowShare, VidyoClient.Room.RoomProfileControlMode chat) {
    
      IntPtr in_userId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);

      // The four control modes are enum values passed by value. Only p and userId need conversion.
      IntPtr returnNativeValue = VidyoRoomCreateParticipantProfileNative(this.objPtr, (((p == null) ? System.IntPtr.Zero : p.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : p.GetObjectPtr(),in_userId,microphone,camera,windowShare,chat);
      Marshal.FreeHGlobal(in_userId);
      // The native result is always wrapped, even when it is zero, so callers get a non-null
      // profile object whatever the native side returned. DestroyParticipantProfile takes the
      // profile back.
      return new VidyoClient.Room.RoomParticipantProfile(returnNativeValue);
    }

    /// <summary>
    /// Has no return value. Success or failure arrives only through the stored delete callback.
    /// </summary>
    public void Delete(IDelete _iIDelete) {

      _mIDelete = _iIDelete;
      _mOnDeleteResult = new OnDeleteResult(OnDeleteResultDelegate);


      VidyoRoomDeleteNative(this.objPtr, _mOnDeleteResult);
    }

    /// <summary>
    /// Takes back a profile made by CreateParticipantProfile. A null profile is passed as
    /// IntPtr.Zero.
    /// </summary>
    public void DestroyParticipantProfile(VidyoClient.Room.RoomParticipantProfile p) {
      VidyoRoomDestroyParticipantProfileNative(this.objPtr, (((p == null) ? System.IntPtr.Zero : p.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : p.GetObjectPtr());
    }

    public bool DisableMedia() {
      return VidyoRoomDisableMediaNative(this.objPtr);
    }

    public bool DismissAllRaisedHands(string requestId) {
    
      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      bool returnValue = VidyoRoomDismissAllRaisedHandsNative(this.objPtr,in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      return returnValue;
    }

    public bool DismissRaisedHand(List<Participant> participants, string requestId) {
      // A native participant vector is allocated first. It must be released with the matching
      // deallocate call at the end of the method, after the dismiss call.
      IntPtr in_participants = VidyoRoomVectorVidyoParticipantAllocateNative();
      
      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      // One pointer-sized slot is reserved per participant. For example, with three participants
      // on a 64-bit process the buffer is 24 bytes, written at offsets 0, 8 and 16.
      IntPtr in_participants_array = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr))*participants.Count);
      int i = 0;
      foreach (Participant item in participants) {
          // Each slot holds the participant's native pointer, not a managed reference. The
          // participants must therefore stay undisposed until the Set call below has run.
          Marshal.WriteIntPtr(in_participants_array + i*Marshal.SizeOf(typeof(IntPtr)), item.GetObjectPtr());
          i++;
      }
      // i equals the number of slots written, so the native vector gets exactly as many entries as
      // the list had.
      VidyoRoomDismissRaisedHandSetparticipantsArrayNative(in_participants, in_participants_array, i);
      // The temporary pointer array is released as soon as the Set call returns. Only the native
      // vector goes on to the dismiss call.
      Marshal.FreeHGlobal(in_participants_array);
      bool returnValue = VidyoRoomDismissRaisedHandNative(this.objPtr,(((in_participants == null) ? System.IntPtr.Zero : in_participants) == System.IntPtr.Zero) ? System.IntPtr.Zero : in_participants,in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      // The request buffer and the vector are released only after the native dismiss call has
      // returned its result.
      VidyoRoomVectorVidyoParticipantDeallocateNative(in_participants);
      return returnValue;
    }

    /// <summary>
    /// Three callbacks are registered at once (enabled, failed, disabled). All three are kept in
    /// fields for the room's lifetime.
    /// </summary>
    public bool EnableMedia(IEnableMedia _iIEnableMedia) {

      _mIEnableMedia = _iIEnableMedia;
      _mOnMediaEnabled = new OnMediaEnabled(OnMediaEnabledDelegate);
      _mOnMediaFailed = new OnMediaFailed(OnMediaFailedDelegate);
      _mOnMediaDisabled = new OnMediaDisabled(OnMediaDisabledDelegate);


      return VidyoRoomEnableMediaNative(this.objPtr, _mOnMediaEnabled, _mOnMediaFailed, _mOnMediaDisabled);
    }

    public bool Enter(string password, IEnter _iIEnter) {

      _mIEnter = _iIEnter;
      _mOnEntered = new OnEntered(OnEnteredDelegate);
      _mOnExited = new OnExited(OnExitedDelegate);

      // A null password is sent as an empty string. The entered and exited callbacks are stored
      // before the call so they are live when native code reports back.
      IntPtr in_password = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(password ?? string.Empty);
      bool returnValue = VidyoRoomEnterNative(this.objPtr,in_password, _mOnEntered, _mOnExited);
      Marshal.FreeHGlobal(in_password);
      return returnValue;
    }

    /// <summary>
    /// GetHistory, GetHistoryById and GetHistoryByTime share the same listener and delegate fields.
    /// Starting any one of them replaces the listener of a request still in flight.
    /// </summary>
    public bool GetHistory(uint numMessages, IGetHistory _iIGetHistory) {

      _mIGetHistory = _iIGetHistory;
      _mOnGetHistoryResults = new OnGetHistoryResults(OnGetHistoryResultsDelegate);


      return VidyoRoomGetHistoryNative(this.objPtr, numMessages, _mOnGetHistoryResults);
    }

    /// <summary>
    /// messageId anchors the window: numMessagesBefore and numMessagesAfter are forwarded as given.
    /// </summary>
    public bool GetHistoryById(long messageId, uint numMessagesBefore, uint numMessagesAfter, IGetHistory _iIGetHistory) {

      _mIGetHistory = _iIGetHistory;
      _mOnGetHistoryResults = new OnGetHistoryResults(OnGetHistoryResultsDelegate);


      return VidyoRoomGetHistoryByIdNative(this.objPtr, messageId, numMessagesBefore, numMessagesAfter, _mOnGetHistoryResults);
    }

    /// <summary>
    /// Same as GetHistoryById, but the window is anchored at a point in time. time is forwarded
    /// unchanged.
    /// </summary>
    public bool GetHistoryByTime(ulong time, uint numMessagesBefore, uint numMessagesAfter, IGetHistory _iIGetHistory) {

      _mIGetHistory = _iIGetHistory;
      _mOnGetHistoryResults = new OnGetHistoryResults(OnGetHistoryResultsDelegate);


      return VidyoRoomGetHistoryByTimeNative(this.objPtr, time, numMessagesBefore, numMessagesAfter, _mOnGetHistoryResults);
    }

    public string GetId() {
      
      IntPtr returnNativeValue = VidyoRoomGetIdNative(this.objPtr);
      // The native UTF-8 string is converted into a managed string. No native buffer is freed
      // here.
      return (string)(MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(returnNativeValue));
    }

    public bool GetRoomProperties(IGetRoomProperties _iIGetRoomProperties) {

      _mIGetRoomProperties = _iIGetRoomProperties;
      _mOnGetRoomPropertiesResult = new OnGetRoomPropertiesResult(OnGetRoomPropertiesResultDelegate);


      return VidyoRoomGetRoomPropertiesNative(this.objPtr, _mOnGetRoomPropertiesResult);
    }

    /// <summary>
    /// Has no return value. The selected cameras arrive only through the stored completion
    /// callback. The other GetSelected methods below follow the same shape.
    /// </summary>
    public void GetSelectedLocalCameras(IGetSelectedLocalCameras _iIGetSelectedLocalCameras) {
      
      _mIGetSelectedLocalCameras = _iIGetSelectedLocalCameras;
      _mOnGetSelectedLocalCamerasComplete = new OnGetSelectedLocalCamerasComplete(OnGetSelectedLocalCamerasCompleteDelegate);
      
      VidyoRoomGetSelectedLocalCamerasNative(this.objPtr, _mOnGetSelectedLocalCamerasComplete);
    }

    public void GetSelectedLocalMicrophones(IGetSelectedLocalMicrophones _iIGetSelectedLocalMicrophones) {
      
      _mIGetSelectedLocalMicrophones = _iIGetSelectedLocalMicrophones;
      _mOnGetSelectedLocalMicrophonesComplete = new OnGetSelectedLocalMicrophonesComplete(OnGetSelectedLocalMicrophonesCompleteDelegate);
      
      VidyoRoomGetSelectedLocalMicrophonesNative(this.objPtr, _mOnGetSelectedLocalMicrophonesComplete);
    }

    public void GetSelectedLocalMonitors(IGetSelectedLocalMonitors _iIGetSelectedLocalMonitors) {
      
      _mIGetSelectedLocalMonitors = _iIGetSelectedLocalMonitors;
      _mOnGetSelectedLocalMonitorsComplete = new OnGetSelectedLocalMonitorsComplete(OnGetSelectedLocalMonitorsCompleteDelegate);
      
      VidyoRoomGetSelectedLocalMonitorsNative(this.objPtr, _mOnGetSelectedLocalMonitorsComplete);
    }

    public void GetSelectedLocalRenderers(IGetSelectedLocalRenderers _iIGetSelectedLocalRenderers) {
      
      _mIGetSelectedLocalRenderers = _iIGetSelectedLocalRenderers;
      _mOnGetSelectedLocalRenderersComplete = new OnGetSelectedLocalRenderersComplete(OnGetSelectedLocalRenderersCompleteDelegate);
      
      VidyoRoomGetSelectedLocalRenderersNative(this.objPtr, _mOnGetSelectedLocalRenderersComplete);
    }

    public void GetSelectedLocalSpeakers(IGetSelectedLocalSpeakers _iIGetSelectedLocalSpeakers) {
      
      _mIGetSelectedLocalSpeakers = _iIGetSelectedLocalSpeakers;
      _mOnGetSelectedLocalSpeakersComplete = new OnGetSelectedLocalSpeakersComplete(OnGetSelectedLocalSpeakersCompleteDelegate);
      
      VidyoRoomGetSelectedLocalSpeakersNative(this.objPtr, _mOnGetSelectedLocalSpeakersComplete);
    }

    public void GetSelectedLocalWindowShares(IGetSelectedLocalWindowShares _iIGetSelectedLocalWindowShares) {
      
      _mIGetSelectedLocalWindowShares = _iIGetSelectedLocalWindowShares;
      _mOnGetSelectedLocalWindowSharesComplete = new OnGetSelectedLocalWindowSharesComplete(OnGetSelectedLocalWindowSharesCompleteDelegate);
      
      VidyoRoomGetSelectedLocalWindowSharesNative(this.objPtr, _mOnGetSelectedLocalWindowSharesComplete);
    }

    /// <summary>
    /// The throttle mode and the two numeric settings below are read straight from the native
    /// object, with no caching on the managed side.
    /// </summary>
    public VidyoClient.Room.RoomShowThrottle GetShowThrottle() {
      
      return VidyoRoomGetShowThrottleNative(this.objPtr);
    }

    public uint GetShowThrottleTimerInterval() {
      return VidyoRoomGetShowThrottleTimerIntervalNative(this.objPtr);
    }

    public uint GetShowThrottleWindowSizeChangeThreshold() {
      return VidyoRoomGetShowThrottleWindowSizeChangeThresholdNative(this.objPtr);
    }

    /// <summary>
    /// Declared without `new`, so it hides Object.GetType only when called through a Room
    /// reference. A call through an object-typed reference still returns the CLR type.
    /// </summary>
    public VidyoClient.Room.RoomType GetType() {
      
      return VidyoRoomGetTypeNative(this.objPtr);
    }

    public User GetUser() {
      
      // A zero native user pointer yields null.
      IntPtr returnNativeValue = VidyoRoomGetUserNative(this.objPtr);
      User returnValue = null;
      if(returnNativeValue != System.IntPtr.Zero)
      {
          // Zero user data means no managed wrapper is linked to this native user yet, so a new
          // User wrapper is created. That wrapper stores its own handle, as Room's constructor
          // does.
          if(User.VidyoUserGetUserDataNative(returnNativeValue) == System.IntPtr.Zero)
          {
            returnValue = new User(returnNativeValue);
          }
          else
          {
              // Nonzero user data is treated as a GCHandle. Its Target is returned, so repeated
              // calls give back the same managed User instead of a new wrapper each time.
              returnValue = (User)((GCHandle)(User.VidyoUserGetUserDataNative(returnNativeValue))).Target;
          }
      }
    return returnValue;
    }

    public void HideStatisticsDialog() {
      VidyoRoomHideStatisticsDialogNative(this.objPtr);
    }

    public bool Invite(string userId, string message, IInvite _iIInvite) {

      // Invite, InviteAll and InviteN share one listener field and one result delegate, so a new
      // invite of any kind replaces the listener of the previous one.
      _mIInvite = _iIInvite;
      _mOnInviteResult = new OnInviteResult(OnInviteResultDelegate);

      IntPtr in_userId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
      IntPtr in_message = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(message ?? string.Empty);
      bool returnValue = VidyoRoomInviteNative(this.objPtr,in_userId,in_message, _mOnInviteResult);
      // Buffers are freed after the native call in reverse order: message, then userId.
      Marshal.FreeHGlobal(in_message);
      Marshal.FreeHGlobal(in_userId);
      return returnValue;
    }

    public bool InviteAll(string message, IInvite _iIInvite) {

      _mIInvite = _iIInvite;
      _mOnInviteResult = new OnInviteResult(OnInviteResultDelegate);

      IntPtr in_message = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(message ?? string.Empty);
      bool returnValue = VidyoRoomInviteAllNative(this.objPtr,in_message, _mOnInviteResult);
      Marshal.FreeHGlobal(in_message);
      return returnValue;
    }

    public bool InviteN(List<string> userIds, string message, IInvite _iIInvite) {

      _mIInvite = _iIInvite;
      _mOnInviteResult = new OnInviteResult(OnInviteResultDelegate);

      // Allocates a native string vector that is released only at the very end, after InviteN has
      // been called with it.
      IntPtr in_userIds = VidyoRoomVectorLmiStringAllocateNative();
      
      IntPtr in_message = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(message ?? string.Empty);
      IntPtr in_userIds_array = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr))*userIds.Count);
      int i = 0;
      foreach (string item in userIds) {
          // Each user id is copied into its own UTF-8 buffer, and a null id becomes an empty
          // string. For two ids, slots 0 and 1 each hold a separate buffer that is freed in the
          // loop below.
          Marshal.WriteIntPtr(in_userIds_array + i*Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(item ?? string.Empty));
          i++;
      }
      // The count passed is i, the number of slots written, which equals userIds.Count.
      VidyoRoomInviteNSetuserIdsArrayNative(in_userIds, in_userIds_array, i);
      // The per-item string buffers written above are freed, then the pointer array.
      for (int j = 0; j < i; j++) {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(in_userIds_array + j*Marshal.SizeOf(typeof(IntPtr))));
      }
      Marshal.FreeHGlobal(in_userIds_array);
      // The per-item buffers and the pointer array are gone by this point. Only the native vector
      // and the message buffer are passed to the invite call.
      bool returnValue = VidyoRoomInviteNNative(this.objPtr,(((in_userIds == null) ? System.IntPtr.Zero : in_userIds) == System.IntPtr.Zero) ? System.IntPtr.Zero : in_userIds,in_message, _mOnInviteResult);
      Marshal.FreeHGlobal(in_message);
      VidyoRoomVectorLmiStringDeallocateNative(in_userIds);
      return returnValue;
    }

    public bool Leave() {
      return VidyoRoomLeaveNative(this.objPtr);
    }

    public bool LockRoom(ILockRoom _iILockRoom) {

      _mILockRoom = _iILockRoom;
      _mOnLockRoomResult = new OnLockRoomResult(OnLockRoomResultDelegate);


      // The lock result is delivered only through the stored callback. The bool reports whether
      // the native call accepted the request.
      return VidyoRoomLockRoomNative(this.objPtr, _mOnLockRoomResult);
    }

    public bool MessageSearch(string searchText, uint index, uint pageSize, IMessageSearch _iIMessageSearch) {

      _mIMessageSearch = _iIMessageSearch;
      _mOnMessageSearchResults = new OnMessageSearchResults(OnMessageSearchResultsDelegate);

      IntPtr in_searchText = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(searchText ?? string.Empty);
      // index and pageSize are forwarded without range checks, and a null searchText becomes an
      // empty search string.
      bool returnValue = VidyoRoomMessageSearchNative(this.objPtr,in_searchText,index,pageSize, _mOnMessageSearchResults);
      Marshal.FreeHGlobal(in_searchText);
      return returnValue;
    }

    public bool PauseRecording(IPauseRecording _iIPauseRecording) {

      _mIPauseRecording = _iIPauseRecording;
      _mOnRecordingServicePauseResult = new OnRecordingServicePauseResult(OnRecordingServicePauseResultDelegate);


      return VidyoRoomPauseRecordingNative(this.objPtr, _mOnRecordingServicePauseResult);
    }

    public bool RaiseHand(IRaiseHand _iIRaiseHand, string requestId) {

      _mIRaiseHand = _iIRaiseHand;
      _mOnRaiseHandResponse = new OnRaiseHandResponse(OnRaiseHandResponseDelegate);

      IntPtr in_requestId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
      // Here the callback comes before the request id in the native argument order, unlike the
      // listener-last order of the other methods.
      bool returnValue = VidyoRoomRaiseHandNative(this.objPtr, _mOnRaiseHandResponse,in_requestId);
      Marshal.FreeHGlobal(in_requestId);
      return returnValue;
    }

    /// <summary>
    /// The Register*EventListener methods share one shape: store the interface, rebuild the
    /// delegates, register them natively. Registering again replaces both the fields and the
    /// registration.
    /// </summary>
    public bool RegisterConferenceModeEventListener(IRegisterConferenceModeEventListener _iIRegisterConferenceModeEventListener) {

      _mIRegisterConferenceModeEventListener = _iIRegisterConferenceModeEventListener;
      _mOnConferenceModeChanged = new OnConferenceModeChanged(OnConferenceModeChangedDelegate);


      return VidyoRoomRegisterConferenceModeEventListenerNative(this.objPtr, _mOnConferenceModeChanged);
    }

    public bool RegisterConnectionPropertiesEventListener(IRegisterConnectionPropertiesEventListener _iIRegisterConnectionPropertiesEventListener) {

      _mIRegisterConnectionPropertiesEventListener = _iIRegisterConnectionPropertiesEventListener;
      _mOnConnectionPropertiesChanged = new OnConnectionPropertiesChanged(OnConnectionPropertiesChangedDelegate);


      return VidyoRoomRegisterConnectionPropertiesEventListenerNative(this.objPtr, _mOnConnectionPropertiesChanged);
    }

    public bool RegisterHostEventListener(IRegisterHostEventListener _iIRegisterHostEventListener) {

      _mIRegisterHostEventListener = _iIRegisterHostEventListener;
      _mOnConferenceHostStatusChanged = new OnConferenceHostStatusChanged(OnConferenceHostStatusChangedDelegate);


      return VidyoRoomRegisterHostEventListenerNative(this.objPtr, _mOnConferenceHostStatusChanged);
    }

    public bool RegisterLectureModeEventListener(IRegisterLectureModeEventListener _iIRegisterLectureModeEventListener) {

      _mIRegisterLectureModeEventListener = _iIRegisterLectureModeEventListener;
      _mOnPresenterChanged = new OnPresenterChanged(OnPresenterChangedDelegate);
      _mOnHandRaised = new OnHandRaised(OnHandRaisedDelegate);


      // Presenter changes and raised hands share one listener interface, and are registered
      // together in one native call.
      return VidyoRoomRegisterLectureModeEventListenerNative(this.objPtr, _mOnPresenterChanged, _mOnHandRaised);
    }

    public bool RegisterMessageEventListener(IRegisterMessageEventListener _iIRegisterMessageEventListener) {

      _mIRegisterMessageEventListener = _iIRegisterMessageEventListener;
      _mOnMessageReceived = new OnMessageReceived(OnMessageReceivedDelegate);
      _mOnMessageAcknowledged = new OnMessageAcknowledged(OnMessageAcknowledgedDelegate);
      _mOnMessageRead = new OnMessageRead(OnMessageReadDelegate);
      _mOnMessageTypingIndication = new OnMessageTypingIndication(OnMessageTypingIndicationDelegate);


      // All four message callbacks are rebuilt and registered together. None can be registered on
      // its own through this method.
      return VidyoRoomRegisterMessageEventListenerNative(this.objPtr, _mOnMessageReceived, _mOnMessageAcknowledged, _mOnMessageRead, _mOnMessageTypingIndication);
    }

    public bool RegisterModerationCommandEventListener(IRegisterModerationCommandEventListener _iIRegisterModerationCommandEventListener) {

      _mIRegisterModerationCommandEventListener = _iIRegisterModerationCommandEventListener;
      _mOnModerationCommandReceived = new OnModerationCommandReceived(OnModerationCommandReceivedDelegate);


      return VidyoRoomRegisterModerationCommandEventListenerNative(this.objPtr, _mOnModerationCommandReceived);
    }

    public bool RegisterModerationResultEventListener(IRegisterModerationResultEventListener _iIRegisterModerationResultEventListener) {

      _mIRegisterModerationResultEventListener = _iIRegisterModerationResultEventListener;
      _mOnModerationResult = new OnModerationResult(OnModerationResultDelegate);


      return VidyoRoomRegisterModerationResultEventListenerNative(this.objPtr, _mOnModerationResult);
    }

    public bool RegisterParticipantEventListener(IRegisterParticipantEventListener _iIRegisterParticipantEventListener) {

      _mIRegisterParticipantEventListener = _iIRegisterParticipantEventListener;
      // Replaces the delegates the constructor registered. The earlier delegate objects are no
      // longer referenced from this room once these fields are overwritten.
      _mOnParticipantJoined = new OnParticipantJoined(OnParticipantJoinedDelegate);
      _mOnParticipantLeft = new OnParticipantLeft(OnParticipantLeftDelegate);
      _mOnDynamicParticipantChanged = new OnDynamicParticipantChanged(OnDynamicParticipantChangedDelegate);
      _mOnLoudestParticipantChanged = new OnLoudestParticipantChanged(OnLoudestParticipantChangedDelegate);


      return VidyoRoomRegisterParticipantEventListenerNative(this.objPtr, _mOnParticipantJoined, _mOnParticipantLeft, _mOnDynamicParticipantChanged, _mOnLoudestParticipantChanged);
    }

    public bool RegisterPipEventListener(IRegisterPipEventListener _iIRegisterPipEventListener) {

      _mIRegisterPipEventListener = _iIRegisterPipEventListener;
      _mOnPipLocationChanged = new OnPipLocationChanged(OnPipLocationChangedDelegate);


      return VidyoRoomRegisterPipEventListenerNative(this.objPtr, _mOnPipLocationChanged);
    }

    public bool RegisterRecorderInCallEventListener(IRegisterRecorderInCallEventListener _iIRegisterRecorderInCallEventListener) {

      _mIRegisterRecorderInCallEventListener = _iIRegisterRecorderInCallEventListener;
      // This delegate field lacks the On prefix but is stored and registered exactly like the
      // others.
      _mRecorderInCall = new RecorderInCall(RecorderInCallDelegate);


      return VidyoRoomRegisterRecorderInCallEventListenerNative(this.objPtr, _mRecorderInCall);
    }

    public bool RegisterResourceManagerEventListener(IRegisterResourceManagerEventListener _iIRegisterResourceManagerEventListener) {

      _mIRegisterResourceManagerEventListener = _iIRegisterResourceManagerEventListener;
      _mOnAvailableResourcesChanged = new OnAvailableResourcesChanged(OnAvailableResourcesChangedDelegate);
      _mOnMaxRemoteSourcesChanged = new OnMaxRemoteSourcesChanged(OnMaxRemoteSourcesChangedDelegate);


      // Two resource callbacks, for available resources and the maximum number of remote sources,
      // are registered in one call.
      return VidyoRoomRegisterResourceManagerEventListenerNative(this.objPtr, _mOnAvailableResourcesChanged, _mOnMaxRemoteSourcesChanged);
    }

    public bool RegisterRoomPropertiesEventListener(IRegisterRoomPropertiesEventListener _iIRegisterRoomPropertiesEventListener) {

      _mIRegisterRoomPropertiesEventListener = _iIRegisterRoomPropertiesEventListener;
      _mOnRoomPropertiesChanged = new OnRoomPropertiesChanged(OnRoomPropertiesChangedDelegate);


      return VidyoRoomRegisterRoomPropertiesEventListenerNative(this.objPtr, _mOnRoomPropertiesChanged);
    }

    public bool RegisterSubjectEventListener(IRegisterSubjectEventListener _iIRegisterSubjectEventListener) {

      _mIRegisterSubjectEventListener = _iIRegisterSubjectEventListener;
      _mOnSetSubject = new OnSetSubject(OnSetSubjectDelegate);


      return VidyoRoomRegisterSubjectEventListenerNative(this.objPtr, _mOnSetSubject);
    }

    public bool RegisterUnprocessedAudioEventListener(IRegisterUnprocessedAudioEventListener _iIRegisterUnprocessedAudioEventListener) {

      _mIRegisterUnprocessedAudioEventListener = _iIRegisterUnprocessedAudioEventListener;
      _mOnUnprocessedAudioSupportChanged = new OnUnprocessedAudioSupportChanged(OnUnprocessedAudioSupportChangedDelegate);
      _mOnUnprocessedAudioStarted = new OnUnprocessedAudioStarted(OnUnprocessedAudioStartedDelegate);


      // The support-changed and started callbacks share one listener interface.
      return VidyoRoomRegisterUnprocessedAudioEventListenerNative(this.objPtr, _mOnUnprocessedAudioSupportChanged, _mOnUnprocessedAudioStarted);
    }

    public bool RejectIncoming() {
      // Takes no listener. Only the native call's bool result comes back.
      return VidyoRoomRejectIncomingNative(this.objPtr);
    }

    public void RemoveLocalCamera(LocalCamera localCamera) {
      // The Remove methods use the same null-to-zero pointer conversion as the Add methods, with
      // no removeOthers flag.
      VidyoRoomRemoveLocalCameraNative(this.objPtr, (((localCamera == null) ? System.IntPtr.Zero : localCamera.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localCamera.GetObjectPtr());
    }

    public void RemoveLocalMicrophone(LocalMicrophone localMicrophone) {
      VidyoRoomRemoveLocalMicrophoneNative(this.objPtr, (((localMicrophone == null) ? System.IntPtr.Zero : localMicrophone.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localMicrophone.GetObjectPtr());
    }

    public void RemoveLocalMonitor(LocalMonitor localMonitor) {
      VidyoRoomRemoveLocalMonitorNative(this.objPtr, (((localMonitor == null) ? System.IntPtr.Zero : localMonitor.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localMonitor.GetObjectPtr());
    }

    public void RemoveLocalRenderer(LocalRenderer localRenderer) {
      VidyoRoomRemoveLocalRendererNative(this.objPtr, (((localRenderer == null) ? System.IntPtr.Zero : localRenderer.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localRenderer.GetObjectPtr());
    }

    public void RemoveLocalSpeaker(LocalSpeaker localSpeaker) {
      VidyoRoomRemoveLocalSpeakerNative(this.objPtr, (((localSpeaker == null) ? System.IntPtr.Zero : localSpeaker.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localSpeaker.GetObjectPtr());
    }

    public void RemoveLocalWindowShare(LocalWindowShare localWindowShare) {
      // Like the other Remove methods, this returns nothing, so whether anything was removed is
      // not reported to the caller.
      VidyoRoomRemoveLocalWindowShareNative(this.objPtr, (((localWindowShare == null) ? System.IntPtr.Zero : localWindowShare.GetObjectPtr()) == System.IntPtr.Zero) ? System.IntPtr.Zero : localWindowShare.GetObjectPtr());
    }
  }
}
