/*
 * Wraps a native video plane behind a handle and mirrors its buffer, height, offset, pitch, size
 * and width in public fields. The constructor gets a native object, either new or copied, and
 * reads all six values into those fields. Callers then change the fields freely. GetObjectPtr
 * writes them back before returning the handle, so the native object matches the fields only after
 * that call. The finalizer destroys the native object.
 */
using System;

using System.Runtime.InteropServices;

namespace VidyoClient {
public class VideoPlane {
	/// <summary>
	/// Library that every import in this class binds to; all imports use the cdecl calling
	/// convention.
	/// </summary>
	const string importLib = "libVidyoClient";
	/// <summary>
	/// Handle to the native plane this instance owns. It is set once in the constructor and
	/// released only in the finalizer.
	/// </summary>
	nint objPtr;
	
	#region Delegates 
	
	#region VidyoVideoPlaneConstructCopy 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneConstructCopyNative", CallingConvention=CallingConvention.Cdecl)]
	public static extern nint VidyoVideoPlaneConstructCopyNative(nint obj);
	#endregion
	
	#region VidyoVideoPlaneConstructDefault 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneConstructDefaultNative", CallingConvention=CallingConvention.Cdecl)]
	public static extern nint VidyoVideoPlaneConstructDefaultNative();
	#endregion
	
	#region VidyoVideoPlaneDestruct 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneDestructNative", CallingConvention=CallingConvention.Cdecl)]
	public static extern void VidyoVideoPlaneDestructNative(nint obj);
	#endregion
	
	#region Buffer 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetbufferNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern nint VidyoVideoPlaneGetbufferNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetbufferNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetbufferNative(nint obj, nint buffer);
	
	
	/// <summary>
	/// Local copy of the native buffer pointer. Changes reach the native object only when
	/// GetObjectPtr runs.
	/// </summary>
	public nint buffer ;
	
	
	#endregion
	
	#region Height 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetheightNative", CallingConvention=CallingConvention.Cdecl)]
	[return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")]
	private static extern SizeT VidyoVideoPlaneGetheightNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetheightNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetheightNative(nint obj, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")] SizeT height);
	
	
	/// <summary>
	/// Like offset, pitch, size and width, this is converted by SizeTMarshaler in both the getter
	/// and setter imports.
	/// </summary>
	public SizeT height ;
	
	
	#endregion
	
	#region Offset 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetoffsetNative", CallingConvention=CallingConvention.Cdecl)]
	[return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")]
	private static extern SizeT VidyoVideoPlaneGetoffsetNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetoffsetNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetoffsetNative(nint obj, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")] SizeT offset);
	
	
	public SizeT offset ;
	
	
	#endregion
	
	#region Pitch 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetpitchNative", CallingConvention=CallingConvention.Cdecl)]
	[return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")]
	private static extern SizeT VidyoVideoPlaneGetpitchNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetpitchNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetpitchNative(nint obj, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")] SizeT pitch);
	
	
	public SizeT pitch ;
	
	
	#endregion
	
	#region Size 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetsizeNative", CallingConvention=CallingConvention.Cdecl)]
	[return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")]
	private static extern SizeT VidyoVideoPlaneGetsizeNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetsizeNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetsizeNative(nint obj, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")] SizeT size);
	
	
	public SizeT size ;
	
	
	#endregion
	
	#region Width 
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneGetwidthNative", CallingConvention=CallingConvention.Cdecl)]
	[return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")]
	private static extern SizeT VidyoVideoPlaneGetwidthNative(nint obj);
	
	[DllImport (importLib, EntryPoint="VidyoVideoPlaneSetwidthNative", CallingConvention=CallingConvention.Cdecl)]
	private static extern void VidyoVideoPlaneSetwidthNative(nint obj, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType="VidyoClient.SizeTMarshaler")] SizeT width);
	
	
	public SizeT width ;
	
	
	#endregion
	
	
	#endregion

	#region Public Methods 
	/// <summary>
	/// Pushes the six fields into the native object in fixed order and then returns the handle.
	/// Without this call, native code sees the values read at construction instead of later edits
	/// to the fields.
	/// </summary>
	public nint GetObjectPtr() {
		VidyoVideoPlaneSetbufferNative(objPtr,buffer);
		VidyoVideoPlaneSetheightNative(objPtr,height);
		VidyoVideoPlaneSetoffsetNative(objPtr,offset);
		VidyoVideoPlaneSetpitchNative(objPtr,pitch);
		VidyoVideoPlaneSetsizeNative(objPtr,size);
		VidyoVideoPlaneSetwidthNative(objPtr,width);

		return objPtr;
	}

	#endregion

	#region Constructor 
	/// <summary>
	/// A zero pointer gives a default native plane; any other pointer is copied. This instance
	/// never destructs obj, only the copy or new object it holds.
	/// </summary>
	public VideoPlane(nint obj) {
	
		if (obj == IntPtr.Zero) {
			objPtr = VidyoVideoPlaneConstructDefaultNative();
		} else {
			objPtr = VidyoVideoPlaneConstructCopyNative(obj);
		}
	
		// Fills the fields from the native object just built, so a default or copied plane starts
		// with matching managed values.
		buffer = VidyoVideoPlaneGetbufferNative( objPtr );
		height = VidyoVideoPlaneGetheightNative( objPtr );
		offset = VidyoVideoPlaneGetoffsetNative( objPtr );
		pitch = VidyoVideoPlaneGetpitchNative( objPtr );
		size = VidyoVideoPlaneGetsizeNative( objPtr );
		width = VidyoVideoPlaneGetwidthNative( objPtr );
	}
	
	/// <summary>
	/// Runs when the garbage collector finalizes the wrapper. A handle returned earlier by
	/// GetObjectPtr refers to a destroyed object after this.
	/// </summary>
	~VideoPlane(){
		VidyoVideoPlaneDestructNative(objPtr);
	}
	
	#endregion




}

} // End of namespace VidyoClient
