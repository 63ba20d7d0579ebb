/*
 * Wraps a native local renderer statistics object and keeps a managed snapshot of its values in
 * public fields. The constructor creates its own native instance, either default-built or copied
 * from a given pointer, and then reads every value into the fields through the native getters.
 * Edits to the fields stay managed-only until GetObjectPtr writes all of them back through the
 * native setters and returns the pointer. The finalizer destroys the native instance, so the
 * wrapper owns it for its whole lifetime.
 */
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public class LocalRendererStats
    {
        /// <summary>
        /// Name of the native library that every DllImport in this class binds to.
        /// </summary>
        const string importLib = "libVidyoClient";

        /// <summary>
        /// Handle to the native instance this wrapper created in its constructor and destroys in
        /// its finalizer.
        /// </summary>
        nint objPtr;

        /// <summary>
        /// Public snapshot fields: the constructor fills them from the native object, and later
        /// changes reach it only when GetObjectPtr runs.
        /// </summary>
        public MediaFormat format;
        public UInt64 frameIntervalMeasured;
        public UInt64 frameIntervalSet;
        public VidyoClient.SizeT height;
        public string id;
        public string name;
        public uint totalFrames;
        public uint totalPixels;
        public VidyoClient.SizeT width;

        /// <summary>
        /// The enum result is marshaled as a 4-byte integer and converted to MediaFormat.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetformatNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I4)]
        static extern VidyoClient.MediaFormat VidyoLocalRendererStatsGetformatNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetformatNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetformatNative(nint obj, VidyoClient.MediaFormat format);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetframeIntervalMeasuredNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern ulong VidyoLocalRendererStatsGetframeIntervalMeasuredNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetframeIntervalMeasuredNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetframeIntervalMeasuredNative(nint obj, ulong frameIntervalMeasured);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetframeIntervalSetNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern ulong VidyoLocalRendererStatsGetframeIntervalSetNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetframeIntervalSetNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetframeIntervalSetNative(nint obj, ulong frameIntervalSet);

        /// <summary>
        /// Width and height cross the boundary through the SizeTMarshaler custom marshaler in both
        /// directions, not as a plain integer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetheightNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "VidyoClient.SizeTMarshaler")]
        static extern VidyoClient.SizeT VidyoLocalRendererStatsGetheightNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetheightNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetheightNative(nint obj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "VidyoClient.SizeTMarshaler")] VidyoClient.SizeT height);

        /// <summary>
        /// The id and name getters return raw pointers, which the constructor turns into managed
        /// strings with the UTF-8 marshaler.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetidNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr VidyoLocalRendererStatsGetidNative(nint obj);

        /// <summary>
        /// The id and name setters take a pointer to a UTF-8 buffer built by GetObjectPtr.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetidNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetidNative(nint obj, IntPtr id);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetnameNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr VidyoLocalRendererStatsGetnameNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetnameNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetnameNative(nint obj, IntPtr name);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGettotalFramesNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern uint VidyoLocalRendererStatsGettotalFramesNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSettotalFramesNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSettotalFramesNative(nint obj, uint totalFrames);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGettotalPixelsNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern uint VidyoLocalRendererStatsGettotalPixelsNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSettotalPixelsNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSettotalPixelsNative(nint obj, uint totalPixels);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsGetwidthNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "VidyoClient.SizeTMarshaler")]
        static extern VidyoClient.SizeT VidyoLocalRendererStatsGetwidthNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsSetwidthNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void VidyoLocalRendererStatsSetwidthNative(nint obj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "VidyoClient.SizeTMarshaler")] VidyoClient.SizeT width);

        /// <summary>
        /// Public so other wrappers can copy a native stats object; the constructor uses it to get
        /// an instance it owns separately from the source.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsConstructCopyNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern nint VidyoLocalRendererStatsConstructCopyNative(nint obj);

        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsConstructDefaultNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern nint VidyoLocalRendererStatsConstructDefaultNative();

        /// <summary>
        /// Called by the finalizer on objPtr; after it runs, any pointer handed out by GetObjectPtr
        /// is no longer valid.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImportAttribute(importLib, EntryPoint = "VidyoLocalRendererStatsDestructNative", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void VidyoLocalRendererStatsDestructNative(nint obj);

        /// <summary>
        /// Writes the current field values into the native object and returns the same objPtr on
        /// every call, so callers get the latest managed state without owning the pointer.
        /// </summary>
        public nint GetObjectPtr()
        {
            // Both strings are turned into native UTF-8 buffers before any setter runs, and a null
            // field is sent as an empty string rather than null.
            IntPtr idNative = VidyoClient.MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(id ?? string.Empty);
            IntPtr nameNative = VidyoClient.MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(name ?? string.Empty);
            // Every field is written on every call, whether or not it changed, so the native
            // object ends up matching the managed snapshot exactly.
            VidyoLocalRendererStatsSetformatNative(objPtr, this.format);
            VidyoLocalRendererStatsSetframeIntervalMeasuredNative(objPtr, this.frameIntervalMeasured);
            VidyoLocalRendererStatsSetframeIntervalSetNative(objPtr, this.frameIntervalSet);
            VidyoLocalRendererStatsSetheightNative(objPtr, this.height);
            VidyoLocalRendererStatsSetidNative(objPtr, idNative);
            VidyoLocalRendererStatsSetnameNative(objPtr, nameNative);
            VidyoLocalRendererStatsSettotalFramesNative(objPtr, this.totalFrames);
            VidyoLocalRendererStatsSettotalPixelsNative(objPtr, this.totalPixels);
            VidyoLocalRendererStatsSetwidthNative(objPtr, this.width);
            // The buffers are freed only after all setters have run; moving these frees above the
            // id or name setter would hand freed memory to the native side.
            Marshal.FreeHGlobal(nameNative);
            Marshal.FreeHGlobal(idNative);

            return objPtr;
        }

        /// <summary>
        /// A zero pointer yields a default native instance; any other pointer is copied, so
        /// destroying this wrapper never touches the caller's object.
        /// </summary>
        public LocalRendererStats(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
            {
                objPtr = VidyoLocalRendererStatsConstructDefaultNative();
            }
            else
            {
                objPtr = VidyoLocalRendererStatsConstructCopyNative(obj);
            }
            // Reading back right after construction makes the fields hold the source object's
            // values for a copy, or the native defaults for a zero pointer.
            this.format = VidyoLocalRendererStatsGetformatNative(objPtr);
            this.frameIntervalMeasured = VidyoLocalRendererStatsGetframeIntervalMeasuredNative(objPtr);
            this.frameIntervalSet = VidyoLocalRendererStatsGetframeIntervalSetNative(objPtr);
            this.height = VidyoLocalRendererStatsGetheightNative(objPtr);
            // The native id and name pointers are decoded as UTF-8 into managed strings.
            this.id = (string)VidyoClient.MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoLocalRendererStatsGetidNative(objPtr));
            this.name = (string)VidyoClient.MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoLocalRendererStatsGetnameNative(objPtr));
            this.totalFrames = VidyoLocalRendererStatsGettotalFramesNative(objPtr);
            this.totalPixels = VidyoLocalRendererStatsGettotalPixelsNative(objPtr);
            this.width = VidyoLocalRendererStatsGetwidthNative(objPtr);
        }

        /// <summary>
        /// No Dispose is offered, so the native instance lives until the garbage collector
        /// finalizes this wrapper.
        /// </summary>
        ~LocalRendererStats()
        {
            VidyoLocalRendererStatsDestructNative(objPtr);
        }
    }
}
