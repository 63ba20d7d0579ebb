/*
 * Wraps a native name/value property. The constructor creates or copies a native record and reads
 * both strings into public fields, GetObjectPtr writes the fields back and returns the handle, and
 * the finalizer destructs the record.
 */
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public class PropertyFactory
    {
        public static Property Create()
        {
            return new Property(IntPtr.Zero);
        }

        /// <summary>
        /// Does nothing; the native record is released only by the Property finalizer.
        /// </summary>
        public static void Destroy(Property obj)
        {
        }
    }

    public class Property
    {        
        private const string importLib = "libVidyoClient";
        private IntPtr objPtr;

        public string name, value;

        [DllImport(importLib)]
        private static extern IntPtr VidyoPropertyGetnameNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoPropertySetnameNative(IntPtr obj, IntPtr name);

        [DllImport(importLib)]
        private static extern IntPtr VidyoPropertyGetvalueNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoPropertySetvalueNative(IntPtr obj, IntPtr value);

        [DllImport(importLib)]
        public static extern IntPtr VidyoPropertyConstructCopyNative(IntPtr obj);

        [DllImport(importLib)]
        public static extern IntPtr VidyoPropertyConstructDefaultNative();

        [DllImport(importLib)]
        public static extern void VidyoPropertyDestructNative(IntPtr obj);

        /// <summary>
        /// A null name or value is sent as an empty string. Both UTF-8 buffers are freed right
        /// after the setters return, so the native record has to hold its own copies.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            IntPtr namePtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative((name != null) ? name : string.Empty);
            IntPtr valuePtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative((value != null) ? value : string.Empty);
            VidyoPropertySetnameNative(objPtr, namePtr);
            VidyoPropertySetvalueNative(objPtr, valuePtr);
            Marshal.FreeHGlobal(valuePtr);
            Marshal.FreeHGlobal(namePtr);
            return objPtr;
        }

        /// <summary>
        /// A zero pointer gives a default record. Any other pointer is copy-constructed, so this
        /// wrapper owns its handle separately from obj.
        /// </summary>
        public Property(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
            {
                objPtr = VidyoPropertyConstructDefaultNative();
            }
            else
            {
                objPtr = VidyoPropertyConstructCopyNative(obj);
            }
            name = (System.String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoPropertyGetnameNative(objPtr));
            value = (System.String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoPropertyGetvalueNative(objPtr));
        }

        /// <summary>
        /// Destructs the owned record at finalization, which invalidates any handle previously
        /// returned by GetObjectPtr.
        /// </summary>
        ~Property()
        {
            VidyoPropertyDestructNative(objPtr);
        }
    }
}
