using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
namespace VidyoClient
{
  public partial class Room : IDisposable
  {
    public partial class RoomProperties
    {
      /// <summary>
      /// Builds a managed snapshot of a native room-properties object. A zero pointer yields
      /// library defaults. Any other pointer is copied, so later changes to the caller's native
      /// object are not seen here.
      /// </summary>
      public RoomProperties(IntPtr obj) {
        if (obj == IntPtr.Zero)
        {
          objPtr = VidyoRoomPropertiesConstructDefaultNative();
        }
        else
        {
          // The copy gives this instance its own native object, which the finalizer destroys. The
          // caller keeps ownership of the pointer it passed in.
          objPtr = VidyoRoomPropertiesConstructCopyNative(obj);
        }
        // Each list property is read the same way. The native getter returns a block of element
        // pointers and writes the element count through the ref argument. If the count is left at
        // 0, the loop does not run and the list stays empty.
        List<string> localAdministrators = new List<string>();
        int localAdministratorsArrayCount = 0;
        // Element i sits at base + i * pointer size. Marshal.SizeOf on an IntPtr value gives that
        // size, so with 8-byte pointers element 3 is read at offset 24.
        IntPtr localAdministratorsArray = VidyoRoomPropertiesGetadministratorsArrayNative(VidyoRoomPropertiesGetadministratorsNative(objPtr), ref localAdministratorsArrayCount);
        for (int i = 0; i < localAdministratorsArrayCount; ++i)
        {
          // Each element is a UTF-8 string. It is copied into a managed string here, so the
          // managed list does not depend on the native block freed at the end of the constructor.
          localAdministrators.Add((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(Marshal.ReadIntPtr(localAdministratorsArray + i * Marshal.SizeOf(localAdministratorsArray))));
        }
        // The default profile is wrapped from the pointer the getter returns. Its lifetime rules
        // are those of the RoomParticipantProfile constructor.
        RoomParticipantProfile localDefaultProfile = new RoomParticipantProfile(VidyoRoomPropertiesGetdefaultProfileNative(objPtr));
        List<string> localMembers = new List<string>();
        int localMembersArrayCount = 0;
        // Members, moderators, outcasts and owners follow the same pointer-block pattern as
        // administrators. Each block is kept until the matching free call at the end.
        IntPtr localMembersArray = VidyoRoomPropertiesGetmembersArrayNative(VidyoRoomPropertiesGetmembersNative(objPtr), ref localMembersArrayCount);
        for (int i = 0; i < localMembersArrayCount; ++i)
        {
          localMembers.Add((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(Marshal.ReadIntPtr(localMembersArray + i * Marshal.SizeOf(localMembersArray))));
        }
        List<string> localModerators = new List<string>();
        int localModeratorsArrayCount = 0;
        IntPtr localModeratorsArray = VidyoRoomPropertiesGetmoderatorsArrayNative(VidyoRoomPropertiesGetmoderatorsNative(objPtr), ref localModeratorsArrayCount);
        for (int i = 0; i < localModeratorsArrayCount; ++i)
        {
          localModerators.Add((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(Marshal.ReadIntPtr(localModeratorsArray + i * Marshal.SizeOf(localModeratorsArray))));
        }
        List<string> localOutcasts = new List<string>();
        int localOutcastsArrayCount = 0;
        IntPtr localOutcastsArray = VidyoRoomPropertiesGetoutcastsArrayNative(VidyoRoomPropertiesGetoutcastsNative(objPtr), ref localOutcastsArrayCount);
        for (int i = 0; i < localOutcastsArrayCount; ++i)
        {
          localOutcasts.Add((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(Marshal.ReadIntPtr(localOutcastsArray + i * Marshal.SizeOf(localOutcastsArray))));
        }
        List<string> localOwners = new List<string>();
        int localOwnersArrayCount = 0;
        IntPtr localOwnersArray = VidyoRoomPropertiesGetownersArrayNative(VidyoRoomPropertiesGetownersNative(objPtr), ref localOwnersArrayCount);
        for (int i = 0; i < localOwnersArrayCount; ++i)
        {
          localOwners.Add((string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(Marshal.ReadIntPtr(localOwnersArray + i * Marshal.SizeOf(localOwnersArray))));
        }
        List<RoomParticipantProfile> localParticipantProfiles = new List<RoomParticipantProfile>();
        int localParticipantProfilesArrayCount = 0;
        // The profiles block holds pointers to native profile objects, not strings. Each element
        // is handed to the RoomParticipantProfile constructor instead of the UTF-8 marshaler.
        IntPtr localParticipantProfilesArray = VidyoRoomPropertiesGetparticipantProfilesArrayNative(VidyoRoomPropertiesGetparticipantProfilesNative(objPtr), ref localParticipantProfilesArrayCount);
        for (int i = 0; i < localParticipantProfilesArrayCount; ++i)
        {
          RoomParticipantProfile profile = new RoomParticipantProfile(Marshal.ReadIntPtr(localParticipantProfilesArray + i * Marshal.SizeOf(localParticipantProfilesArray)));
          localParticipantProfiles.Add(profile);
        }
        // The schedule is wrapped from the native schedule pointer. Like the default profile, it
        // must exist before the field assignments below.
        EventSchedule localSchedule = new EventSchedule(VidyoRoomPropertiesGetscheduleNative(objPtr));
        // Fields are assigned only after every list and nested object has been read. An exception
        // while reading therefore leaves no field half-filled from this native object.
        administrators = localAdministrators;
        // String properties are copied straight from UTF-8 pointers owned by the native object.
        // These pointers are not freed here.
        calendarInviteBody = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetcalendarInviteBodyNative(objPtr));
        calendarInviteHTMLBody = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetcalendarInviteHTMLBodyNative(objPtr));
        calendarInviteSubject = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetcalendarInviteSubjectNative(objPtr));
        creationTime = VidyoRoomPropertiesGetcreationTimeNative(objPtr);
        defaultProfile = localDefaultProfile;
        description = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetdescriptionNative(objPtr));
        designatedPresenter = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetdesignatedPresenterNative(objPtr));
        hasCalendarInviteText = VidyoRoomPropertiesGethasCalendarInviteTextNative(objPtr);
        hasModeratorPin = VidyoRoomPropertiesGethasModeratorPinNative(objPtr);
        hasPassword = VidyoRoomPropertiesGethasPasswordNative(objPtr);
        isBroadcastingEnabled = VidyoRoomPropertiesGetisBroadcastingEnabledNative(objPtr);
        isLoggingEnabled = VidyoRoomPropertiesGetisLoggingEnabledNative(objPtr);
        isLoggingPaused = VidyoRoomPropertiesGetisLoggingPausedNative(objPtr);
        isLoggingSupported = VidyoRoomPropertiesGetisLoggingSupportedNative(objPtr);
        isMembersOnly = VidyoRoomPropertiesGetisMembersOnlyNative(objPtr);
        isModerated = VidyoRoomPropertiesGetisModeratedNative(objPtr);
        isPasswordProtected = VidyoRoomPropertiesGetisPasswordProtectedNative(objPtr);
        isPeertoPeerCallWithLegacy = VidyoRoomPropertiesGetisPeertoPeerCallWithLegacyNative(objPtr);
        isPublic = VidyoRoomPropertiesGetisPublicNative(objPtr);
        isRoleChangeAllowed = VidyoRoomPropertiesGetisRoleChangeAllowedNative(objPtr);
        isSecure = VidyoRoomPropertiesGetisSecureNative(objPtr);
        isWaitingRoomEnabled = VidyoRoomPropertiesGetisWaitingRoomEnabledNative(objPtr);
        language = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetlanguageNative(objPtr));
        loggingLocation = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetloggingLocationNative(objPtr));
        maxParticipants = VidyoRoomPropertiesGetmaxParticipantsNative(objPtr);
        members = localMembers;
        moderatorUrl = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetmoderatorUrlNative(objPtr));
        moderators = localModerators;
        name = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetnameNative(objPtr));
        outcasts = localOutcasts;
        owners = localOwners;
        participantProfiles = localParticipantProfiles;
        password = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetpasswordNative(objPtr));
        schedule = localSchedule;
        webLink = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomPropertiesGetwebLinkNative(objPtr));
        // The temporary pointer blocks are released only after their contents have been copied
        // into managed lists. Freeing earlier would leave the loops reading released memory. Each
        // block is freed together with the count it was returned with.
        VidyoRoomPropertiesFreeparticipantProfilesArrayNative(localParticipantProfilesArray, localParticipantProfilesArrayCount);
        VidyoRoomPropertiesFreeownersArrayNative(localOwnersArray, localOwnersArrayCount);
        VidyoRoomPropertiesFreeoutcastsArrayNative(localOutcastsArray, localOutcastsArrayCount);
        VidyoRoomPropertiesFreemoderatorsArrayNative(localModeratorsArray, localModeratorsArrayCount);
        VidyoRoomPropertiesFreemembersArrayNative(localMembersArray, localMembersArrayCount);
        VidyoRoomPropertiesFreeadministratorsArrayNative(localAdministratorsArray, localAdministratorsArrayCount);
      }
      /// <summary>
      /// Destroys the native object created in the constructor. Nothing else here releases it, so
      /// its lifetime follows garbage collection.
      /// </summary>
      ~RoomProperties() { VidyoRoomPropertiesDestructNative(objPtr); }
      /// <summary>
      /// Writes every managed field back into the native object and returns that same pointer. The
      /// pointer still belongs to this instance and is destroyed by its finalizer, so callers must
      /// not destroy it or use it after this object is collected.
      /// </summary>
      public IntPtr GetObjectPtr()
      {
        // Each list gets a block of count * pointer size bytes. For example, 3 administrators with
        // 8-byte pointers need 24 bytes, and an empty list requests 0 bytes. The list fields must
        // be non-null, or Count throws before anything is allocated.
        IntPtr administratorsArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (administrators.Count));
        int administratorsArrayIndex = 0;
        // A null managed string is sent as an empty string, so the native setter always receives a
        // valid UTF-8 buffer.
        IntPtr calendarInviteBodyNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(calendarInviteBody == null ? string.Empty : calendarInviteBody);
        IntPtr calendarInviteHTMLBodyNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(calendarInviteHTMLBody == null ? string.Empty : calendarInviteHTMLBody);
        IntPtr calendarInviteSubjectNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(calendarInviteSubject == null ? string.Empty : calendarInviteSubject);
        IntPtr descriptionNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(description == null ? string.Empty : description);
        IntPtr designatedPresenterNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(designatedPresenter == null ? string.Empty : designatedPresenter);
        IntPtr languageNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(language == null ? string.Empty : language);
        IntPtr loggingLocationNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(loggingLocation == null ? string.Empty : loggingLocation);
        // The members block is allocated in the same way. It is filled later by the loop over
        // members.
        IntPtr membersArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (members.Count));
        int membersArrayIndex = 0;
        IntPtr moderatorUrlNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(moderatorUrl == null ? string.Empty : moderatorUrl);
        IntPtr moderatorsArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (moderators.Count));
        int moderatorsArrayIndex = 0;
        IntPtr nameNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(name == null ? string.Empty : name);
        IntPtr outcastsArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (outcasts.Count));
        int outcastsArrayIndex = 0;
        IntPtr ownersArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (owners.Count));
        int ownersArrayIndex = 0;
        // The profiles block holds native profile pointers taken from each profile's GetObjectPtr.
        // Those pointers stay owned by the profile objects, so the later frees release only this
        // block and not its elements.
        IntPtr participantProfilesArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * (participantProfiles.Count));
        int participantProfilesArrayIndex = 0;
        IntPtr passwordNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(password == null ? string.Empty : password);
        IntPtr webLinkNative = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(webLink == null ? string.Empty : webLink);
        // Each string is converted to its own UTF-8 buffer, and its pointer is written into slot
        // i. Null entries become empty strings, so no slot is left as a null pointer.
        foreach (string administrator in administrators)
        {
          Marshal.WriteIntPtr(administratorsArray, administratorsArrayIndex * Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(administrator == null ? string.Empty : administrator));
          // After the loop, the index equals the number of slots written. That number is passed as
          // the length to the native setter.
          administratorsArrayIndex++;
        }
        foreach (string member in members)
        {
          Marshal.WriteIntPtr(membersArray, membersArrayIndex * Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(member == null ? string.Empty : member));
          membersArrayIndex++;
        }
        foreach (string moderator in moderators)
        {
          Marshal.WriteIntPtr(moderatorsArray, moderatorsArrayIndex * Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(moderator == null ? string.Empty : moderator));
          moderatorsArrayIndex++;
        }
        foreach (string outcast in outcasts)
        {
          Marshal.WriteIntPtr(outcastsArray, outcastsArrayIndex * Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(outcast == null ? string.Empty : outcast));
          outcastsArrayIndex++;
        }
        foreach (string owner in owners)
        {
          Marshal.WriteIntPtr(ownersArray, ownersArrayIndex * Marshal.SizeOf(typeof(IntPtr)), MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(owner == null ? string.Empty : owner));
          ownersArrayIndex++;
        }
        // Each profile's GetObjectPtr first pushes that profile's own fields into native memory.
        // Only then is its pointer stored in the block.
        foreach (Room.RoomParticipantProfile participantProfile in participantProfiles)
        {
          Marshal.WriteIntPtr(participantProfilesArray, participantProfilesArrayIndex * Marshal.SizeOf(typeof(IntPtr)), participantProfile.GetObjectPtr());
          participantProfilesArrayIndex++;
        }
        // All setters run after every buffer has been built. Each setter receives the block and
        // its filled length, never the raw list count.
        VidyoRoomPropertiesSetadministratorsNative(objPtr, administratorsArray, administratorsArrayIndex);
        VidyoRoomPropertiesSetcalendarInviteBodyNative(objPtr, calendarInviteBodyNative);
        VidyoRoomPropertiesSetcalendarInviteHTMLBodyNative(objPtr, calendarInviteHTMLBodyNative);
        VidyoRoomPropertiesSetcalendarInviteSubjectNative(objPtr, calendarInviteSubjectNative);
        VidyoRoomPropertiesSetcreationTimeNative(objPtr, creationTime);
        // defaultProfile and schedule must be non-null. Their GetObjectPtr results are passed in
        // while both wrappers stay alive.
        VidyoRoomPropertiesSetdefaultProfileNative(objPtr, defaultProfile.GetObjectPtr());
        VidyoRoomPropertiesSetdescriptionNative(objPtr, descriptionNative);
        VidyoRoomPropertiesSetdesignatedPresenterNative(objPtr, designatedPresenterNative);
        VidyoRoomPropertiesSethasCalendarInviteTextNative(objPtr, hasCalendarInviteText);
        VidyoRoomPropertiesSethasModeratorPinNative(objPtr, hasModeratorPin);
        VidyoRoomPropertiesSethasPasswordNative(objPtr, hasPassword);
        VidyoRoomPropertiesSetisBroadcastingEnabledNative(objPtr, isBroadcastingEnabled);
        VidyoRoomPropertiesSetisLoggingEnabledNative(objPtr, isLoggingEnabled);
        VidyoRoomPropertiesSetisLoggingPausedNative(objPtr, isLoggingPaused);
        VidyoRoomPropertiesSetisLoggingSupportedNative(objPtr, isLoggingSupported);
        VidyoRoomPropertiesSetisMembersOnlyNative(objPtr, isMembersOnly);
        VidyoRoomPropertiesSetisModeratedNative(objPtr, isModerated);
        VidyoRoomPropertiesSetisPasswordProtectedNative(objPtr, isPasswordProtected);
        VidyoRoomPropertiesSetisPeertoPeerCallWithLegacyNative(objPtr, isPeertoPeerCallWithLegacy);
        VidyoRoomPropertiesSetisPublicNative(objPtr, isPublic);
        VidyoRoomPropertiesSetisRoleChangeAllowedNative(objPtr, isRoleChangeAllowed);
        VidyoRoomPropertiesSetisSecureNative(objPtr, isSecure);
        VidyoRoomPropertiesSetisWaitingRoomEnabledNative(objPtr, isWaitingRoomEnabled);
        VidyoRoomPropertiesSetlanguageNative(objPtr, languageNative);
        VidyoRoomPropertiesSetloggingLocationNative(objPtr, loggingLocationNative);
        VidyoRoomPropertiesSetmaxParticipantsNative(objPtr, maxParticipants);
        VidyoRoomPropertiesSetmembersNative(objPtr, membersArray, membersArrayIndex);
        VidyoRoomPropertiesSetmoderatorUrlNative(objPtr, moderatorUrlNative);
        VidyoRoomPropertiesSetmoderatorsNative(objPtr, moderatorsArray, moderatorsArrayIndex);
        VidyoRoomPropertiesSetnameNative(objPtr, nameNative);
        VidyoRoomPropertiesSetoutcastsNative(objPtr, outcastsArray, outcastsArrayIndex);
        VidyoRoomPropertiesSetownersNative(objPtr, ownersArray, ownersArrayIndex);
        VidyoRoomPropertiesSetparticipantProfilesNative(objPtr, participantProfilesArray, participantProfilesArrayIndex);
        VidyoRoomPropertiesSetpasswordNative(objPtr, passwordNative);
        VidyoRoomPropertiesSetscheduleNative(objPtr, schedule.GetObjectPtr());
        VidyoRoomPropertiesSetwebLinkNative(objPtr, webLinkNative);
        // The per-element string buffers are freed right after the setters return. This relies on
        // the native setters keeping their own copies and not holding on to these pointers.
        for (int i = 0; i < administratorsArrayIndex; ++i)
        {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(administratorsArray + i * Marshal.SizeOf(typeof(IntPtr))));
        }
        for (int i = 0; i < membersArrayIndex; ++i)
        {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(membersArray + i * Marshal.SizeOf(typeof(IntPtr))));
        }
        for (int i = 0; i < moderatorsArrayIndex; ++i)
        {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(moderatorsArray + i * Marshal.SizeOf(typeof(IntPtr))));
        }
        for (int i = 0; i < outcastsArrayIndex; ++i)
        {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(outcastsArray + i * Marshal.SizeOf(typeof(IntPtr))));
        }
        for (int i = 0; i < ownersArrayIndex; ++i)
        {
          Marshal.FreeHGlobal(Marshal.ReadIntPtr(ownersArray + i * Marshal.SizeOf(typeof(IntPtr))));
        }
        // Single-string buffers and the pointer blocks themselves are freed last. The blocks are
        // freed after their element strings, because the element pointers are read from the
        // blocks.
        Marshal.FreeHGlobal(webLinkNative);
        Marshal.FreeHGlobal(passwordNative);
        Marshal.FreeHGlobal(participantProfilesArray);
        Marshal.FreeHGlobal(ownersArray);
        Marshal.FreeHGlobal(outcastsArray);
        Marshal.FreeHGlobal(nameNative);
        Marshal.FreeHGlobal(moderatorsArray);
        Marshal.FreeHGlobal(moderatorUrlNative);
        Marshal.FreeHGlobal(membersArray);
        Marshal.FreeHGlobal(loggingLocationNative);
        Marshal.FreeHGlobal(languageNative);
        Marshal.FreeHGlobal(designatedPresenterNative);
        Marshal.FreeHGlobal(descriptionNative);
        Marshal.FreeHGlobal(calendarInviteSubjectNative);
        Marshal.FreeHGlobal(calendarInviteHTMLBodyNative);
        Marshal.FreeHGlobal(calendarInviteBodyNative);
        Marshal.FreeHGlobal(administratorsArray);
        // The same native pointer created in the constructor is returned. Repeated calls rewrite
        // it in place and do not allocate a new object.
        return objPtr;
      }
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IAcceptIncoming
    {
      /// <summary>
      /// Called when the a call is entered via the Room.AcceptIncoming method.
      /// </summary> 
      /// <param name="result">Describes the outcome of the enter request.</param>
      void OnIncomingEntered(RoomEnterResult result);
      /// <summary>
      /// Called when a call is exited via the Room.RejectIncoming method.
      /// </summary> 
      /// <param name="reason">Describes the reason for the exit.</param>
      void OnIncomingExited(RoomExitReason reason);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IAcquireMediaRoute
    {
      /// <summary>
      /// Called when the transmit and/or receive route for this connection are acquired.
      /// </summary> 
      void OnMediaRouteAcquired();
      /// <summary>
      /// Called when the transmit and/or receive route for this connection are not acquired.
      /// </summary> 
      /// <param name="reason">Describes the reason for the route failure.</param>
      void OnMediaRouteAcquireFailed(RoomMediaFailReason reason);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IDelete
    {
      /// <summary>
      /// Called when a room is deleted via the roomService or directService.DeleteRoomWithRoomKey method.
      /// </summary> 
      /// <param name="result">Describes the outcome of the room delete request.</param>
      void OnDeleteResult(RoomDeleteResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IEnableMedia
    {
      /// <summary>
      /// Called when the connection to a media server has been successfully established.
      /// </summary> 
      void OnMediaEnabled();
      /// <summary>
      /// Called when a connection to a media server cannot be established.
      /// </summary> 
      /// <param name="reason">Describes the reason for the failure.</param>
      void OnMediaFailed(RoomMediaFailReason reason);
      /// <summary>
      /// Called when a connection to a media server has been severed.
      /// </summary> 
      /// <param name="reason">Describes the reason for the disabling of the connection.</param>
      void OnMediaDisabled(RoomMediaDisableReason reason);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IEnter
    {
      /// <summary>
      /// Called when a room has been successfully entered via the Room.Enter method.
      /// </summary> 
      /// <param name="result">Describes the outcome of the enter request.</param>
      void OnEntered(RoomEnterResult result);
      /// <summary>
      /// Called when a room is exited.
      /// </summary> 
      /// <param name="reason">Describes the reason for the exit.</param>
      void OnExited(RoomExitReason reason);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetHistory
    {
      /// <summary>
      /// Called when message history has been received with a call to Room.GetHistory call.
      /// </summary> 
      /// <param name="records">A list of records matching the search criteria.</param>
      /// <param name="historySize">The size of the table that was searched.</param>
      /// <param name="result">Describes the outcome of the message search.</param>
      void OnGetHistoryResults(List<ChatMessage> records, long historySize, RoomSearchResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetRoomProperties
    {
      /// <summary>
      /// Called when the request to get room properties has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to get room properties.</param>
      /// <param name="roomProperties">The room properties.</param>
      void OnGetRoomPropertiesResult(RoomGetPropertiesResult result, RoomProperties roomProperties);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalCameras
    {
      /// <summary>
      /// Receives the cameras currently selected for the local endpoint once the asynchronous query
      /// finishes.
      /// </summary>
      void OnGetSelectedLocalCamerasComplete(List<LocalCamera> cameras);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalMicrophones
    {
      /// <summary>
      /// Receives the microphones currently selected for the local endpoint once the asynchronous
      /// query finishes.
      /// </summary>
      void OnGetSelectedLocalMicrophonesComplete(List<LocalMicrophone> microphones);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalMonitors
    {
      /// <summary>
      /// Receives the monitors currently selected for the local endpoint once the asynchronous
      /// query finishes.
      /// </summary>
      void OnGetSelectedLocalMonitorsComplete(List<LocalMonitor> monitors);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalRenderers
    {
      /// <summary>
      /// Receives the renderers currently selected for the local endpoint once the asynchronous
      /// query finishes.
      /// </summary>
      void OnGetSelectedLocalRenderersComplete(List<LocalRenderer> renderers);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalSpeakers
    {
      /// <summary>
      /// Receives the speakers currently selected for the local endpoint once the asynchronous
      /// query finishes.
      /// </summary>
      void OnGetSelectedLocalSpeakersComplete(List<LocalSpeaker> speakers);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IGetSelectedLocalWindowShares
    {
      /// <summary>
      /// Receives the window shares currently selected for the local endpoint once the asynchronous
      /// query finishes.
      /// </summary>
      void OnGetSelectedLocalWindowSharesComplete(List<LocalWindowShare> windowShares);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IInvite
    {
      ///<summary>
      /// Response to an Invite request. 
      ///</summary>
      ///<param name="inviteeId">The id of the person who was invited.</param>
      ///<param name="result">Describes the outcome of the invite request.</param>
      void OnInviteResult(String inviteeId, RoomInviteResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface ILockRoom
    {
      /// <summary>
      /// Called when the RoomService.LockRoom method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room property.</param>
      void OnLockRoomResult(RoomSetPropertiesResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IMessageSearch
    {
      /// <summary>
      /// Called when message search results have been received with a call to Room.Search call.
      /// </summary> 
      /// <param name="searchText">The text used to search for matching records.</param>
      /// <param name="records">A list of records matching the search criteria.</param>
      /// <param name="result">Describes the outcome of the message search.</param>
      void OnMessageSearchResults(String searchText, List<ChatMessage> records, RoomSearchResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IPauseRecording
    {
      /// <summary>
      /// Called when the RoomService.StopRecordingService method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room property.</param>
      void OnRecordingServicePauseResult(RoomSetPropertiesResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface IRaiseHand
    {
      /// <summary>
      /// Called when the RaiseHandResponse response message has been received from the Portal mode virtual room.
      /// </summary> 
      /// <param name="handState">Describes the outcome of the hand raise request.</param>
      void OnRaiseHandResponse(Participant.ParticipantHandState handState);
    }
    /// <summary>
    /// Listener interface for participation in conference mode change notifications.
    /// </summary>
    public interface IRegisterConferenceModeEventListener
    {
      /// <summary>
      /// Called when the conference mode changes.
      /// </summary> 
      /// <param name="mode">The new conference mode.</param>
      void OnConferenceModeChanged(RoomConferenceMode mode);
    }
    /// <summary>
    /// Listener interface for participation in connection properties change notifications.
    /// </summary>
    public interface IRegisterConnectionPropertiesEventListener
    {
      /// <summary>
      /// Called when the connection properties change.
      /// </summary> 
      /// <param name="connectionProperties">Describes the new connection properties.</param>
      void OnConnectionPropertiesChanged(RoomConnectionProperties connectionProperties);
    }
    /// <summary>
    /// Listener interface for participation in conference host change notifications.
    /// </summary>
    public interface IRegisterHostEventListener
    {
      /// <summary>
      /// Called when the conference host is changed.
      /// </summary> 
      /// <param name="host">The new conference host.</param>
      /// <param name="hostState">State of the new conference host.</param>
      void OnConferenceHostStatusChanged(Participant host, RoomConferenceHostState hostState);
    }
    /// <summary>
    /// Listener interface for participation in room lecture mode notifications.
    /// </summary>
    public interface IRegisterLectureModeEventListener
    {
      /// <summary>
      /// Called when the stage presenter is changed.
      /// </summary> 
      /// <param name="participant">The new stage presenter.</param>
      void OnPresenterChanged(Participant participant);
      /// <summary>
      /// Called when the lecture mode room hand raise notification is received.
      /// </summary>
      /// <param name="participant">The raised hand participants.</param>
      void OnHandRaised(List<Participant> participant);
    }
    /// <summary>
    /// Listener interface for participation in chat message notifications.
    /// </summary>
    public interface IRegisterMessageEventListener
    {
      /// <summary>
      /// Called when the chat message is received.
      /// </summary> 
      /// <param name="participant">The participant that sent the chat message.</param>
      /// <param name="chatMessage">Contents of the chat message that has been sent.</param>
      void OnMessageReceived(Participant participant, ChatMessage chatMessage);
      /// <summary>
      /// Called when a previously sent chat message has been received by the remote participant
      /// </summary>
      /// <param name="chatMessage">Contents and status of the chat message that has been sent.</param>
      void OnMessageAcknowledged(ChatMessage chatMessage);
      /// <summary>
      /// Called when a chat message has been read by a remote participant.
      /// </summary>
      /// <param name="participant">The remote participant that read the chat message.</param>
      /// <param name="messageId">The message identifier of the chat message.</param>
      void OnMessageRead(Participant participant, long messageId);
      /// <summary>
      /// Called when a participant sends a message typing indication.
      /// </summary>
      /// <param name="participant">The participant which is sending typing indication.</param>
      /// <param name="typingIndication">Chat message indication to indicate what participant is doing regarding message.</param>
      void OnMessageTypingIndication(Participant participant, ChatMessage.ChatMessageTypingIndication typingIndication);
    }
    /// <summary>
    /// Listener interface for participation in moderation command notifications.
    /// </summary>
    public interface IRegisterModerationCommandEventListener
    {
      /// <summary>
      /// Called when the a moderation event is received.
      /// </summary> 
      /// <param name="deviceType">The device type to which the moderation event applies.</param>
      /// <param name="moderationType">The moderation type of the event which was received.</param>
      /// <param name="state">The current state of the device type (mute, on hold, etc).</param>
      void OnModerationCommandReceived(Device.DeviceType deviceType, RoomModerationType moderationType, bool state);
    }
    /// <summary>
    /// Listener interface for participation in moderation result notifications.
    /// </summary>
    public interface IRegisterModerationResultEventListener
    {
      /// <summary>
      /// Called when the room administrator moderation offender is received. 
      /// Scope of this notification is applicable only to administrators.
      /// </summary> 
      /// <param name="participant">The participant on whom the administrator moderated.</param>
      /// <param name="result">The result of the moderation command.</param>
      /// <param name="actionType">The moderation action.</param>
      /// <param name="requestId">The request id.</param>
      void OnModerationResult(Participant participant, RoomModerationResult result, RoomModerationActionType actionType, String requestId);
    }
    /// <summary>
    /// Listener interface for participation in room participant notifications.
    /// </summary>
    public interface IRegisterParticipantEventListener
    {
      /// <summary>
      /// Called when a participant enters the room.
      /// </summary> 
      /// <param name="participant">The participant who joined the room.</param>
      void OnParticipantJoined(Participant participant);
      /// <summary>
      /// Called when a participant leaves the room.
      /// </summary> 
      /// <param name="participant">The participant that left the room.</param>
      void OnParticipantLeft(Participant participant);
      /// <summary>
      /// This notification is deprecated. Please do not use it in your code and we recommend moving your code over to using the OnLoudestParticipantChanged API.
      /// </summary>
      void OnDynamicParticipantChanged(List<Participant> selectedParticipants);
      /// <summary>
      /// This notification is used to notify library consumers of the current loudest speaker in the room.
      /// </summary>
      /// <param name="participant">The current loudest participants.</param>
      /// <param name="isAudioOnly">true if the participant is audio only. False otherwise.</param>
      /// <param name="isStatic">true if this participant is the only person in the room and you have set setting SetHideSelfWhenAlone to false.</param>
      void OnLoudestParticipantChanged(Participant participant, bool isAudioOnly, bool isStatic);
    }
    /// <summary>
    /// This notification is used to notify library consumers of events that are specific to android.
    /// </summary>
    public interface IRegisterPipEventListener
    {
      /// <summary>
      /// Called when the location or size of the pip view changes.
      /// </summary>
      /// <param name="x">top left x coordinate of the pip view.</param>
      /// <param name="y">top left y coordinate of the pip view.</param>
      /// <param name="width">width of the pip view.</param>
      /// <param name="height">height of the pip view.</param>
      /// <param name="isExpanded">true if pip is expanded.</param>
      void OnPipLocationChanged(int x, int y, uint width, uint height, bool isExpanded);
    }
    /// <summary>
    /// Listener interfaces for achieving recorder status notifications.
    /// </summary>
    public interface IRegisterRecorderInCallEventListener
    {
      /// <summary>
      /// Called when the recorder is in the conference. When a recording service is in the conference the attribute attributeNameStreamId will 
      /// be present on a valid stream using the Device.IRegisterStreamAttributesListener.
      /// </summary>
      /// <param name="hasRecorder">whether the recorder is in a call.</param>
      /// <param name="isPaused">whether the recorder is paused.</param>
      void RecorderInCall(bool hasRecorder, bool isPaused);
    }
    /// <summary>
    /// Listener interface for participation in resource changes.
    /// </summary>
    public interface IRegisterResourceManagerEventListener
    {
      /// <summary>
      /// Called when the available CPU or bandwidth changes.
      /// </summary> 
      /// <param name="cpuEncode">Describes the percent of available encode CPU.</param>
      /// <param name="cpuDecode">Describes the percent of available decode CPU.</param>
      /// <param name="bandwidthSend">Describes the kbps of available send bandwidth.</param>
      /// <param name="bandwidthReceive">Describes the kbps of available receive bandwidth.</param>
      void OnAvailableResourcesChanged(uint cpuEncode, uint cpuDecode, uint bandwidthSend, uint bandwidthReceive);
      /// <summary>
      /// DEPRECATED
      /// </summary> 
      /// <param name="maxRemoteSources">DEPRECATED</param>
      void OnMaxRemoteSourcesChanged(uint maxRemoteSources);
    }
    /// <summary>
    /// Listener interface for room properties notifications.
    /// </summary>
    public interface IRegisterRoomPropertiesEventListener
    {
      /// <summary>
      /// Called when the room properties change.
      /// </summary>
      /// <param name="roomProperties">The new room properties.</param>
      void OnRoomPropertiesChanged(RoomProperties roomProperties);
    }
    /// <summary>
    /// Listener interface for room subject change notifications.
    /// </summary>
    public interface IRegisterSubjectEventListener
    {
      /// <summary>
      /// Called when the room subject change notification is received.
      /// </summary>
      /// <param name="subject">The room subject.</param>
      void OnSetSubject(String subject);
    }
    /// <summary>
    /// Listener interface for participation in unprocessed audio change notifications.
    /// </summary>
    public interface IRegisterUnprocessedAudioEventListener
    {
      /// <summary>
        /// Called when the local client's platform support for unprocessed audio changes.
      /// </summary> 
      /// <param name="supported">true if the platform supports unprocessed audio.</param>
      void OnUnprocessedAudioSupportChanged(bool supported);
      /// <summary>
      /// Called when unprocessed audio is started or stopped.
      /// </summary> 
      /// <param name="started">true if unprocessed audio has started.</param>
      void OnUnprocessedAudioStarted(bool started);
    }
    /// <summary>
    /// Listener interface for request PIN removal.
    /// </summary>
    public interface IRemoveRoomPIN
    {
      /// <summary>
      /// Called when the RoomService.RemoveRoomPin method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to remove a room PIN.</param>
      void OnRemoveRoomPINResult(RoomSetPropertiesResult result);
    }
    /// <summary>
    /// Listener interface for request role change.
    /// </summary>
    public interface IRequestRoleChange
    {
      /// <summary>
      /// Called when the RoomService.RequestRoleChange method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to change a room role.</param>
      /// <param name="requestId">The request id uniquely identifies each role change request.</param>
      void OnRequestRoleChangeResult(RoomRequestRoleChangeResult result, String requestId);
    }
    /// <summary>
    /// Listener interface for request to resume recording.
    /// </summary>
    public interface IResumeRecording
    {
      /// <summary>
      /// Called when the RoomService.StartRecordingService method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room property.</param>
      void OnRecordingServiceResumeResult(RoomSetPropertiesResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface ISetDefaultProfile
    {
      /// <summary>
      /// Called when the request to set room default profile has completed.
      /// </summary>
      /// <param name="result">Describes the outcome of the request to get room properties.</param>
      void OnSetRoomPropertyResult(RoomSetPropertiesResult result);
    }
    /// <summary>
    /// Listener interface for set favorite.
    /// </summary>
    public interface ISetFavorite
    {
      /// <summary>
      /// Called when the request to set favorite room has completed.
      /// </summary> 
      /// <param name="isFavorite">is the the favority for the room.</param>
      /// <param name="result">Describes the outcome of the request to set favorite room.</param>
      void OnSetFavoriteResult(bool isFavorite, RoomSetFavoriteResult result); 
    }
    /// <summary>
    /// Listener interface for request PIN set.
    /// </summary>
    public interface ISetRoomPIN
    {
      /// <summary>
      /// Called when the RoomService.SetRoomPin method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room PIN.</param>
      void OnSetRoomPINResult(RoomSetPropertiesResult result);
    }
    // Listener interfaces to be implemented by library consumers.
    public interface ISetRoomProperties
    {
      /// <summary>
      /// Called when the RoomService.SetRoomProperties method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set room properties.</param>
      void OnSetRoomPropertiesResult(RoomSetPropertiesResult result);
    }
    /// <summary>
    /// Listener interface for start of with the recording service.
    /// </summary>
    public interface IStartRecording
    {
      /// <summary>
      /// Called when the RoomService.StartRecordingService method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room property.</param>
      void OnRecordingServiceStartResult(RoomSetPropertiesResult result);
    }
    /// <summary>
    /// Listener interface for stop the recording service.
    /// </summary>
    public interface IStopRecording
    {
      /// <summary>
      /// Called when the RoomService.StopRecordingService* method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to set a room property.</param>
      void OnRecordingServiceStopResult(RoomSetPropertiesResult result);
    }
    /// <summary>
    /// Listener interface for request Room unlock.
    /// </summary>
    public interface IUnlockRoom
    {
      /// <summary>
      /// Called when the RoomService.UnlockRoom method has completed.
      /// </summary> 
      /// <param name="result">Describes the outcome of the request to unlock the room property.</param>
      void OnUnlockRoomResult(RoomSetPropertiesResult result);
    }
    // Delegates to be provided to Vidyo.Client to complete native implementation of listener interfaces.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnAvailableResourcesChanged(IntPtr room, uint cpuEncode, uint cpuDecode, uint bandwidthSend, uint bandwidthReceive);
    /// <summary>
    /// Every callback delegate uses the Cdecl convention so its stack handling matches the native
    /// caller. A delegate instance passed to native code must stay referenced from managed code for
    /// as long as it is registered. Otherwise the garbage collector can collect it while native
    /// code still calls it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnConferenceHostStatusChanged(IntPtr r, IntPtr host, RoomConferenceHostState hostState);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnConferenceModeChanged(IntPtr r, RoomConferenceMode mode);
    /// <summary>
    /// connectionProperties arrives as a raw native pointer. It must be wrapped before it reaches
    /// IRegisterConnectionPropertiesEventListener.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnConnectionPropertiesChanged(IntPtr r, IntPtr connectionProperties);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnDeleteResult(IntPtr room, RoomDeleteResult result);
    /// <summary>
    /// selectedParticipants is a native collection pointer, not a managed list. It is turned into
    /// the List&lt;Participant&gt; that the listener interface expects.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnDynamicParticipantChanged(IntPtr room, IntPtr selectedParticipants);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnEntered(IntPtr room, RoomEnterResult result);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnExited(IntPtr room, RoomExitReason reason);
    /// <summary>
    /// records is a native pointer that becomes the List&lt;ChatMessage&gt; passed to IGetHistory.
    /// historySize is passed through as a 64-bit value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetHistoryResults(IntPtr room, IntPtr records, long historySize, RoomSearchResult result);
    /// <summary>
    /// roomProperties is a native pointer. Wrapping it with the RoomProperties constructor copies
    /// it, so the listener's object does not depend on the native one outliving the callback.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetRoomPropertiesResult(IntPtr room, RoomGetPropertiesResult result, IntPtr roomProperties);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalCamerasComplete(IntPtr r, IntPtr cameras);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalMicrophonesComplete(IntPtr r, IntPtr microphones);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalMonitorsComplete(IntPtr r, IntPtr monitors);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalRenderersComplete(IntPtr r, IntPtr renderers);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalSpeakersComplete(IntPtr r, IntPtr speakers);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnGetSelectedLocalWindowSharesComplete(IntPtr r, IntPtr windowShares);
    /// <summary>
    /// participant is a native collection of participants, matching the List&lt;Participant&gt;
    /// parameter of OnHandRaised.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnHandRaised(IntPtr room, IntPtr participant);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnIncomingEntered(IntPtr room, RoomEnterResult result);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnIncomingExited(IntPtr room, RoomExitReason reason);
    /// <summary>
    /// inviteeId arrives as a pointer to a UTF-8 string and must be marshaled into the managed
    /// String that IInvite receives.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnInviteResult(IntPtr room, IntPtr inviteeId, RoomInviteResult result);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnLockRoomResult(IntPtr room, RoomSetPropertiesResult result);
    /// <summary>
    /// The two bool parameters use the default bool marshaling of the runtime. The native callback
    /// must pass values of the matching width.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnLoudestParticipantChanged(IntPtr room, IntPtr participant, bool isAudioOnly, bool isStatic);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMaxRemoteSourcesChanged(IntPtr room, uint maxRemoteSources);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMediaDisabled(IntPtr room, RoomMediaDisableReason reason);
    /// <summary>
    /// This callback has only the room pointer, with no result value. Only its arrival signals
    /// success.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMediaEnabled(IntPtr room);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMediaFailed(IntPtr room, RoomMediaFailReason reason);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMediaRouteAcquireFailed(IntPtr room, RoomMediaFailReason reason);
    /// <summary>
    /// As with media enabled, this callback has only the room pointer. Failure is reported
    /// separately through OnMediaRouteAcquireFailed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void OnMediaRouteAcquired(IntPtr room);
  }
}
