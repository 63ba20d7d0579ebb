/*
 * Bridges native room callbacks and native value objects into managed code. Each static callback
 * gets a native room pointer and recovers the managed Room from the GCHandle stored as that room's
 * user data, or wraps the pointer in a new Room when none is stored. It then converts any native
 * arguments and passes the event to the handler held in one of the Room's interface fields, doing
 * nothing when that field is null. Each nested value class owns one native object: its constructor
 * creates or copies that object and reads its values into public fields, GetObjectPtr writes the
 * fields back before returning the pointer, and the finalizer destructs it. The factory classes
 * build instances around a newly default-constructed native object.
 */
namespace VidyoClient {
	using System.Runtime.InteropServices;
	
	using System;

	public partial class Room : IDisposable
	{
		/// <summary>
		/// Handler references read by the static callbacks below. Each callback reads exactly one
		/// of these fields on the Room it resolves, so an event whose field is null is dropped
		/// without error. The two unprocessed-audio callbacks share one field.
		/// </summary>
		private IRegisterRecorderInCallEventListener _mIRegisterRecorderInCallEventListener;
		private IRegisterRoomPropertiesEventListener _mIRegisterRoomPropertiesEventListener;
		private IRegisterSubjectEventListener _mIRegisterSubjectEventListener;
		private IRegisterUnprocessedAudioEventListener _mIRegisterUnprocessedAudioEventListener;
		private IRequestRoleChange _mIRequestRoleChange;
		private ISetDefaultProfile _mISetDefaultProfile;
		private ISetFavorite _mISetFavorite;
		private ISetRoomPIN _mISetRoomPIN;
		private ISetRoomProperties _mISetRoomProperties;
		private IUnlockRoom _mIUnlockRoom;

		/// <summary>
		/// Returns the user-data pointer attached to a native room. Every callback here treats a
		/// nonzero result as a GCHandle to the managed Room and zero as meaning no managed Room is
		/// attached.
		/// </summary>
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomGetUserDataNative")]
		public static extern System.IntPtr VidyoRoomGetUserDataNative (System.IntPtr obj);

		/// <summary>
		/// Turns the request identifier passed to the role-change callback into a C string pointer,
		/// which MarshalPtrToUtf8 then converts to a managed string.
		/// </summary>
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomOnRequestRoleChangeResultGetrequestIdCStr")]
		private static extern System.IntPtr VidyoRoomOnRequestRoleChangeResultGetrequestIdCStr (System.IntPtr requestId);

		/// <summary>
		/// Receives a role-change result from native code and forwards the result value and request
		/// identifier to the _mIRequestRoleChange handler of the resolved Room.
		/// </summary>
		private static void OnRequestRoleChangeResultDelegate (System.IntPtr room, Room.RoomRequestRoleChangeResult result, System.IntPtr requestId)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					// With no stored handle, a new Room wrapper is built around the pointer. It is
					// a different managed object from any Room reached through a stored handle, so
					// it carries its own handler fields.
					tempRoom = new Room (room);
				}
				else {
					// Casting the user-data pointer back to a GCHandle and reading Target yields
					// the Room whose handle was stored, so the handler fields set on that instance
					// are the ones consulted.
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			// The identifier is converted before the handler check, so this native call runs even
			// when no handler is set.
			System.IntPtr tempreq_requestId = VidyoRoomOnRequestRoleChangeResultGetrequestIdCStr (requestId);
			if (tempRoom._mIRequestRoleChange != null) {
				tempRoom._mIRequestRoleChange.OnRequestRoleChangeResult ( result,  (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(tempreq_requestId) );
			}
		}

		/// <summary>
		/// Delivers a room-properties change to the _mIRegisterRoomPropertiesEventListener handler
		/// as a managed RoomProperties object.
		/// </summary>
		private static void OnRoomPropertiesChangedDelegate (System.IntPtr room, System.IntPtr roomProperties)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			// The managed RoomProperties is built from the native pointer before the handler
			// check, so it is created whether or not anyone listens.
			Room.RoomProperties temproomProperties = new Room.RoomProperties(roomProperties);
			if (tempRoom._mIRegisterRoomPropertiesEventListener != null) {
				tempRoom._mIRegisterRoomPropertiesEventListener.OnRoomPropertiesChanged ( temproomProperties );
			}
		}

		/// <summary>
		/// Forwards the outcome of a favorite change, together with the favorite flag, to the
		/// _mISetFavorite handler.
		/// </summary>
		private static void OnSetFavoriteResultDelegate (System.IntPtr room, bool isFavorite, Room.RoomSetFavoriteResult result)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mISetFavorite != null) {
				tempRoom._mISetFavorite.OnSetFavoriteResult ( isFavorite, result );
			}
		}

		/// <summary>
		/// Forwards the result of a room PIN change to the _mISetRoomPIN handler.
		/// </summary>
		private static void OnSetRoomPINResultDelegate (System.IntPtr room, Room.RoomSetPropertiesResult result)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mISetRoomPIN != null) {
				tempRoom._mISetRoomPIN.OnSetRoomPINResult ( result );
			}
		}

		/// <summary>
		/// Forwards the result of a room-properties update to the _mISetRoomProperties handler.
		/// </summary>
		private static void OnSetRoomPropertiesResultDelegate (System.IntPtr room, Room.RoomSetPropertiesResult result)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mISetRoomProperties != null) {
				tempRoom._mISetRoomProperties.OnSetRoomPropertiesResult ( result );
			}
		}

		/// <summary>
		/// Forwards a single-property update result. It goes to the _mISetDefaultProfile handler,
		/// not to the handler used by OnSetRoomPropertiesResultDelegate, even though both results
		/// have the same type.
		/// </summary>
		private static void OnSetRoomPropertyResultDelegate (System.IntPtr room, Room.RoomSetPropertiesResult result)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mISetDefaultProfile != null) {
				tempRoom._mISetDefaultProfile.OnSetRoomPropertyResult ( result );
			}
		}

		/// <summary>
		/// Delivers a new room subject to the _mIRegisterSubjectEventListener handler.
		/// </summary>
		private static void OnSetSubjectDelegate (System.IntPtr room, System.IntPtr subject)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mIRegisterSubjectEventListener != null) {
				// The subject is converted from its native UTF-8 pointer only after the handler
				// check passes, so no string is built when nobody listens.
				tempRoom._mIRegisterSubjectEventListener.OnSetSubject ( (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(subject) );
			}
		}

		/// <summary>
		/// Forwards the result of an unlock request to the _mIUnlockRoom handler.
		/// </summary>
		private static void OnUnlockRoomResultDelegate (System.IntPtr room, Room.RoomSetPropertiesResult result)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mIUnlockRoom != null) {
				tempRoom._mIUnlockRoom.OnUnlockRoomResult ( result );
			}
		}

		/// <summary>
		/// Reports that unprocessed audio started or stopped. It shares its handler field with the
		/// support-changed callback below.
		/// </summary>
		private static void OnUnprocessedAudioStartedDelegate (System.IntPtr room, bool started)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mIRegisterUnprocessedAudioEventListener != null) {
				tempRoom._mIRegisterUnprocessedAudioEventListener.OnUnprocessedAudioStarted ( started );
			}
		}

		/// <summary>
		/// Reports a change in whether unprocessed audio is supported, through the same handler
		/// field as the started callback.
		/// </summary>
		private static void OnUnprocessedAudioSupportChangedDelegate (System.IntPtr room, bool supported)
		{
			Room tempRoom = null;
			if (room != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( room ) == System.IntPtr.Zero ) {
					tempRoom = new Room (room);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( room ) ).Target;
				}
			}
			if (tempRoom._mIRegisterUnprocessedAudioEventListener != null) {
				tempRoom._mIRegisterUnprocessedAudioEventListener.OnUnprocessedAudioSupportChanged ( supported );
			}
		}

		/// <summary>
		/// Reports recorder presence and pause state to the _mIRegisterRecorderInCallEventListener
		/// handler. The room pointer arrives as r but is resolved the same way as in the other
		/// callbacks.
		/// </summary>
		private static void RecorderInCallDelegate (System.IntPtr r, bool hasRecorder, bool isPaused)
		{
			Room tempRoom = null;
			if (r != System.IntPtr.Zero) {
				if ( VidyoRoomGetUserDataNative( r ) == System.IntPtr.Zero ) {
					tempRoom = new Room (r);
				}
				else {
					tempRoom = (Room)( ( GCHandle )VidyoRoomGetUserDataNative( r ) ).Target;
				}
			}
			if (tempRoom._mIRegisterRecorderInCallEventListener != null) {
				tempRoom._mIRegisterRecorderInCallEventListener.RecorderInCall ( hasRecorder, isPaused );
			}
		}

		/// <summary>
		/// Builds GenerationDiff wrappers around a new native object. Destroy has no body.
		/// </summary>
		public class GenerationDiffFactory {
			public static Room.GenerationDiff Create() 
			{
				// IntPtr.Zero makes the constructor default-construct a native object instead of
				// copying an existing one.
				return new Room.GenerationDiff(System.IntPtr.Zero);
			}

			public static void Destroy(Room.GenerationDiff obj)
			{
				
			}
		}

		/// <summary>
		/// Managed wrapper around one native generation-diff object, exposing its two indices and
		/// participant as public fields.
		/// </summary>
		public class GenerationDiff
		{
			/// <summary>
			/// Library name used by every native import in this nested class.
			/// </summary>
			private const string importLib = "libVidyoClient";
			/// <summary>
			/// Native object owned by this wrapper. It is set once in the constructor and passed to
			/// the destructor in the finalizer.
			/// </summary>
			private System.IntPtr objPtr;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffGetnewIndexNative")]
			private static extern System.Int32 VidyoGenerationDiffGetnewIndexNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffSetnewIndexNative")]
			private static extern void VidyoGenerationDiffSetnewIndexNative (System.IntPtr obj, System.Int32 newIndex);

			/// <summary>
			/// Managed copy of the native value. Changes to it reach the native object only when
			/// GetObjectPtr runs.
			/// </summary>
			public System.Int32 newIndex;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffGetoldIndexNative")]
			private static extern System.Int32 VidyoGenerationDiffGetoldIndexNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffSetoldIndexNative")]
			private static extern void VidyoGenerationDiffSetoldIndexNative (System.IntPtr obj, System.Int32 oldIndex);

			public System.Int32 oldIndex;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffGetparticipantNative")]
			private static extern System.IntPtr VidyoGenerationDiffGetparticipantNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffSetparticipantNative")]
			private static extern void VidyoGenerationDiffSetparticipantNative (System.IntPtr obj, System.IntPtr participant);

			/// <summary>
			/// Managed Participant wrapper resolved in the constructor, or null when the native
			/// object holds no participant.
			/// </summary>
			public VidyoClient.Participant participant;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffConstructCopyNative")]
			public static extern System.IntPtr VidyoGenerationDiffConstructCopyNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffConstructDefaultNative")]
			public static extern System.IntPtr VidyoGenerationDiffConstructDefaultNative ();

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoGenerationDiffDestructNative")]
			public static extern void VidyoGenerationDiffDestructNative (System.IntPtr obj);

			/// <summary>
			/// Writes every public field into the native object, then returns its pointer. Code
			/// that edits fields must call this again before handing the pointer to native code, or
			/// the native side keeps the old values.
			/// </summary>
			public System.IntPtr GetObjectPtr()
			{
				VidyoGenerationDiffSetnewIndexNative( objPtr , newIndex );
					VidyoGenerationDiffSetoldIndexNative( objPtr , oldIndex );
					// A null participant is sent as IntPtr.Zero. Otherwise the pointer from the
					// participant's own GetObjectPtr is stored.
					VidyoGenerationDiffSetparticipantNative( objPtr , ( participant == null ) ? System.IntPtr.Zero : participant.GetObjectPtr() );
				return objPtr;
			}

			/// <summary>
			/// For example, Create passes IntPtr.Zero and gets a default-constructed native object.
			/// A nonzero pointer goes to the native copy constructor, and objPtr holds the returned
			/// pointer, never the argument, so the finalizer only ever destructs what this wrapper
			/// obtained.
			/// </summary>
			public GenerationDiff (System.IntPtr obj)
			{
				if( obj == System.IntPtr.Zero ) {
				objPtr = VidyoGenerationDiffConstructDefaultNative();
			} else {
			objPtr = VidyoGenerationDiffConstructCopyNative( obj );
			}

					Participant temp_participant = null;
					// The participant is resolved the same way as rooms in the callbacks: if a
					// stored GCHandle exists, its Target is reused, otherwise a new Participant
					// wraps the pointer. The native getter is called again at each step rather
					// than cached.
					if ( VidyoGenerationDiffGetparticipantNative( objPtr ) != System.IntPtr.Zero ) {
						if ( Participant.VidyoParticipantGetUserDataNative( VidyoGenerationDiffGetparticipantNative( objPtr ) ) == System.IntPtr.Zero ) {
							temp_participant = new Participant ( VidyoGenerationDiffGetparticipantNative( objPtr ) );
						}
						else {
							temp_participant = (Participant)( ( GCHandle )Participant.VidyoParticipantGetUserDataNative( VidyoGenerationDiffGetparticipantNative( objPtr ) ) ).Target;
						}
					}

					// Fields are read only after objPtr is set, so they always reflect the object
					// just created or copied.
					newIndex = VidyoGenerationDiffGetnewIndexNative ( objPtr );
					oldIndex = VidyoGenerationDiffGetoldIndexNative ( objPtr );
					participant = temp_participant;
			}

			/// <summary>
			/// Destructs the native object when the garbage collector finalizes this wrapper. Any
			/// pointer returned earlier by GetObjectPtr should not be used after that, so the
			/// wrapper must stay reachable while native code holds its pointer.
			/// </summary>
			~GenerationDiff ()
			{
				VidyoGenerationDiffDestructNative( objPtr );
			}
		}

		/// <summary>
		/// Builds RoleAuthorization wrappers around a default-constructed native object. Destroy
		/// has no body.
		/// </summary>
		public class RoleAuthorizationFactory {
			public static Room.RoleAuthorization Create() 
			{
				return new Room.RoleAuthorization(System.IntPtr.Zero);
			}

			public static void Destroy(Room.RoleAuthorization obj)
			{
				
			}
		}

		/// <summary>
		/// Managed wrapper around one native role-authorization object, holding a passcode flag and
		/// the passcode string.
		/// </summary>
		public class RoleAuthorization
		{
			private const string importLib = "libVidyoClient";
			/// <summary>
			/// Native object created or copied by the constructor and destructed by the finalizer.
			/// </summary>
			private System.IntPtr objPtr;

			/// <summary>
			/// The native boolean result is marshalled as a single byte (UnmanagedType.I1).
			/// </summary>
			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationGethasPassCodeNative")]
			[return: MarshalAs(UnmanagedType.I1)]
			private static extern System.Boolean VidyoRoleAuthorizationGethasPassCodeNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationSethasPassCodeNative")]
			private static extern void VidyoRoleAuthorizationSethasPassCodeNative ( System.IntPtr obj, System.Boolean hasPassCode);

			public System.Boolean hasPassCode;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationGetpassCodeNative")]
			private static extern System.IntPtr VidyoRoleAuthorizationGetpassCodeNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationSetpassCodeNative")]
			private static extern void VidyoRoleAuthorizationSetpassCodeNative (System.IntPtr obj, System.IntPtr passCode);

			/// <summary>
			/// Managed copy of the native passcode, written back only through GetObjectPtr.
			/// </summary>
			public string passCode;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationConstructCopyNative")]
			public static extern System.IntPtr VidyoRoleAuthorizationConstructCopyNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationConstructDefaultNative")]
			public static extern System.IntPtr VidyoRoleAuthorizationConstructDefaultNative ();

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoleAuthorizationDestructNative")]
			public static extern void VidyoRoleAuthorizationDestructNative (System.IntPtr obj);

			/// <summary>
			/// Copies both fields into the native object and returns its pointer. The passcode
			/// crosses as a temporary UTF-8 buffer.
			/// </summary>
			public System.IntPtr GetObjectPtr()
			{
				// A null passCode is sent as an empty string, so the native setter never receives
				// a null buffer. For example, passCode = null with hasPassCode = true still stores
				// true and an empty string.
				System.IntPtr tempR_passCode = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(passCode != null ? passCode : string.Empty);
					VidyoRoleAuthorizationSethasPassCodeNative( objPtr , hasPassCode );
					VidyoRoleAuthorizationSetpassCodeNative( objPtr , tempR_passCode );
					// The temporary buffer is released right after the setter call, so it lives
					// only for the duration of that call.
					System.Runtime.InteropServices.Marshal.FreeHGlobal ( tempR_passCode );
				return objPtr;
			}

			/// <summary>
			/// Same create-or-copy rule as GenerationDiff: IntPtr.Zero default-constructs, and any
			/// other pointer is given to the native copy constructor.
			/// </summary>
			public RoleAuthorization (System.IntPtr obj)
			{
				if( obj == System.IntPtr.Zero ) {
				objPtr = VidyoRoleAuthorizationConstructDefaultNative();
			} else {
			objPtr = VidyoRoleAuthorizationConstructCopyNative( obj );
			}
					hasPassCode = VidyoRoleAuthorizationGethasPassCodeNative ( objPtr );
					// The passcode is read back as a UTF-8 string through MarshalPtrToUtf8 from
					// the pointer returned by the native getter.
					passCode = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoleAuthorizationGetpassCodeNative( objPtr ));
			}

			/// <summary>
			/// Destructs the owned native object on finalization.
			/// </summary>
			~RoleAuthorization ()
			{
				VidyoRoleAuthorizationDestructNative( objPtr );
			}
		}

		/// <summary>
		/// Builds RoomConnectionProperties wrappers around a default-constructed native object.
		/// Destroy has no body.
		/// </summary>
		public class RoomConnectionPropertiesFactory {
			public static Room.RoomConnectionProperties Create() 
			{
				return new Room.RoomConnectionProperties(System.IntPtr.Zero);
			}

			public static void Destroy(Room.RoomConnectionProperties obj)
			{
				
			}
		}

		/// <summary>
		/// Managed wrapper around one native connection-properties object: PIN flags, lock state,
		/// recording and webcasting states, and the room name.
		/// </summary>
		public class RoomConnectionProperties
		{
			private const string importLib = "libVidyoClient";
			/// <summary>
			/// Native object owned by this wrapper for its lifetime.
			/// </summary>
			private System.IntPtr objPtr;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGethasModeratorPinNative")]
			[return: MarshalAs(UnmanagedType.I1)]
			private static extern System.Boolean VidyoRoomConnectionPropertiesGethasModeratorPinNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSethasModeratorPinNative")]
			private static extern void VidyoRoomConnectionPropertiesSethasModeratorPinNative ( System.IntPtr obj, System.Boolean hasModeratorPin);

			public System.Boolean hasModeratorPin;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGethasRoomPinNative")]
			[return: MarshalAs(UnmanagedType.I1)]
			private static extern System.Boolean VidyoRoomConnectionPropertiesGethasRoomPinNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSethasRoomPinNative")]
			private static extern void VidyoRoomConnectionPropertiesSethasRoomPinNative ( System.IntPtr obj, System.Boolean hasRoomPin);

			public System.Boolean hasRoomPin;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGetisRoomLockedNative")]
			[return: MarshalAs(UnmanagedType.I1)]
			private static extern System.Boolean VidyoRoomConnectionPropertiesGetisRoomLockedNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSetisRoomLockedNative")]
			private static extern void VidyoRoomConnectionPropertiesSetisRoomLockedNative ( System.IntPtr obj, System.Boolean isRoomLocked);

			public System.Boolean isRoomLocked;

			/// <summary>
			/// Enum results are marshalled as four-byte integers (UnmanagedType.I4) and cast to the
			/// managed enum type.
			/// </summary>
			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGetrecordingStateNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomRecordingState VidyoRoomConnectionPropertiesGetrecordingStateNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSetrecordingStateNative")]
			private static extern void VidyoRoomConnectionPropertiesSetrecordingStateNative ( System.IntPtr obj, VidyoClient.Room.RoomRecordingState recordingState);

			public VidyoClient.Room.RoomRecordingState recordingState;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGetroomNameNative")]
			private static extern System.IntPtr VidyoRoomConnectionPropertiesGetroomNameNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSetroomNameNative")]
			private static extern void VidyoRoomConnectionPropertiesSetroomNameNative (System.IntPtr obj, System.IntPtr roomName);

			/// <summary>
			/// Room name, converted to and from UTF-8 at the native boundary.
			/// </summary>
			public string roomName;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesGetwebcastingStateNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomWebcastingState VidyoRoomConnectionPropertiesGetwebcastingStateNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesSetwebcastingStateNative")]
			private static extern void VidyoRoomConnectionPropertiesSetwebcastingStateNative ( System.IntPtr obj, VidyoClient.Room.RoomWebcastingState webcastingState);

			public VidyoClient.Room.RoomWebcastingState webcastingState;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesConstructCopyNative")]
			public static extern System.IntPtr VidyoRoomConnectionPropertiesConstructCopyNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesConstructDefaultNative")]
			public static extern System.IntPtr VidyoRoomConnectionPropertiesConstructDefaultNative ();

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomConnectionPropertiesDestructNative")]
			public static extern void VidyoRoomConnectionPropertiesDestructNative (System.IntPtr obj);

			/// <summary>
			/// Pushes all six fields into the native object in declaration order and returns its
			/// pointer.
			/// </summary>
			public System.IntPtr GetObjectPtr()
			{
				// The room name buffer is allocated before any setter runs and freed only after
				// all of them. A null roomName is sent as an empty string.
				System.IntPtr tempR_roomName = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(roomName != null ? roomName : string.Empty);
					VidyoRoomConnectionPropertiesSethasModeratorPinNative( objPtr , hasModeratorPin );
					VidyoRoomConnectionPropertiesSethasRoomPinNative( objPtr , hasRoomPin );
					VidyoRoomConnectionPropertiesSetisRoomLockedNative( objPtr , isRoomLocked );
					VidyoRoomConnectionPropertiesSetrecordingStateNative( objPtr , recordingState );
					VidyoRoomConnectionPropertiesSetroomNameNative( objPtr , tempR_roomName );
					VidyoRoomConnectionPropertiesSetwebcastingStateNative( objPtr , webcastingState );
					// Freed with Marshal.FreeHGlobal once the name setter has returned.
					System.Runtime.InteropServices.Marshal.FreeHGlobal ( tempR_roomName );
				return objPtr;
			}

			/// <summary>
			/// IntPtr.Zero default-constructs a native object. Otherwise the given pointer is
			/// copy-constructed, and every field is then read from the resulting objPtr.
			/// </summary>
			public RoomConnectionProperties (System.IntPtr obj)
			{
				if( obj == System.IntPtr.Zero ) {
				objPtr = VidyoRoomConnectionPropertiesConstructDefaultNative();
			} else {
			objPtr = VidyoRoomConnectionPropertiesConstructCopyNative( obj );
			}
					hasModeratorPin = VidyoRoomConnectionPropertiesGethasModeratorPinNative ( objPtr );
					hasRoomPin = VidyoRoomConnectionPropertiesGethasRoomPinNative ( objPtr );
					isRoomLocked = VidyoRoomConnectionPropertiesGetisRoomLockedNative ( objPtr );
					recordingState = VidyoRoomConnectionPropertiesGetrecordingStateNative ( objPtr );
					// The name is decoded from the native UTF-8 pointer through MarshalPtrToUtf8.
					roomName = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomConnectionPropertiesGetroomNameNative( objPtr ));
					webcastingState = VidyoRoomConnectionPropertiesGetwebcastingStateNative ( objPtr );
			}

			/// <summary>
			/// Destructs the owned native object on finalization.
			/// </summary>
			~RoomConnectionProperties ()
			{
				VidyoRoomConnectionPropertiesDestructNative( objPtr );
			}
		}

		/// <summary>
		/// Builds RoomParticipantProfile wrappers around a default-constructed native object.
		/// Destroy has no body.
		/// </summary>
		public class RoomParticipantProfileFactory {
			public static Room.RoomParticipantProfile Create() 
			{
				return new Room.RoomParticipantProfile(System.IntPtr.Zero);
			}

			public static void Destroy(Room.RoomParticipantProfile obj)
			{
				
			}
		}

		/// <summary>
		/// Managed wrapper around one native participant profile: one control mode each for camera,
		/// chat, microphone and window share, plus a user identifier.
		/// </summary>
		public class RoomParticipantProfile
		{
			private const string importLib = "libVidyoClient";
			/// <summary>
			/// Native object owned by this wrapper, created in the constructor and destructed in
			/// the finalizer.
			/// </summary>
			private System.IntPtr objPtr;

			/// <summary>
			/// Each control-mode getter returns a four-byte integer that is marshalled directly
			/// into the RoomProfileControlMode enum.
			/// </summary>
			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileGetcameraNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomProfileControlMode VidyoRoomParticipantProfileGetcameraNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileSetcameraNative")]
			private static extern void VidyoRoomParticipantProfileSetcameraNative ( System.IntPtr obj, VidyoClient.Room.RoomProfileControlMode camera);

			public VidyoClient.Room.RoomProfileControlMode camera;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileGetchatNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomProfileControlMode VidyoRoomParticipantProfileGetchatNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileSetchatNative")]
			private static extern void VidyoRoomParticipantProfileSetchatNative ( System.IntPtr obj, VidyoClient.Room.RoomProfileControlMode chat);

			public VidyoClient.Room.RoomProfileControlMode chat;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileGetmicrophoneNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomProfileControlMode VidyoRoomParticipantProfileGetmicrophoneNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileSetmicrophoneNative")]
			private static extern void VidyoRoomParticipantProfileSetmicrophoneNative ( System.IntPtr obj, VidyoClient.Room.RoomProfileControlMode microphone);

			public VidyoClient.Room.RoomProfileControlMode microphone;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileGetuserIdNative")]
			private static extern System.IntPtr VidyoRoomParticipantProfileGetuserIdNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileSetuserIdNative")]
			private static extern void VidyoRoomParticipantProfileSetuserIdNative (System.IntPtr obj, System.IntPtr userId);

			/// <summary>
			/// User identifier, converted to and from UTF-8 at the native boundary.
			/// </summary>
			public string userId;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileGetwindowShareNative")]
			[return: MarshalAs(UnmanagedType.I4)]
			private static extern Room.RoomProfileControlMode VidyoRoomParticipantProfileGetwindowShareNative( System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileSetwindowShareNative")]
			private static extern void VidyoRoomParticipantProfileSetwindowShareNative ( System.IntPtr obj, VidyoClient.Room.RoomProfileControlMode windowShare);

			public VidyoClient.Room.RoomProfileControlMode windowShare;

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileConstructCopyNative")]
			public static extern System.IntPtr VidyoRoomParticipantProfileConstructCopyNative (System.IntPtr obj);

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileConstructDefaultNative")]
			public static extern System.IntPtr VidyoRoomParticipantProfileConstructDefaultNative ();

			[DllImport(importLib, CallingConvention = CallingConvention.Cdecl, EntryPoint="VidyoRoomParticipantProfileDestructNative")]
			public static extern void VidyoRoomParticipantProfileDestructNative (System.IntPtr obj);

			/// <summary>
			/// Writes the four control modes and the user identifier into the native object, then
			/// returns its pointer.
			/// </summary>
			public System.IntPtr GetObjectPtr()
			{
				// A null userId is sent as an empty string. The buffer stays allocated until all
				// setters have run.
				System.IntPtr tempR_userId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(userId != null ? userId : string.Empty);
					VidyoRoomParticipantProfileSetcameraNative( objPtr , camera );
					VidyoRoomParticipantProfileSetchatNative( objPtr , chat );
					VidyoRoomParticipantProfileSetmicrophoneNative( objPtr , microphone );
					VidyoRoomParticipantProfileSetuserIdNative( objPtr , tempR_userId );
					VidyoRoomParticipantProfileSetwindowShareNative( objPtr , windowShare );
					// The temporary UTF-8 buffer is released after the last setter.
					System.Runtime.InteropServices.Marshal.FreeHGlobal ( tempR_userId );
				return objPtr;
			}

			/// <summary>
			/// Same create-or-copy rule as the other wrappers, followed by reading each native
			/// field into its public field.
			/// </summary>
			public RoomParticipantProfile (System.IntPtr obj)
			{
				if( obj == System.IntPtr.Zero ) {
				objPtr = VidyoRoomParticipantProfileConstructDefaultNative();
			} else {
			objPtr = VidyoRoomParticipantProfileConstructCopyNative( obj );
			}
					camera = VidyoRoomParticipantProfileGetcameraNative ( objPtr );
					chat = VidyoRoomParticipantProfileGetchatNative ( objPtr );
					microphone = VidyoRoomParticipantProfileGetmicrophoneNative ( objPtr );
					// The identifier is decoded from the native UTF-8 pointer through
					// MarshalPtrToUtf8.
					userId = (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoRoomParticipantProfileGetuserIdNative( objPtr ));
					windowShare = VidyoRoomParticipantProfileGetwindowShareNative ( objPtr );
			}

			/// <summary>
			/// Destructs the owned native object on finalization.
			/// </summary>
			~RoomParticipantProfile ()
			{
				VidyoRoomParticipantProfileDestructNative( objPtr );
			}
		}

		/// <summary>
		/// Builds RoomProperties wrappers. Destroy has no body.
		/// </summary>
		public class RoomPropertiesFactory {
			public static Room.RoomProperties Create() 
			{
				// IntPtr.Zero is the same value the constructor receives in the other factories
				// here, where it selects default construction of a new native object.
				return new Room.RoomProperties(System.IntPtr.Zero);
			}

			public static void Destroy(Room.RoomProperties obj)
			{
				
			}
		}
	}
}
