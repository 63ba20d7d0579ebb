/*
 * Declares the managed side of a native room-properties record: public fields that hold each
 * property as a managed value, and a table of cdecl entry points in the native client library that
 * read or write the same property on a native object given by handle. Each scalar, string or
 * object property has a Get/Set pair. Each list property has four entry points: one returns the
 * list handle, one sets it from a pointer and count, one reads it as an array with its count, and
 * one frees that array. The construct and destruct entry points create, copy and release the
 * native object. Fields and native object are separate stores, so writing a field does not by
 * itself reach native memory.
 */
namespace VidyoClient {
    public partial class Room : System.IDisposable {
        public partial class RoomProperties {
            /// <summary>
            /// Bare library name: the .NET loader adds the platform's file extension and tries name
            /// variants when resolving it, so one constant serves Windows, Linux and macOS builds.
            /// Every DllImport in this class names it, so a library rename means changing only this
            /// value.
            /// </summary>
            private const string importLib = "libVidyoClient";
            /// <summary>
            /// Native handle of the same kind that every property entry point takes as its obj
            /// argument. As an nint field it starts at zero until something assigns it.
            /// </summary>
            private nint objPtr;

            /// <summary>
            /// Managed list form of a property that the native side exchanges as a pointer plus an
            /// int element count, through the four administrators entry points below.
            /// </summary>
            public System.Collections.Generic.List<string> administrators;

            /// <summary>
            /// Held here as a managed string, but its Get/Set pair carries it as a raw nint
            /// pointer, so text encoding and buffer lifetime are handled by whoever converts that
            /// pointer, not by the marshaller.
            /// </summary>
            public string calendarInviteBody;

            /// <summary>
            /// Same string-as-pointer handling as calendarInviteBody. Its entry points are
            /// separate, so the plain and HTML bodies are read and written independently.
            /// </summary>
            public string calendarInviteHTMLBody;

            /// <summary>
            /// String property with its own nint-based Get/Set pair, converted by the caller like
            /// the other text fields.
            /// </summary>
            public string calendarInviteSubject;

            /// <summary>
            /// Stored as 64-bit unsigned to match the ulong that the native getter returns and the
            /// setter takes, so the value crosses without narrowing or sign change.
            /// </summary>
            public ulong creationTime;

            /// <summary>
            /// Managed profile object. The native getter and setter exchange it only as an opaque
            /// nint, so turning a native handle into this object, or back, is not done by the
            /// declarations here.
            /// </summary>
            public Room.RoomParticipantProfile defaultProfile;

            /// <summary>
            /// Text field carried as an nint pointer by its entry points, like the other strings.
            /// </summary>
            public string description;

            /// <summary>
            /// Text field carried as an nint pointer. It is a single string, not a list like
            /// moderators or owners.
            /// </summary>
            public string designatedPresenter;

            /// <summary>
            /// Like every bool field below, this mirrors a native flag whose getter is declared
            /// with a one-byte return, so any nonzero byte from native code reads back as true.
            /// </summary>
            public bool hasCalendarInviteText;

            /// <summary>
            /// Flag with its own Get/Set pair. It is stored apart from the password fields, so the
            /// two are read and written separately.
            /// </summary>
            public bool hasModeratorPin;

            /// <summary>
            /// Flag read and written separately from the password string and from
            /// isPasswordProtected; nothing here keeps them consistent with each other.
            /// </summary>
            public bool hasPassword;

            /// <summary>
            /// Flag with the same one-byte getter and handle-plus-bool setter shape as the others.
            /// </summary>
            public bool isBroadcastingEnabled;

            /// <summary>
            /// One of four logging flags. Each has its own entry points, so changing one field
            /// leaves the other three untouched.
            /// </summary>
            public bool isLoggingEnabled;

            /// <summary>
            /// Separate from isLoggingEnabled: both can be set independently through their own
            /// setters.
            /// </summary>
            public bool isLoggingPaused;

            /// <summary>
            /// Logging flag with its own native getter and setter, independent of the other logging
            /// fields.
            /// </summary>
            public bool isLoggingSupported;

            /// <summary>
            /// Flag backed by its own Get/Set entry points.
            /// </summary>
            public bool isMembersOnly;

            /// <summary>
            /// Flag backed by its own Get/Set entry points.
            /// </summary>
            public bool isModerated;

            /// <summary>
            /// Independent of hasPassword and of the password text: each has its own entry points
            /// and no code here links them.
            /// </summary>
            public bool isPasswordProtected;

            /// <summary>
            /// The name is used as it stands. It is a plain flag with the same entry point shape as
            /// the others.
            /// </summary>
            public bool isPeertoPeerCallWithLegacy;

            /// <summary>
            /// Flag backed by its own Get/Set entry points.
            /// </summary>
            public bool isPublic;

            /// <summary>
            /// Flag backed by its own Get/Set entry points.
            /// </summary>
            public bool isRoleChangeAllowed;

            /// <summary>
            /// Flag backed by its own Get/Set entry points.
            /// </summary>
            public bool isSecure;

            /// <summary>
            /// Last of the bool fields. Its getter, like every other flag getter, reads a one-byte
            /// native return.
            /// </summary>
            public bool isWaitingRoomEnabled;

            /// <summary>
            /// Text carried as an nint pointer by its entry points; its format is not checked on
            /// the managed side.
            /// </summary>
            public string language;

            /// <summary>
            /// Text carried as an nint pointer, separate from the logging flags above.
            /// </summary>
            public string loggingLocation;

            /// <summary>
            /// 32-bit unsigned to match the uint the native getter and setter use. The declared
            /// range is 0 to 4294967295, so a negative count cannot be stored.
            /// </summary>
            public uint maxParticipants;

            /// <summary>
            /// Managed list of strings. The native side exchanges it as a pointer plus int count
            /// through the four members entry points.
            /// </summary>
            public System.Collections.Generic.List<string> members;

            /// <summary>
            /// Text carried as an nint pointer, like webLink.
            /// </summary>
            public string moderatorUrl;

            /// <summary>
            /// Managed list of strings backed by the four moderators entry points. Its shape is
            /// identical to that of administrators and owners.
            /// </summary>
            public System.Collections.Generic.List<string> moderators;

            /// <summary>
            /// Text carried as an nint pointer by its Get/Set pair.
            /// </summary>
            public string name;

            /// <summary>
            /// Managed list of strings backed by the four outcasts entry points.
            /// </summary>
            public System.Collections.Generic.List<string> outcasts;

            /// <summary>
            /// Managed list of strings backed by the four owners entry points.
            /// </summary>
            public System.Collections.Generic.List<string> owners;

            /// <summary>
            /// Unlike the other five lists, which hold strings, this one holds profile objects. Its
            /// entry points still use the same pointer-plus-count shape, so the element layout at
            /// that pointer differs from the string lists.
            /// </summary>
            public System.Collections.Generic.List<Room.RoomParticipantProfile> participantProfiles;

            /// <summary>
            /// Kept as a plain managed string. Its setter receives only a native pointer to the
            /// text.
            /// </summary>
            public string password;

            /// <summary>
            /// Managed schedule object. Its getter and setter carry it as an opaque nint handle, as
            /// with defaultProfile.
            /// </summary>
            public EventSchedule schedule;

            /// <summary>
            /// Text carried as an nint pointer by its Get/Set pair.
            /// </summary>
            public string webLink;

            /// <summary>
            /// Returns a single nint for the whole administrators list, with no count. The
            /// ArrayNative variant is the one that also reports how many elements there are.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetadministratorsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetadministratorsNative(nint obj);

            /// <summary>
            /// Takes a pointer to the elements and an int count. The count is the only length
            /// passed, so it has to match the number of elements at the pointer; for example, three
            /// names need size 3.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetadministratorsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetadministratorsNative(nint obj, nint administrators, int size);

            /// <summary>
            /// size is passed by reference: the native call writes the element count into the
            /// caller's int and returns the element pointer. The caller therefore reads size only
            /// after the call; for example, a 0 going in comes back as 3 when three entries are
            /// present.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetadministratorsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetadministratorsArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes a pointer and an element count, the same pair that
            /// GetadministratorsArrayNative yields. It returns nothing, so there is no status to
            /// check.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreeadministratorsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreeadministratorsArrayNative(nint obj, int size);

            /// <summary>
            /// The string comes back as a raw nint rather than a string, so the marshaller neither
            /// copies nor frees the native text; the caller must convert it.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetcalendarInviteBodyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetcalendarInviteBodyNative(nint obj);

            /// <summary>
            /// The text goes in as a native pointer, so the caller supplies a buffer in the
            /// encoding the native side expects and keeps it alive for the call.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetcalendarInviteBodyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetcalendarInviteBodyNative(nint obj, nint calendarInviteBody);

            /// <summary>
            /// Same raw-pointer return as the other string getters.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetcalendarInviteHTMLBodyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetcalendarInviteHTMLBodyNative(nint obj);

            /// <summary>
            /// Same raw-pointer input as the other string setters.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetcalendarInviteHTMLBodyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetcalendarInviteHTMLBodyNative(nint obj, nint calendarInviteHTMLBody);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetcalendarInviteSubjectNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetcalendarInviteSubjectNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetcalendarInviteSubjectNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetcalendarInviteSubjectNative(nint obj, nint calendarInviteSubject);

            /// <summary>
            /// Returns the 64-bit value directly; no pointer or conversion is involved.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetcreationTimeNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern ulong VidyoRoomPropertiesGetcreationTimeNative(nint obj);

            /// <summary>
            /// Takes the 64-bit value by value.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetcreationTimeNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetcreationTimeNative(nint obj, ulong creationTime);

            /// <summary>
            /// Returns an opaque handle to a profile, not a managed RoomParticipantProfile;
            /// building the managed object from it happens elsewhere.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetdefaultProfileNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetdefaultProfileNative(nint obj);

            /// <summary>
            /// Takes a profile as an opaque handle, so a managed profile must first be turned into
            /// one.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetdefaultProfileNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetdefaultProfileNative(nint obj, nint defaultProfile);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetdescriptionNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetdescriptionNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetdescriptionNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetdescriptionNative(nint obj, nint description);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetdesignatedPresenterNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetdesignatedPresenterNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetdesignatedPresenterNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetdesignatedPresenterNative(nint obj, nint designatedPresenter);

            /// <summary>
            /// MarshalAs I1 reads the return as a single byte, with 0 as false and anything else as
            /// true. Without it, default bool marshalling would read a four-byte value.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGethasCalendarInviteTextNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGethasCalendarInviteTextNative(nint obj);

            /// <summary>
            /// Setter for the same flag. Every flag setter here takes only the handle and a bool.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSethasCalendarInviteTextNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSethasCalendarInviteTextNative(nint obj, bool hasCalendarInviteText);

            /// <summary>
            /// One-byte bool return, as with every flag getter.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGethasModeratorPinNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGethasModeratorPinNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSethasModeratorPinNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSethasModeratorPinNative(nint obj, bool hasModeratorPin);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGethasPasswordNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGethasPasswordNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSethasPasswordNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSethasPasswordNative(nint obj, bool hasPassword);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisBroadcastingEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisBroadcastingEnabledNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisBroadcastingEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisBroadcastingEnabledNative(nint obj, bool isBroadcastingEnabled);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisLoggingEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisLoggingEnabledNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisLoggingEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisLoggingEnabledNative(nint obj, bool isLoggingEnabled);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisLoggingPausedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisLoggingPausedNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisLoggingPausedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisLoggingPausedNative(nint obj, bool isLoggingPaused);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisLoggingSupportedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisLoggingSupportedNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisLoggingSupportedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisLoggingSupportedNative(nint obj, bool isLoggingSupported);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisMembersOnlyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisMembersOnlyNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisMembersOnlyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisMembersOnlyNative(nint obj, bool isMembersOnly);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisModeratedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisModeratedNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisModeratedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisModeratedNative(nint obj, bool isModerated);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisPasswordProtectedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisPasswordProtectedNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisPasswordProtectedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisPasswordProtectedNative(nint obj, bool isPasswordProtected);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisPeertoPeerCallWithLegacyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisPeertoPeerCallWithLegacyNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisPeertoPeerCallWithLegacyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisPeertoPeerCallWithLegacyNative(nint obj, bool isPeertoPeerCallWithLegacy);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisPublicNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisPublicNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisPublicNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisPublicNative(nint obj, bool isPublic);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisRoleChangeAllowedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisRoleChangeAllowedNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisRoleChangeAllowedNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisRoleChangeAllowedNative(nint obj, bool isRoleChangeAllowed);

            /// <summary>
            /// One-byte bool return.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisSecureNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisSecureNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisSecureNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisSecureNative(nint obj, bool isSecure);

            /// <summary>
            /// One-byte bool return. This is the last flag getter.
            /// </summary>
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetisWaitingRoomEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern bool VidyoRoomPropertiesGetisWaitingRoomEnabledNative(nint obj);

            /// <summary>
            /// Handle-plus-bool setter. This is the last flag setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetisWaitingRoomEnabledNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetisWaitingRoomEnabledNative(nint obj, bool isWaitingRoomEnabled);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetlanguageNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetlanguageNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetlanguageNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetlanguageNative(nint obj, nint language);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetloggingLocationNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetloggingLocationNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetloggingLocationNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetloggingLocationNative(nint obj, nint loggingLocation);

            /// <summary>
            /// Returns a 32-bit unsigned value directly, matching the field type.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmaxParticipantsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern uint VidyoRoomPropertiesGetmaxParticipantsNative(nint obj);

            /// <summary>
            /// Takes the 32-bit unsigned value by value.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetmaxParticipantsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetmaxParticipantsNative(nint obj, uint maxParticipants);

            /// <summary>
            /// List handle without a count. Use the ArrayNative variant to learn the element count.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmembersNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetmembersNative(nint obj);

            /// <summary>
            /// Pointer plus int count. The count must match the elements at the pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetmembersNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetmembersNative(nint obj, nint members, int size);

            /// <summary>
            /// Writes the element count into size by reference and returns the element pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmembersArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetmembersArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes the pointer and count pair from the getter above and returns no status.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreemembersArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreemembersArrayNative(nint obj, int size);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmoderatorUrlNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetmoderatorUrlNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetmoderatorUrlNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetmoderatorUrlNative(nint obj, nint moderatorUrl);

            /// <summary>
            /// List handle without a count.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmoderatorsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetmoderatorsNative(nint obj);

            /// <summary>
            /// Pointer plus int count. The count must match the elements at the pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetmoderatorsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetmoderatorsNative(nint obj, nint moderators, int size);

            /// <summary>
            /// Writes the element count into size by reference and returns the element pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetmoderatorsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetmoderatorsArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes the pointer and count pair and returns no status.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreemoderatorsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreemoderatorsArrayNative(nint obj, int size);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetnameNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetnameNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetnameNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetnameNative(nint obj, nint name);

            /// <summary>
            /// List handle without a count.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetoutcastsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetoutcastsNative(nint obj);

            /// <summary>
            /// Pointer plus int count. The count must match the elements at the pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetoutcastsNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetoutcastsNative(nint obj, nint outcasts, int size);

            /// <summary>
            /// Writes the element count into size by reference and returns the element pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetoutcastsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetoutcastsArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes the pointer and count pair and returns no status.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreeoutcastsArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreeoutcastsArrayNative(nint obj, int size);

            /// <summary>
            /// List handle without a count.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetownersNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetownersNative(nint obj);

            /// <summary>
            /// Pointer plus int count. The count must match the elements at the pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetownersNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetownersNative(nint obj, nint owners, int size);

            /// <summary>
            /// Writes the element count into size by reference and returns the element pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetownersArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetownersArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes the pointer and count pair and returns no status.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreeownersArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreeownersArrayNative(nint obj, int size);

            /// <summary>
            /// List handle for profile objects rather than strings.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetparticipantProfilesNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetparticipantProfilesNative(nint obj);

            /// <summary>
            /// Same pointer-plus-count shape as the string lists, but the elements at the pointer
            /// are profiles.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetparticipantProfilesNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetparticipantProfilesNative(nint obj, nint participantProfiles, int size);

            /// <summary>
            /// Writes the profile count into size by reference and returns the element pointer.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetparticipantProfilesArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetparticipantProfilesArrayNative(nint obj, ref int size);

            /// <summary>
            /// Takes the pointer and count pair for the profile array and returns no status.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesFreeparticipantProfilesArrayNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesFreeparticipantProfilesArrayNative(nint obj, int size);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetpasswordNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetpasswordNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetpasswordNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetpasswordNative(nint obj, nint password);

            /// <summary>
            /// Returns the schedule as an opaque handle, not a managed EventSchedule.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetscheduleNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetscheduleNative(nint obj);

            /// <summary>
            /// Takes the schedule as an opaque handle.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetscheduleNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetscheduleNative(nint obj, nint schedule);

            /// <summary>
            /// Raw-pointer string getter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesGetwebLinkNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern nint VidyoRoomPropertiesGetwebLinkNative(nint obj);

            /// <summary>
            /// Raw-pointer string setter.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesSetwebLinkNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            private static extern void VidyoRoomPropertiesSetwebLinkNative(nint obj, nint webLink);

            /// <summary>
            /// Public, unlike every property entry point, which is private. It takes an existing
            /// handle and returns another handle for a copy.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesConstructCopyNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern nint VidyoRoomPropertiesConstructCopyNative(nint obj);

            /// <summary>
            /// The only entry point here that needs no existing object: it takes no input and
            /// returns a fresh handle.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesConstructDefaultNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern nint VidyoRoomPropertiesConstructDefaultNative();

            /// <summary>
            /// Takes a handle and returns nothing, so the call reports no failure. The handle is
            /// not cleared on the managed side, so any field still holding it keeps the old value.
            /// </summary>
            [System.Runtime.InteropServices.DllImport(importLib, EntryPoint="VidyoRoomPropertiesDestructNative", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public static extern void VidyoRoomPropertiesDestructNative(nint obj);
        }
    }
}
