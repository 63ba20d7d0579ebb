/*
 * Bridges native room events into managed code. Each private static method here receives raw
 * native handles and resolves the managed Room that owns the native room. It then converts the
 * event's arguments into managed wrappers, lists or strings and forwards them to the listener or
 * request interface stored in the matching Room field. Rooms, participants and local devices are
 * found through their native user-data slot, which holds a GCHandle to an existing managed
 * wrapper; when that slot is zero, a new wrapper is built around the raw pointer. Array-valued
 * events are copied element by element into a List, the listener is called, and only then is the
 * native array released. When the handler field is null, the event is dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime;

namespace VidyoClient
{
    public partial class Room : IDisposable
    {
        /// <summary>
        /// Completion callback for a request for the currently selected local monitors. r is the
        /// native room, and monitors is an opaque native collection that only the matching
        /// GetmonitorsArrayNative helper unpacks.
        /// </summary>
        private static void OnGetSelectedLocalMonitorsCompleteDelegate(IntPtr r, IntPtr monitors)
        {
            // The same room lookup opens every method in this file: a non-zero user-data value is
            // cast back to a GCHandle, and its Target is the Room already bound to this native
            // object.
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    // With no user data bound, a fresh Room is wrapped around the native pointer
                    // so the event still has an object to dispatch on.
                    instance = new Room(r);
                }
                else
                {
                    // Going through the stored handle returns the Room instance the application
                    // created, so handlers registered on that object receive the event rather than
                    // those of a copy.
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(r);
                    instance = (Room)handle.Target;
                }
            }

            // The managed list is filled in native order and handed to the listener, so index n in
            // the list matches element n of the native array.
            List<LocalMonitor> _monitors_list_managed = new List<LocalMonitor>();
            Int32 _monitors_len = 0;
            // The helper writes the element count into _monitors_len by reference and returns the
            // base of a native array of pointers, one per monitor; that array is released by the
            // Free call at the end of this method.
            IntPtr _monitors_array_native = VidyoRoomOnGetSelectedLocalMonitorsCompleteGetmonitorsArrayNative(monitors, ref _monitors_len);
            for (int _monitors_n = 0; _monitors_n < _monitors_len; _monitors_n++)
            {
                LocalMonitor monitors_managed = null;
                // Elements are read at base plus n times the pointer size, because Marshal.SizeOf
                // of an IntPtr value is the size of a pointer: with 8-byte pointers, element 3 is
                // at offset 24; with 4-byte pointers, it is at offset 12.
                if (Marshal.ReadIntPtr(_monitors_array_native + _monitors_n * Marshal.SizeOf(_monitors_array_native)) != IntPtr.Zero)
                {
                    // A monitor whose user data is zero has no managed wrapper yet, so one is
                    // constructed here; otherwise the stored GCHandle leads back to the existing
                    // LocalMonitor, so repeated events yield the same object.
                    if (LocalMonitor.VidyoLocalMonitorGetUserDataNative(Marshal.ReadIntPtr(_monitors_array_native + _monitors_n * Marshal.SizeOf(_monitors_array_native))) == IntPtr.Zero)
                    {
                        monitors_managed = new LocalMonitor(Marshal.ReadIntPtr(_monitors_array_native + _monitors_n * Marshal.SizeOf(_monitors_array_native)));
                    }
                    else
                    {
                        monitors_managed = (LocalMonitor)((GCHandle)LocalMonitor.VidyoLocalMonitorGetUserDataNative(Marshal.ReadIntPtr(_monitors_array_native + _monitors_n * Marshal.SizeOf(_monitors_array_native)))).Target;
                    }
                }
                // A zero element still adds a null entry, keeping the list's length and order
                // equal to the native array's; a reported length of zero produces an empty list
                // that is still passed to the listener.
                _monitors_list_managed.Add(monitors_managed);
            }
            // The wrappers are built while the native array is still alive, and the listener runs
            // before that array is freed.
            if (instance._mIGetSelectedLocalMonitors != null)
            {
                instance._mIGetSelectedLocalMonitors.OnGetSelectedLocalMonitorsComplete(_monitors_list_managed);
            }
            // Frees the array with the same length the Get helper reported; this runs whether or
            // not a listener is set, so the array returned above is released either way.
            VidyoRoomOnGetSelectedLocalMonitorsCompleteFreemonitorsArrayNative(_monitors_array_native, _monitors_len);
        }

        /// <summary>
        /// Same steps as the monitor callback applied to the selected local renderers: resolve the
        /// Room, copy the pointer array into LocalRenderer wrappers, notify
        /// _mIGetSelectedLocalRenderers, then free the array.
        /// </summary>
        private static void OnGetSelectedLocalRenderersCompleteDelegate(IntPtr r, IntPtr renderers)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(r);
                    instance = (Room)handle.Target;
                }
            }

            List<LocalRenderer> _renderers_list_managed = new List<LocalRenderer>();
            Int32 _renderers_len = 0;
            // The count comes back through _renderers_len; the loop below trusts it as the number
            // of pointer-sized slots to read.
            IntPtr _renderers_array_native = VidyoRoomOnGetSelectedLocalRenderersCompleteGetrenderersArrayNative(renderers, ref _renderers_len);
            for (int _renderers_n = 0; _renderers_n < _renderers_len; _renderers_n++)
            {
                LocalRenderer renderers_managed = null;
                if (Marshal.ReadIntPtr(_renderers_array_native + _renderers_n * Marshal.SizeOf(_renderers_array_native)) != IntPtr.Zero)
                {
                    // An existing LocalRenderer is reused through its GCHandle; a renderer without
                    // user data gets a new wrapper around the pointer.
                    if (LocalRenderer.VidyoLocalRendererGetUserDataNative(Marshal.ReadIntPtr(_renderers_array_native + _renderers_n * Marshal.SizeOf(_renderers_array_native))) == IntPtr.Zero)
                    {
                        renderers_managed = new LocalRenderer(Marshal.ReadIntPtr(_renderers_array_native + _renderers_n * Marshal.SizeOf(_renderers_array_native)));
                    }
                    else
                    {
                        renderers_managed = (LocalRenderer)((GCHandle)LocalRenderer.VidyoLocalRendererGetUserDataNative(Marshal.ReadIntPtr(_renderers_array_native + _renderers_n * Marshal.SizeOf(_renderers_array_native)))).Target;
                    }
                }
                _renderers_list_managed.Add(renderers_managed);
            }
            if (instance._mIGetSelectedLocalRenderers != null)
            {
                instance._mIGetSelectedLocalRenderers.OnGetSelectedLocalRenderersComplete(_renderers_list_managed);
            }
            // The release pairs with the Get call above and uses the same length value.
            VidyoRoomOnGetSelectedLocalRenderersCompleteFreerenderersArrayNative(_renderers_array_native, _renderers_len);
        }

        /// <summary>
        /// Same steps as the monitor callback, for the selected local speakers, dispatched to
        /// _mIGetSelectedLocalSpeakers.
        /// </summary>
        private static void OnGetSelectedLocalSpeakersCompleteDelegate(IntPtr r, IntPtr speakers)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(r);
                    instance = (Room)handle.Target;
                }
            }

            List<LocalSpeaker> _speakers_list_managed = new List<LocalSpeaker>();
            Int32 _speakers_len = 0;
            // Count by reference, pointer array as the return value; each slot may be zero, which
            // becomes a null entry in the list.
            IntPtr _speakers_array_native = VidyoRoomOnGetSelectedLocalSpeakersCompleteGetspeakersArrayNative(speakers, ref _speakers_len);
            for (int _speakers_n = 0; _speakers_n < _speakers_len; _speakers_n++)
            {
                LocalSpeaker speakers_managed = null;
                if (Marshal.ReadIntPtr(_speakers_array_native + _speakers_n * Marshal.SizeOf(_speakers_array_native)) != IntPtr.Zero)
                {
                    if (LocalSpeaker.VidyoLocalSpeakerGetUserDataNative(Marshal.ReadIntPtr(_speakers_array_native + _speakers_n * Marshal.SizeOf(_speakers_array_native))) == IntPtr.Zero)
                    {
                        speakers_managed = new LocalSpeaker(Marshal.ReadIntPtr(_speakers_array_native + _speakers_n * Marshal.SizeOf(_speakers_array_native)));
                    }
                    else
                    {
                        speakers_managed = (LocalSpeaker)((GCHandle)LocalSpeaker.VidyoLocalSpeakerGetUserDataNative(Marshal.ReadIntPtr(_speakers_array_native + _speakers_n * Marshal.SizeOf(_speakers_array_native)))).Target;
                    }
                }
                _speakers_list_managed.Add(speakers_managed);
            }
            if (instance._mIGetSelectedLocalSpeakers != null)
            {
                instance._mIGetSelectedLocalSpeakers.OnGetSelectedLocalSpeakersComplete(_speakers_list_managed);
            }
            // The speaker array is freed only after the listener has returned.
            VidyoRoomOnGetSelectedLocalSpeakersCompleteFreespeakersArrayNative(_speakers_array_native, _speakers_len);
        }

        /// <summary>
        /// Same steps as the monitor callback, for the selected local window shares, dispatched to
        /// _mIGetSelectedLocalWindowShares.
        /// </summary>
        private static void OnGetSelectedLocalWindowSharesCompleteDelegate(IntPtr r, IntPtr windowShares)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(r);
                    instance = (Room)handle.Target;
                }
            }

            List<LocalWindowShare> _windowShares_list_managed = new List<LocalWindowShare>();
            Int32 _windowShares_len = 0;
            IntPtr _windowShares_array_native = VidyoRoomOnGetSelectedLocalWindowSharesCompleteGetwindowSharesArrayNative(windowShares, ref _windowShares_len);
            for (int _windowShares_n = 0; _windowShares_n < _windowShares_len; _windowShares_n++)
            {
                LocalWindowShare windowShares_managed = null;
                // Zero slots are skipped for wrapping but still produce a null list entry below.
                if (Marshal.ReadIntPtr(_windowShares_array_native + _windowShares_n * Marshal.SizeOf(_windowShares_array_native)) != IntPtr.Zero)
                {
                    if (LocalWindowShare.VidyoLocalWindowShareGetUserDataNative(Marshal.ReadIntPtr(_windowShares_array_native + _windowShares_n * Marshal.SizeOf(_windowShares_array_native))) == IntPtr.Zero)
                    {
                        windowShares_managed = new LocalWindowShare(Marshal.ReadIntPtr(_windowShares_array_native + _windowShares_n * Marshal.SizeOf(_windowShares_array_native)));
                    }
                    else
                    {
                        windowShares_managed = (LocalWindowShare)((GCHandle)LocalWindowShare.VidyoLocalWindowShareGetUserDataNative(Marshal.ReadIntPtr(_windowShares_array_native + _windowShares_n * Marshal.SizeOf(_windowShares_array_native)))).Target;
                    }
                }
                _windowShares_list_managed.Add(windowShares_managed);
            }
            if (instance._mIGetSelectedLocalWindowShares != null)
            {
                instance._mIGetSelectedLocalWindowShares.OnGetSelectedLocalWindowSharesComplete(_windowShares_list_managed);
            }
            // Releases the window-share array obtained above, with its reported length.
            VidyoRoomOnGetSelectedLocalWindowSharesCompleteFreewindowSharesArrayNative(_windowShares_array_native, _windowShares_len);
        }

        /// <summary>
        /// Hand-raise event. Although the argument is named participant, it is a native collection
        /// unpacked into a list, so one event can report several participants.
        /// </summary>
        private static void OnHandRaisedDelegate(IntPtr room, IntPtr participant)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            List<Participant> _participant_list_managed = new List<Participant>();
            Int32 _participant_len = 0;
            // The participant count is returned through _participant_len; the returned pointer
            // array is freed after dispatch.
            IntPtr _participant_array_native = VidyoRoomOnHandRaisedGetparticipantArrayNative(participant, ref _participant_len);
            for (int _participant_n = 0; _participant_n < _participant_len; _participant_n++)
            {
                Participant participant_managed = null;
                if (Marshal.ReadIntPtr(_participant_array_native + _participant_n * Marshal.SizeOf(_participant_array_native)) != IntPtr.Zero)
                {
                    // An existing Participant wrapper is reused through its GCHandle; otherwise a
                    // new one is made. Unlike the join handler, this path does not add new
                    // wrappers to the room's participant map.
                    if (Participant.VidyoParticipantGetUserDataNative(Marshal.ReadIntPtr(_participant_array_native + _participant_n * Marshal.SizeOf(_participant_array_native))) == IntPtr.Zero)
                    {
                        participant_managed = new Participant(Marshal.ReadIntPtr(_participant_array_native + _participant_n * Marshal.SizeOf(_participant_array_native)));
                    }
                    else
                    {
                        participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(Marshal.ReadIntPtr(_participant_array_native + _participant_n * Marshal.SizeOf(_participant_array_native)))).Target;
                    }
                }
                _participant_list_managed.Add(participant_managed);
            }
            // Hand-raise lists go to the lecture-mode listener, the same field that receives
            // presenter changes further down.
            if (instance._mIRegisterLectureModeEventListener != null)
            {
                instance._mIRegisterLectureModeEventListener.OnHandRaised(_participant_list_managed);
            }
            VidyoRoomOnHandRaisedFreeparticipantArrayNative(_participant_array_native, _participant_len);
        }

        /// <summary>
        /// Reports the outcome of entering a room through an incoming call; the result enum is
        /// passed to _mIAcceptIncoming unchanged.
        /// </summary>
        private static void OnIncomingEnteredDelegate(IntPtr room, Room.RoomEnterResult result)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIAcceptIncoming != null)
            {
                instance._mIAcceptIncoming.OnIncomingEntered(result);
            }
        }

        /// <summary>
        /// Exit notifications for an incoming session go to the same _mIAcceptIncoming handler as
        /// the entry result, so one object sees both ends of the session.
        /// </summary>
        private static void OnIncomingExitedDelegate(IntPtr room, Room.RoomExitReason reason)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIAcceptIncoming != null)
            {
                instance._mIAcceptIncoming.OnIncomingExited(reason);
            }
        }

        /// <summary>
        /// Result of an invitation. inviteeId arrives as a native string object, not as a character
        /// pointer.
        /// </summary>
        private static void OnInviteResultDelegate(IntPtr room, IntPtr inviteeId, Room.RoomInviteResult result)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }

            // The native string is first turned into a C string pointer, then decoded as UTF-8
            // only when a listener is present; with no listener, no managed string is created.
            IntPtr inviteeId_native = VidyoRoomOnInviteResultGetinviteeIdCStr(inviteeId);
            if (instance._mIInvite != null)
            {
                instance._mIInvite.OnInviteResult((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(inviteeId_native), result);
            }
        }

        /// <summary>
        /// Lock result, reported with the same RoomSetPropertiesResult type that the recording and
        /// PIN handlers use.
        /// </summary>
        private static void OnLockRoomResultDelegate(IntPtr room, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mILockRoom != null)
            {
                instance._mILockRoom.OnLockRoomResult(result);
            }
        }

        /// <summary>
        /// Loudest-speaker change. isAudioOnly and isStatic are forwarded as received, alongside
        /// the resolved participant.
        /// </summary>
        private static void OnLoudestParticipantChangedDelegate(IntPtr room, IntPtr participant, bool isAudioOnly, bool isStatic)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            // A zero participant pointer leaves participant_managed null, and the listener is
            // called with null in that case.
            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                // Zero user data means the participant has no managed wrapper yet, so one is
                // built; this path does not record it in the participant map.
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterParticipantEventListener != null)
            {
                instance._mIRegisterParticipantEventListener.OnLoudestParticipantChanged(participant_managed, isAudioOnly, isStatic);
            }
        }

        /// <summary>
        /// The new maximum count of remote sources is forwarded as the uint received, with no range
        /// check.
        /// </summary>
        private static void OnMaxRemoteSourcesChangedDelegate(IntPtr room, uint maxRemoteSources)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIRegisterResourceManagerEventListener != null)
            {
                instance._mIRegisterResourceManagerEventListener.OnMaxRemoteSourcesChanged(maxRemoteSources);
            }
        }

        /// <summary>
        /// Media-disabled reason, routed to _mIEnableMedia, which also receives the enabled and
        /// failed events below.
        /// </summary>
        private static void OnMediaDisabledDelegate(IntPtr room, Room.RoomMediaDisableReason reason)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIEnableMedia != null)
            {
                instance._mIEnableMedia.OnMediaDisabled(reason);
            }
        }

        /// <summary>
        /// Success notification with no payload beyond the room itself.
        /// </summary>
        private static void OnMediaEnabledDelegate(IntPtr room)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIEnableMedia != null)
            {
                instance._mIEnableMedia.OnMediaEnabled();
            }
        }

        /// <summary>
        /// Failure reason enum passed through unchanged to the same media handler.
        /// </summary>
        private static void OnMediaFailedDelegate(IntPtr room, Room.RoomMediaFailReason reason)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIEnableMedia != null)
            {
                instance._mIEnableMedia.OnMediaFailed(reason);
            }
        }

        /// <summary>
        /// Failure to acquire a media route is sent to _mIAcquireMediaRoute, which also receives
        /// the success event that follows.
        /// </summary>
        private static void OnMediaRouteAcquireFailedDelegate(IntPtr room, Room.RoomMediaFailReason reason)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIAcquireMediaRoute != null)
            {
                instance._mIAcquireMediaRoute.OnMediaRouteAcquireFailed(reason);
            }
        }

        /// <summary>
        /// Success counterpart of the route-acquire failure above, with no extra arguments.
        /// </summary>
        private static void OnMediaRouteAcquiredDelegate(IntPtr room)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIAcquireMediaRoute != null)
            {
                instance._mIAcquireMediaRoute.OnMediaRouteAcquired();
            }
        }

        /// <summary>
        /// Acknowledgement of a chat message.
        /// </summary>
        private static void OnMessageAcknowledgedDelegate(IntPtr room, IntPtr chatMessage)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }

            // ChatMessage is built directly from the pointer, with no user-data lookup and no zero
            // check, so each event gets a new wrapper object rather than a shared one.
            ChatMessage chatMessage_managed = new ChatMessage(chatMessage);
            if (instance._mIRegisterMessageEventListener != null)
            {
                instance._mIRegisterMessageEventListener.OnMessageAcknowledged(chatMessage_managed);
            }
        }

        /// <summary>
        /// Read receipt: the participant who read it and the 64-bit identifier of the message.
        /// </summary>
        private static void OnMessageReadDelegate(IntPtr room, IntPtr participant, Int64 messageId)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            // Standard participant resolution; a zero pointer produces a null participant for the
            // listener.
            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterMessageEventListener != null)
            {
                instance._mIRegisterMessageEventListener.OnMessageRead(participant_managed, messageId);
            }
        }

        /// <summary>
        /// Incoming chat message with its sender; both are converted before the listener is
        /// checked, so wrappers are built even when no listener is set.
        /// </summary>
        private static void OnMessageReceivedDelegate(IntPtr room, IntPtr participant, IntPtr chatMessage)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }

            // As in the acknowledgement handler, a new ChatMessage wraps the pointer on every
            // call.
            ChatMessage chatMessage_managed = new ChatMessage(chatMessage);
            if (instance._mIRegisterMessageEventListener != null)
            {
                instance._mIRegisterMessageEventListener.OnMessageReceived(participant_managed, chatMessage_managed);
            }
        }

        /// <summary>
        /// Results of a message search: the text searched for, a native collection of matching
        /// messages, and a result code.
        /// </summary>
        private static void OnMessageSearchResultsDelegate(IntPtr room, IntPtr searchText, IntPtr records, Room.RoomSearchResult result)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }

            List<ChatMessage> _records_list_managed = new List<ChatMessage>();
            Int32 _records_len = 0;
            // The record count is returned by reference; the returned array of message pointers is
            // freed after dispatch.
            IntPtr _records_array_native = VidyoRoomOnMessageSearchResultsGetrecordsArrayNative(records, ref _records_len);
            for (int _records_n = 0; _records_n < _records_len; _records_n++)
            {
                // Each slot is wrapped in a new ChatMessage without the zero check or user-data
                // lookup used for devices and participants.
                ChatMessage records_managed = new ChatMessage(Marshal.ReadIntPtr(_records_array_native + _records_n * Marshal.SizeOf(_records_array_native)));
                _records_list_managed.Add(records_managed);
            }
            if (instance._mIMessageSearch != null)
            {
                // searchText is decoded from UTF-8 directly, without the CStr helper that
                // inviteeId and requestId pass through first.
                instance._mIMessageSearch.OnMessageSearchResults((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(searchText), _records_list_managed, result);
            }
            // Freed after the listener call, whether or not a listener was set.
            VidyoRoomOnMessageSearchResultsFreerecordsArrayNative(_records_array_native, _records_len);
        }

        /// <summary>
        /// Typing-indication state from a participant; the enum type belongs to ChatMessage and is
        /// passed through unchanged.
        /// </summary>
        private static void OnMessageTypingIndicationDelegate(IntPtr room, IntPtr participant, ChatMessage.ChatMessageTypingIndication typingIndication)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterMessageEventListener != null)
            {
                instance._mIRegisterMessageEventListener.OnMessageTypingIndication(participant_managed, typingIndication);
            }
        }

        /// <summary>
        /// Moderation command aimed at this client: which device type, which moderation type, and
        /// the boolean state, all forwarded as received.
        /// </summary>
        private static void OnModerationCommandReceivedDelegate(IntPtr room, Device.DeviceType deviceType, Room.RoomModerationType moderationType, bool state)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIRegisterModerationCommandEventListener != null)
            {
                instance._mIRegisterModerationCommandEventListener.OnModerationCommandReceived(deviceType, moderationType, state);
            }
        }

        /// <summary>
        /// Outcome of a moderation request for a participant, with the action type and the
        /// requestId string that identifies the request.
        /// </summary>
        private static void OnModerationResultDelegate(IntPtr room, IntPtr participant, Room.RoomModerationResult result, Room.RoomModerationActionType actionType, IntPtr requestId)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }

            // requestId is converted to a C string pointer before the listener check, but only
            // decoded to a managed string inside the call when a listener exists.
            IntPtr requestId_native = VidyoRoomOnModerationResultGetrequestIdCStr(requestId);
            if (instance._mIRegisterModerationResultEventListener != null)
            {
                instance._mIRegisterModerationResultEventListener.OnModerationResult(participant_managed, result, actionType, (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(requestId_native));
            }
        }

        /// <summary>
        /// Participant join. This is the one handler here that registers new participant wrappers
        /// with the room.
        /// </summary>
        private static void OnParticipantJoinedDelegate(IntPtr room, IntPtr participant)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);

                    // Only a newly built wrapper is stored in the room's participant map, keyed by
                    // its GetId value; a participant that already had user data is not added again
                    // here.
                    instance.GetParticipantsMap()[participant_managed.GetId()] = participant_managed;
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterParticipantEventListener != null)
            {
                instance._mIRegisterParticipantEventListener.OnParticipantJoined(participant_managed);
            }
        }

        /// <summary>
        /// Participant departure; the listener is notified first, and the map entry is removed
        /// afterwards.
        /// </summary>
        private static void OnParticipantLeftDelegate(IntPtr room, IntPtr participant)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterParticipantEventListener != null)
            {
                instance._mIRegisterParticipantEventListener.OnParticipantLeft(participant_managed);
            }

            // Because removal follows the listener call, the map still holds this participant
            // while the listener runs; the entry is looked up by the same GetId key used on join.
            instance.GetParticipantsMap().Remove(participant_managed.GetId());
        }

        /// <summary>
        /// Picture-in-picture geometry: x and y are signed, width and height unsigned, plus an
        /// expanded flag, all forwarded unchanged.
        /// </summary>
        private static void OnPipLocationChangedDelegate(IntPtr room, int x, int y, uint width, uint height, bool isExpanded)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIRegisterPipEventListener != null)
            {
                instance._mIRegisterPipEventListener.OnPipLocationChanged(x, y, width, height, isExpanded);
            }
        }

        /// <summary>
        /// Presenter change for lecture mode; a zero pointer reaches the listener as a null
        /// participant.
        /// </summary>
        private static void OnPresenterChangedDelegate(IntPtr room, IntPtr participant)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    GCHandle handle = (GCHandle)VidyoRoomGetUserDataNative(room);
                    instance = (Room)handle.Target;
                }
            }

            Participant participant_managed = null;
            if (participant != IntPtr.Zero)
            {
                if (Participant.VidyoParticipantGetUserDataNative(participant) == IntPtr.Zero)
                {
                    participant_managed = new Participant(participant);
                }
                else
                {
                    participant_managed = (Participant)((GCHandle)Participant.VidyoParticipantGetUserDataNative(participant)).Target;
                }
            }
            if (instance._mIRegisterLectureModeEventListener != null)
            {
                instance._mIRegisterLectureModeEventListener.OnPresenterChanged(participant_managed);
            }
        }

        /// <summary>
        /// Reply to a raise-hand request, carrying the participant hand state enum to _mIRaiseHand.
        /// </summary>
        private static void OnRaiseHandResponseDelegate(IntPtr r, Participant.ParticipantHandState handState)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
                }
            }
            if (instance._mIRaiseHand != null)
            {
                instance._mIRaiseHand.OnRaiseHandResponse(handState);
            }
        }

        /// <summary>
        /// Each recording operation reports to its own handler field: pause here, then resume,
        /// start and stop, all with a RoomSetPropertiesResult.
        /// </summary>
        private static void OnRecordingServicePauseResultDelegate(IntPtr r, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
                }
            }
            if (instance._mIPauseRecording != null)
            {
                instance._mIPauseRecording.OnRecordingServicePauseResult(result);
            }
        }

        /// <summary>
        /// Resume result, routed to _mIResumeRecording.
        /// </summary>
        private static void OnRecordingServiceResumeResultDelegate(IntPtr r, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
                }
            }
            if (instance._mIResumeRecording != null)
            {
                instance._mIResumeRecording.OnRecordingServiceResumeResult(result);
            }
        }

        /// <summary>
        /// Start result, routed to _mIStartRecording.
        /// </summary>
        private static void OnRecordingServiceStartResultDelegate(IntPtr r, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
                }
            }
            if (instance._mIStartRecording != null)
            {
                instance._mIStartRecording.OnRecordingServiceStartResult(result);
            }
        }

        /// <summary>
        /// Stop result, routed to _mIStopRecording.
        /// </summary>
        private static void OnRecordingServiceStopResultDelegate(IntPtr r, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (r != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(r) == IntPtr.Zero)
                {
                    instance = new Room(r);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(r)).Target;
                }
            }
            if (instance._mIStopRecording != null)
            {
                instance._mIStopRecording.OnRecordingServiceStopResult(result);
            }
        }

        /// <summary>
        /// Result of removing the room PIN, delivered to _mIRemoveRoomPIN with the shared
        /// set-properties result type.
        /// </summary>
        private static void OnRemoveRoomPINResultDelegate(IntPtr room, Room.RoomSetPropertiesResult result)
        {
            Room instance = null;
            if (room != IntPtr.Zero)
            {
                if (VidyoRoomGetUserDataNative(room) == IntPtr.Zero)
                {
                    instance = new Room(room);
                }
                else
                {
                    instance = (Room)((GCHandle)VidyoRoomGetUserDataNative(room)).Target;
                }
            }
            if (instance._mIRemoveRoomPIN != null)
            {
                instance._mIRemoveRoomPIN.OnRemoveRoomPINResult(result);
            }
        }
    }
}
