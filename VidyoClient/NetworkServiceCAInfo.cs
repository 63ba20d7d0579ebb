/*
 * Wraps a native CA info object and mirrors its two strings, the CA file content and the CA file
 * path, in public managed fields. The constructor creates the native object, either default or
 * copied from another pointer, and reads both strings into the fields. Changes to the fields reach
 * the native object only when GetObjectPtr writes them back as UTF-8 before returning the handle.
 * The finalizer destructs the native object.
 */
using System;
using System.Runtime.InteropServices;
// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable RedundantExplicitArrayCreation

namespace VidyoClient
{
	public class NetworkServiceCAInfo
	{
		const String importLib = "libVidyoClient";
		/// <summary>
		/// Native handle owned by this instance; it is set in the constructor and released only by
		/// the finalizer.
		/// </summary>
		IntPtr objPtr;
		
		/// <summary>
		/// Editing this field alone leaves the native object unchanged until GetObjectPtr runs.
		/// </summary>
		public String caFileContent;
		public String caFilePath;

		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		extern private static IntPtr VidyoNetworkServiceCAInfoGetcaFileContentNative(IntPtr obj);
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		extern private static void VidyoNetworkServiceCAInfoSetcaFileContentNative(IntPtr obj, IntPtr caFileContent);
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		extern private static IntPtr VidyoNetworkServiceCAInfoGetcaFilePathNative(IntPtr obj);
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		extern private static void VidyoNetworkServiceCAInfoSetcaFilePathNative(IntPtr obj, IntPtr caFilePath);
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		public extern static IntPtr VidyoNetworkServiceCAInfoConstructCopyNative(IntPtr obj);
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		public extern static IntPtr VidyoNetworkServiceCAInfoConstructDefaultNative();
		[DllImport(importLib, CallingConvention = CallingConvention.Cdecl)]
		public extern static void VidyoNetworkServiceCAInfoDestructNative(IntPtr obj);
		
		public IntPtr GetObjectPtr()
		{
			// A null field is sent as an empty string.
			IntPtr caFileContentPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(caFileContent ?? String.Empty);
			IntPtr caFilePathPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative(caFilePath ?? String.Empty);

			VidyoNetworkServiceCAInfoSetcaFileContentNative(objPtr, caFileContentPtr);
			VidyoNetworkServiceCAInfoSetcaFilePathNative(objPtr, caFilePathPtr);

			Marshal.FreeHGlobal(caFilePathPtr);
			Marshal.FreeHGlobal(caFileContentPtr);

			return objPtr;
		}

		public NetworkServiceCAInfo(IntPtr obj)
		{
			// A zero pointer gives a default native object; any other pointer is copied, and this
			// instance never destructs obj itself.
			if (obj == IntPtr.Zero)
			{
				objPtr = VidyoNetworkServiceCAInfoConstructDefaultNative();
			}
			else
			{
				objPtr = VidyoNetworkServiceCAInfoConstructCopyNative(obj);
			}
			// The fields start from the values held by the new native object.
			caFileContent = (String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoNetworkServiceCAInfoGetcaFileContentNative(objPtr));
			caFilePath = (String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoNetworkServiceCAInfoGetcaFilePathNative(objPtr));
		}

		~NetworkServiceCAInfo()
		{
			VidyoNetworkServiceCAInfoDestructNative(objPtr);
		}
	}
}
