/*
 * Wraps a native chat message object held by pointer and mirrors its six properties in public
 * managed fields. The constructor creates the native object, either a default one or one built
 * from a given pointer, then reads every property into the fields once. After that, the fields and
 * the native object are separate copies. Edits to the fields reach the native object only when
 * GetObjectPtr writes them back. The finalizer destroys the native object, so the pointer stays
 * valid only while this wrapper is reachable.
 */
namespace VidyoClient
{
    using System;
    using System.Runtime.InteropServices;

    public class ChatMessage
    {
        private const string importLib = "libVidyoClient";
        /// <summary>
        /// These public fields are a snapshot taken in the constructor; assigning them changes
        /// nothing natively until GetObjectPtr is called.
        /// </summary>
        public string body;
        public long id;
        /// <summary>
        /// Native handle owned by this instance: set once in the constructor, passed to every
        /// getter and setter, and destroyed in the finalizer.
        /// </summary>
        private IntPtr objPtr;
        public ChatMessageSenderType senderType;
        public ulong timestamp;
        public ChatMessageType type;
        public string userId;

        /// <summary>
        /// A zero pointer selects the default-construct entry point; any other pointer is passed to
        /// the copy-construct entry point, and the result is stored as this wrapper's own handle.
        /// </summary>
        public ChatMessage(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
                this.objPtr = VidyoChatMessageConstructDefaultNative();
            else
                this.objPtr = VidyoChatMessageConstructCopyNative(obj);
            // The returned native string pointer is converted into a managed string through the
            // shared marshaler instance; userId below is read the same way.
            body = (string) MarshalPtrToUtf8.GetInstance()
                .MarshalNativeToManaged(VidyoChatMessageGetbodyNative(objPtr));
            id = VidyoChatMessageGetidNative(objPtr);
            senderType = VidyoChatMessageGetsenderTypeNative(objPtr);
            timestamp = VidyoChatMessageGettimestampNative(objPtr);
            type = VidyoChatMessageGettypeNative(objPtr);
            userId = (string) MarshalPtrToUtf8.GetInstance()
                .MarshalNativeToManaged(VidyoChatMessageGetuserIdNative(objPtr));
        }

        /// <summary>
        /// Each property has a Get and Set entry point taking the native handle first; string
        /// properties travel as raw IntPtr and are converted by the marshaler on the managed side.
        /// </summary>
        [DllImport(importLib, EntryPoint = "VidyoChatMessageGetbodyNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoChatMessageGetbodyNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSetbodyNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSetbodyNative(IntPtr obj, IntPtr body);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageGetidNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern long VidyoChatMessageGetidNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSetidNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSetidNative(IntPtr obj, long id);

        /// <summary>
        /// The enum comes back as a 32-bit integer and maps to ChatMessageSenderType by numeric
        /// value.
        /// </summary>
        [DllImport(importLib, EntryPoint = "VidyoChatMessageGetsenderTypeNative",
            CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern ChatMessageSenderType VidyoChatMessageGetsenderTypeNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSetsenderTypeNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSetsenderTypeNative(IntPtr obj, ChatMessageSenderType senderType);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageGettimestampNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong VidyoChatMessageGettimestampNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSettimestampNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSettimestampNative(IntPtr obj, ulong timestamp);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageGettypeNative",
            CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern ChatMessageType VidyoChatMessageGettypeNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSettypeNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSettypeNative(IntPtr obj, ChatMessageType type);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageGetuserIdNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoChatMessageGetuserIdNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageSetuserIdNative",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void VidyoChatMessageSetuserIdNative(IntPtr obj, IntPtr userId);

        /// <summary>
        /// These three entry points are public, unlike the property accessors, so other code can
        /// construct or destroy native chat messages directly.
        /// </summary>
        [DllImport(importLib, EntryPoint = "VidyoChatMessageConstructCopyNative",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoChatMessageConstructCopyNative(IntPtr obj);

        [DllImport(importLib, EntryPoint = "VidyoChatMessageConstructDefaultNative",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoChatMessageConstructDefaultNative();

        [DllImport(importLib, EntryPoint = "VidyoChatMessageDestructNative",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern void VidyoChatMessageDestructNative(IntPtr obj);

        /// <summary>
        /// Pushes all six managed fields into the native object, then returns the same handle the
        /// constructor stored.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            // A null string field is sent as an empty string, so the native side never receives a
            // null body or userId from here.
            var body = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(this.body ?? string.Empty);
            var userId = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(this.userId ?? string.Empty);
            VidyoChatMessageSetbodyNative(objPtr, body);
            VidyoChatMessageSetidNative(objPtr, id);
            VidyoChatMessageSetsenderTypeNative(objPtr, senderType);
            VidyoChatMessageSettimestampNative(objPtr, timestamp);
            VidyoChatMessageSettypeNative(objPtr, type);
            VidyoChatMessageSetuserIdNative(objPtr, userId);
            // The marshaled buffers are released right after the setter calls, so they exist only
            // while those calls run.
            Marshal.FreeHGlobal(userId);
            Marshal.FreeHGlobal(body);
            return objPtr;
        }

        /// <summary>
        /// Releases the native object when the wrapper is collected; a handle obtained from
        /// GetObjectPtr must not be used after that.
        /// </summary>
        ~ChatMessage()
        {
            VidyoChatMessageDestructNative(objPtr);
        }

        /// <summary>
        /// Members take implicit values 0 to 3 in declaration order, for example
        /// ChatmessagetypePrivateChat is 3; reordering them changes which native integer each name
        /// reads as.
        /// </summary>
        public enum ChatMessageType
        {
            ChatmessagetypeChat,
            ChatmessagetypeMediaStart,
            ChatmessagetypeMediaStop,
            ChatmessagetypePrivateChat
        }

        public enum ChatMessageSenderType
        {
            ChatmessagesendertypeUser,
            ChatmessagesendertypeRoom,
            ChatmessagesendertypeSystem,
            ChatmessagesendertypeNone
        }

        /// <summary>
        /// Values run from 0 for Active to 5 for None, again set by declaration order alone.
        /// </summary>
        public enum ChatMessageTypingIndication
        {
            ChatmessagetypingindicationActive,
            ChatmessagetypingindicationComposing,
            ChatmessagetypingindicationGone,
            ChatmessagetypingindicationInactive,
            ChatmessagetypingindicationPaused,
            ChatmessagetypingindicationNone
        }
    }
}
