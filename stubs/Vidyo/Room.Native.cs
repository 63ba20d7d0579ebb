// Stand-in for the part of the binding's Room that the vendored files lack: the native handle,
// the listener and callback fields, the remaining callback delegate types and the P/Invoke
// declarations of the SDK's native room functions, each as its call site uses it.
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public partial class Room
    {
        private const string importLib = "libVidyoClient";

        private IntPtr objPtr;
        private bool disposed;

        private IAcceptIncoming _mIAcceptIncoming;
        private IAcquireMediaRoute _mIAcquireMediaRoute;
        private IDelete _mIDelete;
        private IEnableMedia _mIEnableMedia;
        private IEnter _mIEnter;
        private IGetHistory _mIGetHistory;
        private IGetRoomProperties _mIGetRoomProperties;
        private IGetSelectedLocalCameras _mIGetSelectedLocalCameras;
        private IGetSelectedLocalMicrophones _mIGetSelectedLocalMicrophones;
        private IGetSelectedLocalMonitors _mIGetSelectedLocalMonitors;
        private IGetSelectedLocalRenderers _mIGetSelectedLocalRenderers;
        private IGetSelectedLocalSpeakers _mIGetSelectedLocalSpeakers;
        private IGetSelectedLocalWindowShares _mIGetSelectedLocalWindowShares;
        private IInvite _mIInvite;
        private ILockRoom _mILockRoom;
        private IMessageSearch _mIMessageSearch;
        private IPauseRecording _mIPauseRecording;
        private IRaiseHand _mIRaiseHand;
        private IRegisterConferenceModeEventListener _mIRegisterConferenceModeEventListener;
        private IRegisterConnectionPropertiesEventListener _mIRegisterConnectionPropertiesEventListener;
        private IRegisterHostEventListener _mIRegisterHostEventListener;
        private IRegisterLectureModeEventListener _mIRegisterLectureModeEventListener;
        private IRegisterMessageEventListener _mIRegisterMessageEventListener;
        private IRegisterModerationCommandEventListener _mIRegisterModerationCommandEventListener;
        private IRegisterModerationResultEventListener _mIRegisterModerationResultEventListener;
        private IRegisterParticipantEventListener _mIRegisterParticipantEventListener;
        private IRegisterPipEventListener _mIRegisterPipEventListener;
        private IRegisterResourceManagerEventListener _mIRegisterResourceManagerEventListener;
        private IRemoveRoomPIN _mIRemoveRoomPIN;
        private IResumeRecording _mIResumeRecording;
        private IStartRecording _mIStartRecording;
        private IStopRecording _mIStopRecording;

        private OnAvailableResourcesChanged _mOnAvailableResourcesChanged;
        private OnConferenceHostStatusChanged _mOnConferenceHostStatusChanged;
        private OnConferenceModeChanged _mOnConferenceModeChanged;
        private OnConnectionPropertiesChanged _mOnConnectionPropertiesChanged;
        private OnDeleteResult _mOnDeleteResult;
        private OnDynamicParticipantChanged _mOnDynamicParticipantChanged;
        private OnEntered _mOnEntered;
        private OnExited _mOnExited;
        private OnGetHistoryResults _mOnGetHistoryResults;
        private OnGetRoomPropertiesResult _mOnGetRoomPropertiesResult;
        private OnGetSelectedLocalCamerasComplete _mOnGetSelectedLocalCamerasComplete;
        private OnGetSelectedLocalMicrophonesComplete _mOnGetSelectedLocalMicrophonesComplete;
        private OnGetSelectedLocalMonitorsComplete _mOnGetSelectedLocalMonitorsComplete;
        private OnGetSelectedLocalRenderersComplete _mOnGetSelectedLocalRenderersComplete;
        private OnGetSelectedLocalSpeakersComplete _mOnGetSelectedLocalSpeakersComplete;
        private OnGetSelectedLocalWindowSharesComplete _mOnGetSelectedLocalWindowSharesComplete;
        private OnHandRaised _mOnHandRaised;
        private OnIncomingEntered _mOnIncomingEntered;
        private OnIncomingExited _mOnIncomingExited;
        private OnInviteResult _mOnInviteResult;
        private OnLockRoomResult _mOnLockRoomResult;
        private OnLoudestParticipantChanged _mOnLoudestParticipantChanged;
        private OnMaxRemoteSourcesChanged _mOnMaxRemoteSourcesChanged;
        private OnMediaDisabled _mOnMediaDisabled;
        private OnMediaEnabled _mOnMediaEnabled;
        private OnMediaFailed _mOnMediaFailed;
        private OnMediaRouteAcquireFailed _mOnMediaRouteAcquireFailed;
        private OnMediaRouteAcquired _mOnMediaRouteAcquired;
        private OnMessageAcknowledged _mOnMessageAcknowledged;
        private OnMessageRead _mOnMessageRead;
        private OnMessageReceived _mOnMessageReceived;
        private OnMessageSearchResults _mOnMessageSearchResults;
        private OnMessageTypingIndication _mOnMessageTypingIndication;
        private OnModerationCommandReceived _mOnModerationCommandReceived;
        private OnModerationResult _mOnModerationResult;
        private OnParticipantJoined _mOnParticipantJoined;
        private OnParticipantLeft _mOnParticipantLeft;
        private OnPipLocationChanged _mOnPipLocationChanged;
        private OnPresenterChanged _mOnPresenterChanged;
        private OnRaiseHandResponse _mOnRaiseHandResponse;
        private OnRecordingServicePauseResult _mOnRecordingServicePauseResult;
        private OnRecordingServiceResumeResult _mOnRecordingServiceResumeResult;
        private OnRecordingServiceStartResult _mOnRecordingServiceStartResult;
        private OnRecordingServiceStopResult _mOnRecordingServiceStopResult;
        private OnRemoveRoomPINResult _mOnRemoveRoomPINResult;
        private OnRequestRoleChangeResult _mOnRequestRoleChangeResult;
        private OnRoomPropertiesChanged _mOnRoomPropertiesChanged;
        private OnSetFavoriteResult _mOnSetFavoriteResult;
        private OnSetRoomPINResult _mOnSetRoomPINResult;
        private OnSetRoomPropertiesResult _mOnSetRoomPropertiesResult;
        private OnSetRoomPropertyResult _mOnSetRoomPropertyResult;
        private OnSetSubject _mOnSetSubject;
        private OnUnlockRoomResult _mOnUnlockRoomResult;
        private OnUnprocessedAudioStarted _mOnUnprocessedAudioStarted;
        private OnUnprocessedAudioSupportChanged _mOnUnprocessedAudioSupportChanged;
        private RecorderInCall _mRecorderInCall;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnMessageAcknowledged(IntPtr room, IntPtr chatMessage);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnMessageRead(IntPtr room, IntPtr participant, long messageId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnMessageReceived(IntPtr room, IntPtr participant, IntPtr chatMessage);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnMessageSearchResults(IntPtr room, IntPtr searchText, IntPtr records, RoomSearchResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnMessageTypingIndication(IntPtr room, IntPtr participant, ChatMessage.ChatMessageTypingIndication typingIndication);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnModerationCommandReceived(IntPtr room, Device.DeviceType deviceType, RoomModerationType moderationType, bool state);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnModerationResult(IntPtr room, IntPtr participant, RoomModerationResult result, RoomModerationActionType actionType, IntPtr requestId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnParticipantJoined(IntPtr room, IntPtr participant);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnParticipantLeft(IntPtr room, IntPtr participant);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnPipLocationChanged(IntPtr room, int x, int y, uint width, uint height, bool isExpanded);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnPresenterChanged(IntPtr room, IntPtr participant);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRaiseHandResponse(IntPtr r, Participant.ParticipantHandState handState);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRecordingServicePauseResult(IntPtr r, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRecordingServiceResumeResult(IntPtr r, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRecordingServiceStartResult(IntPtr r, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRecordingServiceStopResult(IntPtr r, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRemoveRoomPINResult(IntPtr room, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRequestRoleChangeResult(IntPtr room, RoomRequestRoleChangeResult result, IntPtr requestId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnRoomPropertiesChanged(IntPtr room, IntPtr roomProperties);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnSetFavoriteResult(IntPtr room, bool isFavorite, RoomSetFavoriteResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnSetRoomPINResult(IntPtr room, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnSetRoomPropertiesResult(IntPtr room, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnSetRoomPropertyResult(IntPtr room, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnSetSubject(IntPtr room, IntPtr subject);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnUnlockRoomResult(IntPtr room, RoomSetPropertiesResult result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnUnprocessedAudioStarted(IntPtr room, bool started);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void OnUnprocessedAudioSupportChanged(IntPtr room, bool supported);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void RecorderInCall(IntPtr r, bool hasRecorder, bool isPaused);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomAcceptIncomingNative(IntPtr r, OnIncomingEntered onIncomingEntered, OnIncomingExited onIncomingExited);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomAcquireMediaRouteNative(IntPtr r, OnMediaRouteAcquired onMediaRouteAcquired, OnMediaRouteAcquireFailed onMediaRouteAcquireFailed);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalCameraNative(IntPtr r, IntPtr localCamera, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalMicrophoneNative(IntPtr r, IntPtr localMicrophone, bool removeOthers, bool isAES);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalMonitorNative(IntPtr r, IntPtr localMonitor, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalRendererNative(IntPtr r, IntPtr localRenderer, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalSpeakerNative(IntPtr r, IntPtr localSpeaker, bool removeOthers, bool isAES);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddLocalWindowShareNative(IntPtr r, IntPtr localWindowShare, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddVirtualVideoSourceNative(IntPtr r, IntPtr virtualVideoSource, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomAddVirtualWindowShareNative(IntPtr r, IntPtr virtualWindowShare, bool removeOthers);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomApproveRaisedHandNative(IntPtr r, IntPtr participant, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomBootAllParticipantsNative(IntPtr r, IntPtr reason, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomBootParticipantNative(IntPtr r, IntPtr userId, IntPtr reason, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomCancelInviteNative(IntPtr r, IntPtr inviteeId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomConstructCopyNative(IntPtr other);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomCreateParticipantProfileNative(IntPtr r, IntPtr p, IntPtr userId, RoomProfileControlMode microphone, RoomProfileControlMode camera, RoomProfileControlMode windowShare, RoomProfileControlMode chat);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomDeleteNative(IntPtr r, OnDeleteResult onDeleteResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomDestroyParticipantProfileNative(IntPtr r, IntPtr p);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomDestructNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomDisableMediaNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomDismissAllRaisedHandsNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomDismissRaisedHandNative(IntPtr r, IntPtr participants, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomDismissRaisedHandSetparticipantsArrayNative(IntPtr obj, IntPtr objArray, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomEnableMediaNative(IntPtr r, OnMediaEnabled onMediaEnabled, OnMediaFailed onMediaFailed, OnMediaDisabled onMediaDisabled);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomEnterNative(IntPtr r, IntPtr password, OnEntered onEntered, OnExited onExited);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomGetHistoryByIdNative(IntPtr r, long messageId, uint numMessagesBefore, uint numMessagesAfter, OnGetHistoryResults onGetHistoryResults);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomGetHistoryByTimeNative(IntPtr r, ulong time, uint numMessagesBefore, uint numMessagesAfter, OnGetHistoryResults onGetHistoryResults);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomGetHistoryNative(IntPtr r, uint numMessages, OnGetHistoryResults onGetHistoryResults);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomGetIdNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomGetRoomPropertiesNative(IntPtr r, OnGetRoomPropertiesResult onGetRoomPropertiesResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalCamerasNative(IntPtr r, OnGetSelectedLocalCamerasComplete onGetSelectedLocalCamerasComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalMicrophonesNative(IntPtr r, OnGetSelectedLocalMicrophonesComplete onGetSelectedLocalMicrophonesComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalMonitorsNative(IntPtr r, OnGetSelectedLocalMonitorsComplete onGetSelectedLocalMonitorsComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalRenderersNative(IntPtr r, OnGetSelectedLocalRenderersComplete onGetSelectedLocalRenderersComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalSpeakersNative(IntPtr r, OnGetSelectedLocalSpeakersComplete onGetSelectedLocalSpeakersComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomGetSelectedLocalWindowSharesNative(IntPtr r, OnGetSelectedLocalWindowSharesComplete onGetSelectedLocalWindowSharesComplete);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern RoomShowThrottle VidyoRoomGetShowThrottleNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint VidyoRoomGetShowThrottleTimerIntervalNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint VidyoRoomGetShowThrottleWindowSizeChangeThresholdNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern RoomType VidyoRoomGetTypeNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomGetUserNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomHideStatisticsDialogNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomInviteAllNative(IntPtr r, IntPtr message, OnInviteResult onInviteResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomInviteNNative(IntPtr r, IntPtr userIds, IntPtr message, OnInviteResult onInviteResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomInviteNSetuserIdsArrayNative(IntPtr obj, IntPtr objArray, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomInviteNative(IntPtr r, IntPtr userId, IntPtr message, OnInviteResult onInviteResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomLeaveNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomLockRoomNative(IntPtr r, OnLockRoomResult onLockRoomResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomMessageSearchNative(IntPtr r, IntPtr searchText, uint index, uint pageSize, OnMessageSearchResults onMessageSearchResults);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnDynamicParticipantChangedFreeselectedParticipantsArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnDynamicParticipantChangedGetselectedParticipantsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetHistoryResultsFreerecordsArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetHistoryResultsGetrecordsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalCamerasCompleteFreecamerasArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalCamerasCompleteGetcamerasArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalMicrophonesCompleteFreemicrophonesArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalMicrophonesCompleteGetmicrophonesArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalMonitorsCompleteFreemonitorsArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalMonitorsCompleteGetmonitorsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalRenderersCompleteFreerenderersArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalRenderersCompleteGetrenderersArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalSpeakersCompleteFreespeakersArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalSpeakersCompleteGetspeakersArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnGetSelectedLocalWindowSharesCompleteFreewindowSharesArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnGetSelectedLocalWindowSharesCompleteGetwindowSharesArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnHandRaisedFreeparticipantArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnHandRaisedGetparticipantArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnInviteResultGetinviteeIdCStr(IntPtr inviteeId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomOnMessageSearchResultsFreerecordsArrayNative(IntPtr obj, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnMessageSearchResultsGetrecordsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomOnModerationResultGetrequestIdCStr(IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomPauseRecordingNative(IntPtr r, OnRecordingServicePauseResult onRecordingServicePauseResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRaiseHandNative(IntPtr r, OnRaiseHandResponse onRaiseHandResponse, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterConferenceModeEventListenerNative(IntPtr r, OnConferenceModeChanged onConferenceModeChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterConnectionPropertiesEventListenerNative(IntPtr r, OnConnectionPropertiesChanged onConnectionPropertiesChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterHostEventListenerNative(IntPtr r, OnConferenceHostStatusChanged onConferenceHostStatusChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterLectureModeEventListenerNative(IntPtr r, OnPresenterChanged onPresenterChanged, OnHandRaised onHandRaised);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterMessageEventListenerNative(IntPtr r, OnMessageReceived onMessageReceived, OnMessageAcknowledged onMessageAcknowledged, OnMessageRead onMessageRead, OnMessageTypingIndication onMessageTypingIndication);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterModerationCommandEventListenerNative(IntPtr r, OnModerationCommandReceived onModerationCommandReceived);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterModerationResultEventListenerNative(IntPtr r, OnModerationResult onModerationResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterParticipantEventListenerNative(IntPtr r, OnParticipantJoined onParticipantJoined, OnParticipantLeft onParticipantLeft, OnDynamicParticipantChanged onDynamicParticipantChanged, OnLoudestParticipantChanged onLoudestParticipantChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterPipEventListenerNative(IntPtr r, OnPipLocationChanged onPipLocationChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterRecorderInCallEventListenerNative(IntPtr r, RecorderInCall recorderInCall);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterResourceManagerEventListenerNative(IntPtr r, OnAvailableResourcesChanged onAvailableResourcesChanged, OnMaxRemoteSourcesChanged onMaxRemoteSourcesChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterRoomPropertiesEventListenerNative(IntPtr r, OnRoomPropertiesChanged onRoomPropertiesChanged);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterSubjectEventListenerNative(IntPtr r, OnSetSubject onSetSubject);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRegisterUnprocessedAudioEventListenerNative(IntPtr r, OnUnprocessedAudioSupportChanged onUnprocessedAudioSupportChanged, OnUnprocessedAudioStarted onUnprocessedAudioStarted);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRejectIncomingNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalCameraNative(IntPtr r, IntPtr localCamera);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalMicrophoneNative(IntPtr r, IntPtr localMicrophone);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalMonitorNative(IntPtr r, IntPtr localMonitor);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalRendererNative(IntPtr r, IntPtr localRenderer);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalSpeakerNative(IntPtr r, IntPtr localSpeaker);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveLocalWindowShareNative(IntPtr r, IntPtr localWindowShare);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRemovePresenterNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRemoveRoleChangeAuthorizationNative(IntPtr r, Role role, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRemoveRoomPINNative(IntPtr r, OnRemoveRoomPINResult onRemoveRoomPINResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveVirtualVideoSourceNative(IntPtr r, IntPtr virtualVideoSource);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomRemoveVirtualWindowShareNative(IntPtr r, IntPtr virtualWindowShare);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomReportLocalParticipantOnJoinedNative(IntPtr r, bool reportLocalParticipant);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRequestAudioSilenceForAllNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRequestAudioSilenceForParticipantNative(IntPtr r, IntPtr userId, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRequestRoleChangeNative(IntPtr r, Role newRole, IntPtr auth, OnRequestRoleChangeResult onRequestRoleChangeResult, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRequestVideoSilenceForAllNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRequestVideoSilenceForParticipantNative(IntPtr r, IntPtr userId, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomResizeStatisticsDialogNative(IntPtr r, int width, int height);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomResumeRecordingNative(IntPtr r, OnRecordingServiceResumeResult onRecordingServiceResumeResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRevokeAudioForAllNative(IntPtr r, bool revoke, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRevokeAudioForParticipantNative(IntPtr r, IntPtr userId, bool revoke, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRevokeVideoForAllNative(IntPtr r, bool revoke, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomRevokeVideoForParticipantNative(IntPtr r, IntPtr userId, bool revoke, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSendMessageAcknowledgedNative(IntPtr r, long messageId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSendMessageNative(IntPtr r, IntPtr message);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSendMessageTypingIndicationNative(IntPtr r, ChatMessage.ChatMessageTypingIndication typingIndication);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSendPrivateMessageNative(IntPtr r, IntPtr participant, IntPtr message);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetDefaultProfileNative(IntPtr r, IntPtr profile, OnSetRoomPropertyResult onSetRoomPropertyResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetDynamicGenerationPositionNative(IntPtr r, uint generation, int x, int y, uint width, uint height, ulong frameInterval);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetDynamicLocalRendererNative(IntPtr r, IntPtr renderer);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetFavoriteNative(IntPtr r, bool isFavorite, OnSetFavoriteResult onSetFavoriteResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetMaxAudioSourcesNative(IntPtr r, uint count);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetMaxReceiveBitRateNative(IntPtr r, uint bitRate);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetMaxSendBitRateNative(IntPtr r, uint bitRate);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetMaxVideoSourcesNative(IntPtr r, uint count);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetParticipantProfilesNative(IntPtr r, IntPtr profileVector, OnSetRoomPropertyResult onSetRoomPropertyResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetParticipantProfilesSetprofilesArrayNative(IntPtr obj, IntPtr objArray, int size);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetPresenterNative(IntPtr r, IntPtr participant, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetRoleChangeAuthorizationNative(IntPtr r, Role role, IntPtr auth, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetRoomPINNative(IntPtr r, IntPtr roomPin, OnSetRoomPINResult onSetRoomPINResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetRoomPropertiesNative(IntPtr r, IntPtr roomProperties, OnSetRoomPropertiesResult onSetRoomPropertiesResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetShowThrottleNative(IntPtr r, RoomShowThrottle t);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetShowThrottleTimerIntervalNative(IntPtr r, uint seconds);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetShowThrottleWindowSizeChangeThresholdNative(IntPtr r, uint percentage);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomSetSubjectNative(IntPtr r, IntPtr subject);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomSetUserDataNative(IntPtr r, IntPtr userData);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomShowStatisticsDialogNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomStartLectureModeNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomStartRecordingNative(IntPtr r, IntPtr prefix, OnRecordingServiceStartResult onRecordingServiceStartResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomStopLectureModeNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomStopRecordingNative(IntPtr r, OnRecordingServiceStopResult onRecordingServiceStopResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnlockRoomNative(IntPtr r, OnUnlockRoomResult onUnlockRoomResult);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnraiseHandNative(IntPtr r, IntPtr requestId);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterConferenceModeEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterConnectionPropertiesEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterHostEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterLectureModeEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterMessageEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterModerationCommandEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterModerationResultEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterParticipantEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterPipEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterRecorderInCallEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterResourceManagerEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterRoomPropertiesEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterSubjectEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool VidyoRoomUnregisterUnprocessedAudioEventListenerNative(IntPtr r);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomVectorLmiStringAllocateNative();

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomVectorLmiStringDeallocateNative(IntPtr param);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomVectorVidyoParticipantAllocateNative();

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomVectorVidyoParticipantDeallocateNative(IntPtr param);

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoRoomVectorVidyoRoomParticipantProfileAllocateNative();

        [DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoRoomVectorVidyoRoomParticipantProfileDeallocateNative(IntPtr param);
    }
}
