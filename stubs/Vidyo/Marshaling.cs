// Stand-in for the video SDK's marshaling helpers: the UTF-8 string marshaler and the size_t
// value type, with the members the vendored binding calls.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VidyoClient
{
    /// <summary>
    /// Converts between managed strings and null-terminated UTF-8 buffers. Buffers made by
    /// MarshalManagedToNative come from AllocHGlobal; the binding frees them with FreeHGlobal.
    /// </summary>
    public class MarshalPtrToUtf8
    {
        private static readonly MarshalPtrToUtf8 instance = new MarshalPtrToUtf8();

        public static MarshalPtrToUtf8 GetInstance()
        {
            return instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            if (managedObj == null)
            {
                return IntPtr.Zero;
            }
            byte[] bytes = Encoding.UTF8.GetBytes((string)managedObj);
            IntPtr buffer = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            Marshal.WriteByte(buffer, bytes.Length, 0);
            return buffer;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
            {
                return null;
            }
            int length = 0;
            while (Marshal.ReadByte(pNativeData, length) != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            Marshal.Copy(pNativeData, bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }
    }

    /// <summary>
    /// A native size_t. The binding passes it only through its custom marshaler, so it is a
    /// reference type.
    /// </summary>
    public class SizeT
    {
    }
}
