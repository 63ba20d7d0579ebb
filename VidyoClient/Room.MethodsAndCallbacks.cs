/*
 * Forwards Room operations to the native client library and turns native callbacks back into calls
 * on managed listener objects. Each public method passes the native handle objPtr plus its
 * arguments. Strings are copied into UTF-8 native buffers that are freed as soon as the native
 * call returns, and wrapped objects are passed as their native pointers, or IntPtr.Zero when null.
 * Asynchronous requests first store the caller's listener and a callback delegate in instance
 * fields, then start the native call. The static ...Delegate methods later map a native room
 * pointer back to its managed Room through the user-data GCHandle and forward the event to the
 * stored listener. Callbacks that deliver native arrays copy them into managed lists, call the
 * listener, and then hand the array back to a matching native free function.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public partial class Room : IDisposable
    {
        /// <summary>
        /// A null requestId is sent as an empty UTF-8 string, not a null pointer. The buffer is
        /// released right after the native call returns, so it only has to live for the length of
        /// that call.
        /// </summary>
        public bool RemovePresenter(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRemovePresenterNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Same string handling as RemovePresenter. The role enum is passed through unchanged.
        /// </summary>
        public bool RemoveRoleChangeAuthorization(Room.Role role, string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRemoveRoleChangeAuthorizationNative(objPtr, role, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Sets up the listener, then starts the native request, and returns the native call's
        /// success flag, not the PIN outcome.
        /// </summary>
        public bool RemoveRoomPIN(Room.IRemoveRoomPIN _iIRemoveRoomPIN)
        {
            // Both fields are set before the native call so they already exist if a result comes
            // back at once. The delegate is kept in a field so it stays reachable from managed
            // code while native code holds its function pointer. A second call replaces both
            // fields, so only the latest listener is kept.
            _mIRemoveRoomPIN = _iIRemoveRoomPIN;
            _mOnRemoveRoomPINResult = new Room.OnRemoveRoomPINResult(OnRemoveRoomPINResultDelegate);
            return VidyoRoomRemoveRoomPINNative(objPtr, _mOnRemoveRoomPINResult);
        }

        /// <summary>
        /// A null source becomes IntPtr.Zero. Nothing is returned, so the caller cannot see whether
        /// the removal succeeded.
        /// </summary>
        public void RemoveVirtualVideoSource(VirtualVideoSource virtualVideoSource)
        {
            VidyoRoomRemoveVirtualVideoSourceNative(objPtr, virtualVideoSource != null ? virtualVideoSource.GetObjectPtr() : IntPtr.Zero);
        }

        /// <summary>
        /// Same null-to-IntPtr.Zero mapping as RemoveVirtualVideoSource.
        /// </summary>
        public void RemoveVirtualWindowShare(VirtualWindowShare virtualWindowShare)
        {
            VidyoRoomRemoveVirtualWindowShareNative(objPtr, virtualWindowShare != null ? virtualWindowShare.GetObjectPtr() : IntPtr.Zero);
        }

        /// <summary>
        /// The flag is forwarded as given, and the native success value is returned.
        /// </summary>
        public bool ReportLocalParticipantOnJoined(bool reportLocalParticipant)
        {
            return VidyoRoomReportLocalParticipantOnJoinedNative(objPtr, reportLocalParticipant);
        }

        /// <summary>
        /// A null requestId becomes an empty string, and its buffer is freed once the native call
        /// is done.
        /// </summary>
        public bool RequestAudioSilenceForAll(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRequestAudioSilenceForAllNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Two separate UTF-8 buffers are made, one per string, and each becomes empty text when
        /// its argument is null.
        /// </summary>
        public bool RequestAudioSilenceForParticipant(string userId, string requestId)
        {
            IntPtr userIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRequestAudioSilenceForParticipantNative(objPtr, userIdPtr, requestIdPtr);
            // Both buffers are freed only after the native call has returned. Freeing them in
            // reverse order has no effect, since each was allocated on its own.
            Marshal.FreeHGlobal(requestIdPtr);
            Marshal.FreeHGlobal(userIdPtr);
            return result;
        }

        /// <summary>
        /// Combines the listener pattern with a string argument. The listener and delegate fields
        /// are set first, a null auth becomes IntPtr.Zero, and the requestId buffer is freed when
        /// the call returns. The stored delegate stays alive for the later role-change result.
        /// </summary>
        public bool RequestRoleChange(Room.Role newRole, Room.RoleAuthorization auth, Room.IRequestRoleChange _iIRequestRoleChange, string requestId)
        {
            _mIRequestRoleChange = _iIRequestRoleChange;
            _mOnRequestRoleChangeResult = new Room.OnRequestRoleChangeResult(OnRequestRoleChangeResultDelegate);
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            // The success value here only reports whether the native request started; the
            // role-change outcome arrives through the stored delegate.
            bool result = VidyoRoomRequestRoleChangeNative(objPtr, newRole, auth != null ? auth.GetObjectPtr() : IntPtr.Zero, _mOnRequestRoleChangeResult, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Video counterpart of RequestAudioSilenceForAll, with the same requestId handling.
        /// </summary>
        public bool RequestVideoSilenceForAll(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRequestVideoSilenceForAllNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Same two-buffer pattern as RequestAudioSilenceForParticipant.
        /// </summary>
        public bool RequestVideoSilenceForParticipant(string userId, string requestId)
        {
            IntPtr userIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRequestVideoSilenceForParticipantNative(objPtr, userIdPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            Marshal.FreeHGlobal(userIdPtr);
            return result;
        }

        /// <summary>
        /// Width and height are forwarded as signed values with no check here, so zero or negative
        /// sizes reach native code unchanged.
        /// </summary>
        public void ResizeStatisticsDialog(int width, int height)
        {
            VidyoRoomResizeStatisticsDialogNative(objPtr, width, height);
        }

        /// <summary>
        /// Replaces any previously stored resume listener and delegate before starting the native
        /// request.
        /// </summary>
        public bool ResumeRecording(Room.IResumeRecording _iIResumeRecording)
        {
            _mIResumeRecording = _iIResumeRecording;
            _mOnRecordingServiceResumeResult = new Room.OnRecordingServiceResumeResult(OnRecordingServiceResumeResultDelegate);
            return VidyoRoomResumeRecordingNative(objPtr, _mOnRecordingServiceResumeResult);
        }

        /// <summary>
        /// The revoke flag is forwarded unchanged next to the requestId buffer.
        /// </summary>
        public bool RevokeAudioForAll(bool revoke, string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRevokeAudioForAllNative(objPtr, revoke, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// The userId and requestId buffers are both freed after the native call, whatever result
        /// it returns.
        /// </summary>
        public bool RevokeAudioForParticipant(string userId, bool revoke, string requestId)
        {
            IntPtr userIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRevokeAudioForParticipantNative(objPtr, userIdPtr, revoke, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            Marshal.FreeHGlobal(userIdPtr);
            return result;
        }

        /// <summary>
        /// Video counterpart of RevokeAudioForAll.
        /// </summary>
        public bool RevokeVideoForAll(bool revoke, string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRevokeVideoForAllNative(objPtr, revoke, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Video counterpart of RevokeAudioForParticipant, with the same buffer lifetimes.
        /// </summary>
        public bool RevokeVideoForParticipant(string userId, bool revoke, string requestId)
        {
            IntPtr userIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId ?? string.Empty);
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomRevokeVideoForParticipantNative(objPtr, userIdPtr, revoke, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            Marshal.FreeHGlobal(userIdPtr);
            return result;
        }

        /// <summary>
        /// A null message is sent as an empty UTF-8 string, and the buffer is freed once the call
        /// returns.
        /// </summary>
        public bool SendMessage(string message)
        {
            IntPtr messagePtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(message ?? string.Empty);
            bool result = VidyoRoomSendMessageNative(objPtr, messagePtr);
            Marshal.FreeHGlobal(messagePtr);
            return result;
        }

        /// <summary>
        /// The 64-bit message id is passed through without any conversion.
        /// </summary>
        public bool SendMessageAcknowledged(long messageId)
        {
            return VidyoRoomSendMessageAcknowledgedNative(objPtr, messageId);
        }

        /// <summary>
        /// The typing-indication enum value is forwarded as is.
        /// </summary>
        public bool SendMessageTypingIndication(ChatMessage.ChatMessageTypingIndication typingIndication)
        {
            return VidyoRoomSendMessageTypingIndicationNative(objPtr, typingIndication);
        }

        /// <summary>
        /// A null participant becomes IntPtr.Zero, and the message follows the same UTF-8 buffer
        /// lifetime as SendMessage.
        /// </summary>
        public bool SendPrivateMessage(Participant participant, string message)
        {
            IntPtr messagePtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(message ?? string.Empty);
            bool result = VidyoRoomSendPrivateMessageNative(objPtr, participant != null ? participant.GetObjectPtr() : IntPtr.Zero, messagePtr);
            Marshal.FreeHGlobal(messagePtr);
            return result;
        }

        /// <summary>
        /// Shares the _mISetDefaultProfile and _mOnSetRoomPropertyResult fields with
        /// SetParticipantProfiles, so calling either one replaces the listener stored by the other.
        /// </summary>
        public bool SetDefaultProfile(Room.RoomParticipantProfile profile, Room.ISetDefaultProfile _iISetDefaultProfile)
        {
            _mISetDefaultProfile = _iISetDefaultProfile;
            _mOnSetRoomPropertyResult = new Room.OnSetRoomPropertyResult(OnSetRoomPropertyResultDelegate);
            return VidyoRoomSetDefaultProfileNative(objPtr, profile != null ? profile.GetObjectPtr() : IntPtr.Zero, _mOnSetRoomPropertyResult);
        }

        /// <summary>
        /// All six numbers are forwarded unchanged, with no range check on the managed side.
        /// </summary>
        public bool SetDynamicGenerationPosition(uint generation, int x, int y, uint width, uint height, ulong frameInterval)
        {
            return VidyoRoomSetDynamicGenerationPositionNative(objPtr, generation, x, y, width, height, frameInterval);
        }

        public bool SetDynamicLocalRenderer(LocalRenderer renderer)
        {
            return VidyoRoomSetDynamicLocalRendererNative(objPtr, renderer != null ? renderer.GetObjectPtr() : IntPtr.Zero);
        }

        /// <summary>
        /// Returns nothing, so the outcome reaches the caller only through the stored listener.
        /// </summary>
        public void SetFavorite(bool isFavorite, Room.ISetFavorite _iISetFavorite)
        {
            _mISetFavorite = _iISetFavorite;
            _mOnSetFavoriteResult = new Room.OnSetFavoriteResult(OnSetFavoriteResultDelegate);
            VidyoRoomSetFavoriteNative(objPtr, isFavorite, _mOnSetFavoriteResult);
        }

        /// <summary>
        /// The count is passed through unchanged; the native call decides whether to accept it.
        /// </summary>
        public bool SetMaxAudioSources(uint count)
        {
            return VidyoRoomSetMaxAudioSourcesNative(objPtr, count);
        }

        /// <summary>
        /// The bit rate goes straight to native code, with no validation here.
        /// </summary>
        public void SetMaxReceiveBitRate(uint bitRate)
        {
            VidyoRoomSetMaxReceiveBitRateNative(objPtr, bitRate);
        }

        /// <summary>
        /// Send-side counterpart of SetMaxReceiveBitRate.
        /// </summary>
        public void SetMaxSendBitRate(uint bitRate)
        {
            VidyoRoomSetMaxSendBitRateNative(objPtr, bitRate);
        }

        /// <summary>
        /// Video counterpart of SetMaxAudioSources.
        /// </summary>
        public bool SetMaxVideoSources(uint count)
        {
            return VidyoRoomSetMaxVideoSourcesNative(objPtr, count);
        }

        /// <summary>
        /// Builds a native vector of profile pointers, hands it to the native setter, and then
        /// releases the vector. The listener slots are the same ones SetDefaultProfile uses.
        /// </summary>
        public bool SetParticipantProfiles(List<Room.RoomParticipantProfile> profiles, Room.ISetDefaultProfile _iISetDefaultProfile)
        {
            _mISetDefaultProfile = _iISetDefaultProfile;
            _mOnSetRoomPropertyResult = new Room.OnSetRoomPropertyResult(OnSetRoomPropertyResultDelegate);
            // The vector comes from a native allocator and is released by the matching native
            // deallocator at the end, never by Marshal.
            IntPtr profileVector = VidyoRoomVectorVidyoRoomParticipantProfileAllocateNative();
            // Temporary block of one pointer per profile. For example, 3 profiles on a 64-bit
            // process take 24 bytes.
            IntPtr profileArray = Marshal.AllocHGlobal(IntPtr.Size * profiles.Count);
            int count = 0;
            foreach (Room.RoomParticipantProfile profile in profiles)
            {
                // Each pointer lands at count * IntPtr.Size: offsets 0, 8 and 16 for three
                // profiles on a 64-bit process.
                Marshal.WriteIntPtr(profileArray + count * IntPtr.Size, profile.GetObjectPtr());
                count++;
            }
            // count equals profiles.Count here, since every list item was written.
            VidyoRoomSetParticipantProfilesSetprofilesArrayNative(profileVector, profileArray, count);
            // The temporary block is freed before the vector is used, so this order relies on the
            // vector having taken in the pointers during the previous call.
            Marshal.FreeHGlobal(profileArray);
            // The setter's result is saved first because the vector is deallocated right after.
            bool result = VidyoRoomSetParticipantProfilesNative(objPtr, profileVector, _mOnSetRoomPropertyResult);
            // Released even when the native call reports failure, so the vector never outlives
            // this method.
            VidyoRoomVectorVidyoRoomParticipantProfileDeallocateNative(profileVector);
            return result;
        }

        /// <summary>
        /// A null participant becomes IntPtr.Zero, and the requestId buffer lives only for the
        /// call.
        /// </summary>
        public bool SetPresenter(Participant participant, string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomSetPresenterNative(objPtr, participant != null ? participant.GetObjectPtr() : IntPtr.Zero, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// A null auth becomes IntPtr.Zero, and the role enum is forwarded unchanged.
        /// </summary>
        public bool SetRoleChangeAuthorization(Room.Role role, Room.RoleAuthorization auth, string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomSetRoleChangeAuthorizationNative(objPtr, role, auth != null ? auth.GetObjectPtr() : IntPtr.Zero, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// The PIN buffer is freed once the native call returns, while the result delegate stays
        /// stored for the asynchronous answer. A null PIN is sent as empty text.
        /// </summary>
        public bool SetRoomPIN(string roomPIN, Room.ISetRoomPIN _iISetRoomPIN)
        {
            _mISetRoomPIN = _iISetRoomPIN;
            _mOnSetRoomPINResult = new Room.OnSetRoomPINResult(OnSetRoomPINResultDelegate);
            IntPtr roomPinPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(roomPIN ?? string.Empty);
            bool result = VidyoRoomSetRoomPINNative(objPtr, roomPinPtr, _mOnSetRoomPINResult);
            Marshal.FreeHGlobal(roomPinPtr);
            return result;
        }

        /// <summary>
        /// A null properties object becomes IntPtr.Zero, and the listener and delegate are stored
        /// before the native call.
        /// </summary>
        public bool SetRoomProperties(Room.RoomProperties roomProperties, Room.ISetRoomProperties _iISetRoomProperties)
        {
            _mISetRoomProperties = _iISetRoomProperties;
            _mOnSetRoomPropertiesResult = new Room.OnSetRoomPropertiesResult(OnSetRoomPropertiesResultDelegate);
            return VidyoRoomSetRoomPropertiesNative(objPtr, roomProperties != null ? roomProperties.GetObjectPtr() : IntPtr.Zero, _mOnSetRoomPropertiesResult);
        }

        /// <summary>
        /// The throttle enum is forwarded unchanged.
        /// </summary>
        public void SetShowThrottle(Room.RoomShowThrottle t)
        {
            VidyoRoomSetShowThrottleNative(objPtr, t);
        }

        /// <summary>
        /// The interval in seconds goes to native code as is, including zero.
        /// </summary>
        public void SetShowThrottleTimerInterval(uint seconds)
        {
            VidyoRoomSetShowThrottleTimerIntervalNative(objPtr, seconds);
        }

        /// <summary>
        /// The percentage is not limited to 0–100 here, so any uint value is forwarded.
        /// </summary>
        public void SetShowThrottleWindowSizeChangeThreshold(uint percentage)
        {
            VidyoRoomSetShowThrottleWindowSizeChangeThresholdNative(objPtr, percentage);
        }

        /// <summary>
        /// A null subject is sent as an empty string.
        /// </summary>
        public bool SetSubject(string subject)
        {
            IntPtr subjectPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(subject ?? string.Empty);
            bool result = VidyoRoomSetSubjectNative(objPtr, subjectPtr);
            Marshal.FreeHGlobal(subjectPtr);
            return result;
        }

        /// <summary>
        /// Only passes the room handle; there is no result to return.
        /// </summary>
        public void ShowStatisticsDialog()
        {
            VidyoRoomShowStatisticsDialogNative(objPtr);
        }

        /// <summary>
        /// Same requestId handling as StopLectureMode.
        /// </summary>
        public bool StartLectureMode(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomStartLectureModeNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// The prefix buffer is freed when the call returns, but the result delegate stays in its
        /// field for the later start result.
        /// </summary>
        public bool StartRecording(string recordingProfilePrefix, Room.IStartRecording _iIStartRecording)
        {
            _mIStartRecording = _iIStartRecording;
            _mOnRecordingServiceStartResult = new Room.OnRecordingServiceStartResult(OnRecordingServiceStartResultDelegate);
            IntPtr prefixPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(recordingProfilePrefix ?? string.Empty);
            bool result = VidyoRoomStartRecordingNative(objPtr, prefixPtr, _mOnRecordingServiceStartResult);
            Marshal.FreeHGlobal(prefixPtr);
            return result;
        }

        /// <summary>
        /// Mirror of StartLectureMode.
        /// </summary>
        public bool StopLectureMode(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomStopLectureModeNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Replaces any stored stop listener before starting the native request.
        /// </summary>
        public bool StopRecording(Room.IStopRecording _iIStopRecording)
        {
            _mIStopRecording = _iIStopRecording;
            _mOnRecordingServiceStopResult = new Room.OnRecordingServiceStopResult(OnRecordingServiceStopResultDelegate);
            return VidyoRoomStopRecordingNative(objPtr, _mOnRecordingServiceStopResult);
        }

        /// <summary>
        /// Same listener pattern as RemoveRoomPIN, with its own pair of fields.
        /// </summary>
        public bool UnlockRoom(Room.IUnlockRoom _iIUnlockRoom)
        {
            _mIUnlockRoom = _iIUnlockRoom;
            _mOnUnlockRoomResult = new Room.OnUnlockRoomResult(OnUnlockRoomResultDelegate);
            return VidyoRoomUnlockRoomNative(objPtr, _mOnUnlockRoomResult);
        }

        /// <summary>
        /// A null requestId becomes an empty string.
        /// </summary>
        public bool UnraiseHand(string requestId)
        {
            IntPtr requestIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(requestId ?? string.Empty);
            bool result = VidyoRoomUnraiseHandNative(objPtr, requestIdPtr);
            Marshal.FreeHGlobal(requestIdPtr);
            return result;
        }

        /// <summary>
        /// Each Unregister method only passes objPtr and returns the native result. None of them
        /// clears the matching managed listener field in this method.
        /// </summary>
        public bool UnregisterConferenceModeEventListener()
        {
            return VidyoRoomUnregisterConferenceModeEventListenerNative(objPtr);
        }

        public bool UnregisterConnectionPropertiesEventListener()
        {
            return VidyoRoomUnregisterConnectionPropertiesEventListenerNative(objPtr);
        }

        public bool UnregisterHostEventListener()
        {
            return VidyoRoomUnregisterHostEventListenerNative(objPtr);
        }

        public bool UnregisterLectureModeEventListener()
        {
            return VidyoRoomUnregisterLectureModeEventListenerNative(objPtr);
        }

        public bool UnregisterMessageEventListener()
        {
            return VidyoRoomUnregisterMessageEventListenerNative(objPtr);
        }

        public bool UnregisterModerationCommandEventListener()
        {
            return VidyoRoomUnregisterModerationCommandEventListenerNative(objPtr);
        }

        public bool UnregisterModerationResultEventListener()
        {
            return VidyoRoomUnregisterModerationResultEventListenerNative(objPtr);
        }

        public bool UnregisterParticipantEventListener()
        {
            return VidyoRoomUnregisterParticipantEventListenerNative(objPtr);
        }

        public bool UnregisterPipEventListener()
        {
            return VidyoRoomUnregisterPipEventListenerNative(objPtr);
        }

        public bool UnregisterRecorderInCallEventListener()
        {
            return VidyoRoomUnregisterRecorderInCallEventListenerNative(objPtr);
        }

        public bool UnregisterResourceManagerEventListener()
        {
            return VidyoRoomUnregisterResourceManagerEventListenerNative(objPtr);
        }

        public bool UnregisterRoomPropertiesEventListener()
        {
            return VidyoRoomUnregisterRoomPropertiesEventListenerNative(objPtr);
        }

        public bool UnregisterSubjectEventListener()
        {
            return VidyoRoomUnregisterSubjectEventListenerNative(objPtr);
        }

        public bool UnregisterUnprocessedAudioEventListener()
        {
            return VidyoRoomUnregisterUnprocessedAudioEventListenerNative(objPtr);
        }

        /// <summary>
        /// Static so it can serve as a native callback without an instance. The native room pointer
        /// is mapped back to the managed Room through the GCHandle stored as its user data.
        /// </summary>
        private static void OnAvailableResourcesChangedDelegate(IntPtr room, uint cpuEncode, uint cpuDecode, uint bandwidthSend, uint bandwidthReceive)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                // A user-data value of IntPtr.Zero means no managed object is attached to this
                // native room, so a new Room is built around the pointer instead.
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            // The four resource figures are passed through unchanged; with no resource-manager
            // listener the event is dropped.
            if (roomObject._mIRegisterResourceManagerEventListener != null)
            {
                roomObject._mIRegisterResourceManagerEventListener.OnAvailableResourcesChanged(cpuEncode, cpuDecode, bandwidthSend, bandwidthReceive);
            }
        }

        /// <summary>
        /// Resolves both the room and the host participant with the same user-data lookup.
        /// </summary>
        private static void OnConferenceHostStatusChangedDelegate(IntPtr r, IntPtr host, Room.RoomConferenceHostState hostState)
        {
            Room roomObject = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                    roomObject = new Room(r);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
            }
            Participant hostParticipant = null;
            // A host pointer of IntPtr.Zero leaves hostParticipant null, and that null is what the
            // listener receives.
            if (host != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(host) == IntPtr.Zero)
                    hostParticipant = new Participant(host);
                else
                    hostParticipant = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(host)).Target;
            }
            if (roomObject._mIRegisterHostEventListener != null)
            {
                roomObject._mIRegisterHostEventListener.OnConferenceHostStatusChanged(hostParticipant, hostState);
            }
        }

        /// <summary>
        /// Forwards the mode enum to the conference-mode listener, if one is stored.
        /// </summary>
        private static void OnConferenceModeChangedDelegate(IntPtr r, Room.RoomConferenceMode mode)
        {
            Room roomObject = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                    roomObject = new Room(r);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
            }
            if (roomObject._mIRegisterConferenceModeEventListener != null)
            {
                roomObject._mIRegisterConferenceModeEventListener.OnConferenceModeChanged(mode);
            }
        }

        /// <summary>
        /// Resolves the room, wraps the connection properties, and forwards them to the
        /// connection-properties listener.
        /// </summary>
        private static void OnConnectionPropertiesChangedDelegate(IntPtr r, IntPtr connectionProperties)
        {
            Room roomObject = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                    roomObject = new Room(r);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
            }
            // The properties wrapper is built before the listener check, so it is created even
            // when no listener is stored.
            Room.RoomConnectionProperties properties = new Room.RoomConnectionProperties(connectionProperties);
            if (roomObject._mIRegisterConnectionPropertiesEventListener != null)
            {
                roomObject._mIRegisterConnectionPropertiesEventListener.OnConnectionPropertiesChanged(properties);
            }
        }

        /// <summary>
        /// Delivers the delete outcome to the listener stored in _mIDelete.
        /// </summary>
        private static void OnDeleteResultDelegate(IntPtr room, Room.RoomDeleteResult result)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            if (roomObject._mIDelete != null)
            {
                roomObject._mIDelete.OnDeleteResult(result);
            }
        }

        /// <summary>
        /// Copies the native participant array into a managed list before calling the listener.
        /// </summary>
        private static void OnDynamicParticipantChangedDelegate(IntPtr room, IntPtr selectedParticipants)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            List<Participant> participants = new List<Participant>();
            int count = 0;
            // count is filled in by the native getter through ref; if it comes back 0, the loop
            // does not run and the listener gets an empty list.
            IntPtr participantArray = VidyoRoomOnDynamicParticipantChangedGetselectedParticipantsArrayNative(selectedParticipants, ref count);
            for (int index = 0; index < count; index++)
            {
                // Entries are pointer-sized. On a 64-bit process, index 2 is read at offset 16.
                IntPtr participantPtr = Marshal.ReadIntPtr(participantArray + index * IntPtr.Size);
                Participant participant = null;
                // A null entry is kept as a null item, so the list length always equals count and
                // may contain nulls.
                if (participantPtr != IntPtr.Zero)
                {
                    // An existing managed Participant is reused through its GCHandle; otherwise a
                    // new wrapper is made.
                    if (Participant.VidyoParticipantGetUserDataNative(participantPtr) == IntPtr.Zero)
                        participant = new Participant(participantPtr);
                    else
                        participant = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participantPtr)).Target;
                }
                participants.Add(participant);
            }
            if (roomObject._mIRegisterParticipantEventListener != null)
            {
                roomObject._mIRegisterParticipantEventListener.OnDynamicParticipantChanged(participants);
            }
            // The native array is freed only after the listener returns, and it is freed whether
            // or not a listener was stored.
            VidyoRoomOnDynamicParticipantChangedFreeselectedParticipantsArrayNative(participantArray, count);
        }

        /// <summary>
        /// Reports the enter result to the listener in _mIEnter.
        /// </summary>
        private static void OnEnteredDelegate(IntPtr room, Room.RoomEnterResult result)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            if (roomObject._mIEnter != null)
            {
                roomObject._mIEnter.OnEntered(result);
            }
        }

        /// <summary>
        /// Reads _mIEnter, the same field OnEnteredDelegate uses, so one listener object receives
        /// both the enter and the exit events.
        /// </summary>
        private static void OnExitedDelegate(IntPtr room, Room.RoomExitReason reason)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            if (roomObject._mIEnter != null)
            {
                roomObject._mIEnter.OnExited(reason);
            }
        }

        /// <summary>
        /// Turns the native record array into ChatMessage objects and passes them on, together with
        /// historySize and the search result.
        /// </summary>
        private static void OnGetHistoryResultsDelegate(IntPtr room, IntPtr records, long historySize, Room.RoomSearchResult result)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            List<ChatMessage> messages = new List<ChatMessage>();
            int count = 0;
            IntPtr recordArray = VidyoRoomOnGetHistoryResultsGetrecordsArrayNative(records, ref count);
            for (int index = 0; index < count; index++)
            {
                // Each entry is wrapped as a new ChatMessage, without the user-data lookup the
                // participant and device callbacks use.
                ChatMessage message = new ChatMessage(Marshal.ReadIntPtr(recordArray + index * IntPtr.Size));
                messages.Add(message);
            }
            if (roomObject._mIGetHistory != null)
            {
                roomObject._mIGetHistory.OnGetHistoryResults(messages, historySize, result);
            }
            // The record array is freed after the listener has run.
            VidyoRoomOnGetHistoryResultsFreerecordsArrayNative(recordArray, count);
        }

        /// <summary>
        /// Wraps the returned properties and hands them to the stored properties listener together
        /// with the result code.
        /// </summary>
        private static void OnGetRoomPropertiesResultDelegate(IntPtr room, Room.RoomGetPropertiesResult result, IntPtr roomProperties)
        {
            Room roomObject = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                    roomObject = new Room(room);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
            }
            // The wrapper is created from the pointer before the listener check, even when no
            // listener is stored.
            Room.RoomProperties properties = new Room.RoomProperties(roomProperties);
            if (roomObject._mIGetRoomProperties != null)
            {
                roomObject._mIGetRoomProperties.OnGetRoomPropertiesResult(result, properties);
            }
        }

        /// <summary>
        /// Copies the selected cameras into a list, reusing any existing LocalCamera objects,
        /// before calling the listener.
        /// </summary>
        private static void OnGetSelectedLocalCamerasCompleteDelegate(IntPtr r, IntPtr cameras)
        {
            Room roomObject = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                    roomObject = new Room(r);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
            }
            List<LocalCamera> cameraList = new List<LocalCamera>();
            int count = 0;
            // count is set by the native getter and bounds the loop below.
            IntPtr cameraArray = VidyoRoomOnGetSelectedLocalCamerasCompleteGetcamerasArrayNative(cameras, ref count);
            for (int index = 0; index < count; index++)
            {
                // With three cameras on a 64-bit process, entries are read at offsets 0, 8 and 16.
                IntPtr cameraPtr = Marshal.ReadIntPtr(cameraArray + index * IntPtr.Size);
                LocalCamera camera = null;
                // A null camera pointer is kept as a null item in the list.
                if (cameraPtr != IntPtr.Zero)
                {
                    if (LocalCamera.VidyoLocalCameraGetUserDataNative(cameraPtr) == IntPtr.Zero)
                        camera = new LocalCamera(cameraPtr);
                    else
                        camera = (LocalCamera)((GCHandle)LocalCamera.VidyoLocalCameraGetUserDataNative(cameraPtr)).Target;
                }
                cameraList.Add(camera);
            }
            if (roomObject._mIGetSelectedLocalCameras != null)
            {
                roomObject._mIGetSelectedLocalCameras.OnGetSelectedLocalCamerasComplete(cameraList);
            }
            // Freed after the listener returns, using the same count that was read.
            VidyoRoomOnGetSelectedLocalCamerasCompleteFreecamerasArrayNative(cameraArray, count);
        }

        /// <summary>
        /// Microphone counterpart of the camera callback above, with the same array handling.
        /// </summary>
        private static void OnGetSelectedLocalMicrophonesCompleteDelegate(IntPtr r, IntPtr microphones)
        {
            Room roomObject = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                    roomObject = new Room(r);
                else
                    roomObject = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
            }
            List<LocalMicrophone> microphoneList = new List<LocalMicrophone>();
            int count = 0;
            // The native getter returns the array and sets count through ref.
            IntPtr microphoneArray = VidyoRoomOnGetSelectedLocalMicrophonesCompleteGetmicrophonesArrayNative(microphones, ref count);
            for (int index = 0; index < count; index++)
            {
                IntPtr microphonePtr = Marshal.ReadIntPtr(microphoneArray + index * IntPtr.Size);
                LocalMicrophone microphone = null;
                // A null microphone pointer stays as a null item, so indexes still match the
                // native order.
                if (microphonePtr != IntPtr.Zero)
                {
                    if (LocalMicrophone.VidyoLocalMicrophoneGetUserDataNative(microphonePtr) == IntPtr.Zero)
                        microphone = new LocalMicrophone(microphonePtr);
                    else
                        microphone = (LocalMicrophone)((GCHandle)LocalMicrophone.VidyoLocalMicrophoneGetUserDataNative(microphonePtr)).Target;
                }
                microphoneList.Add(microphone);
            }
            if (roomObject._mIGetSelectedLocalMicrophones != null)
            {
                roomObject._mIGetSelectedLocalMicrophones.OnGetSelectedLocalMicrophonesComplete(microphoneList);
            }
            // The microphone array is released after the listener has finished.
            VidyoRoomOnGetSelectedLocalMicrophonesCompleteFreemicrophonesArrayNative(microphoneArray, count);
        }
    }
}
