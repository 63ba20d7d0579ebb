/*
 * Mirrors a native participant statistics record as a managed object. It holds public string
 * fields and three lists of per-source stats wrappers. The constructor creates or copies a native
 * object, reads its id, name, user id and the camera, microphone and window-share collections into
 * fields, then releases the temporary native arrays. GetObjectPtr runs the reverse path: it pushes
 * every field and each child's own native handle back into the same native object and returns it.
 * The instance owns the handle in objPtr from construction until the finalizer destructs it, so
 * fields and native state match only right after construction or a GetObjectPtr call.
 */
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public class ParticipantStats
    {            
        private const string importLib = "libVidyoClient";
        /// <summary>
        /// Handle to the native record this instance owns. It is set once in the constructor and
        /// destructed by the finalizer, so a pointer returned by GetObjectPtr is valid only while
        /// this wrapper is still reachable.
        /// </summary>
        private IntPtr objPtr;

        /// <summary>
        /// Managed copies of native values. Edits here stay local until GetObjectPtr writes them
        /// back, and null strings are sent as empty strings.
        /// </summary>
        public string id, name;
        public System.Collections.Generic.List<RemoteVideoSourceStats> remoteCameraStats;
        public System.Collections.Generic.List<RemoteMicrophoneStats> remoteMicrophoneStats;
        public System.Collections.Generic.List<RemoteVideoSourceStats> remoteWindowShareStats;
        public string userId;

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetidNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetidNative(IntPtr obj, IntPtr id);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetnameNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetnameNative(IntPtr obj, IntPtr name);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteCameraStatsNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetremoteCameraStatsNative(IntPtr obj, IntPtr remoteCameraStats, int size);

        /// <summary>
        /// Turns the collection handle from the matching Get call into a contiguous array of
        /// element pointers and writes its length into size. The constructor pairs each such call
        /// with the matching Free call once it has finished reading.
        /// </summary>
        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteCameraStatsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsFreeremoteCameraStatsArrayNative(IntPtr obj, int size);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteMicrophoneStatsNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetremoteMicrophoneStatsNative(IntPtr obj, IntPtr remoteMicrophoneStats, int size);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteMicrophoneStatsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsFreeremoteMicrophoneStatsArrayNative(IntPtr obj, int size);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteWindowShareStatsNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetremoteWindowShareStatsNative(IntPtr obj, IntPtr remoteWindowShareStats, int size);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetremoteWindowShareStatsArrayNative(IntPtr obj, ref int size);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsFreeremoteWindowShareStatsArrayNative(IntPtr obj, int size);

        [DllImport(importLib)]
        private static extern IntPtr VidyoParticipantStatsGetuserIdNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoParticipantStatsSetuserIdNative(IntPtr obj, IntPtr userId);

        [DllImport(importLib)]
        public static extern IntPtr VidyoParticipantStatsConstructCopyNative(IntPtr obj);

        [DllImport(importLib)]
        public static extern IntPtr VidyoParticipantStatsConstructDefaultNative();

        [DllImport(importLib)]
        public static extern void VidyoParticipantStatsDestructNative(IntPtr obj);

        /// <summary>
        /// Syncs the native object with the current field values and returns its handle. Strings
        /// become native buffers. Each list gets an unmanaged array of pointer-sized slots, filled
        /// with each child's GetObjectPtr result, so children are synced before being handed over.
        /// All temporary buffers are released as soon as the setters return, so anything the native
        /// side keeps past that point has to be its own copy.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            IntPtr idPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative((id != null) ? id : string.Empty);
            IntPtr namePtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative((name != null) ? name : string.Empty);
            // Reserves one pointer slot per element. With three camera entries in a 64-bit process
            // this is 8 * 3 = 24 bytes, later filled at offsets 0, 8 and 16.
            IntPtr remoteCameraStatsListPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * remoteCameraStats.Count);
            int remoteCameraStatsListCount = 0;
            IntPtr remoteMicrophoneStatsListPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * remoteMicrophoneStats.Count);
            int remoteMicrophoneStatsListCount = 0;
            IntPtr remoteWindowShareStatsListPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)) * remoteWindowShareStats.Count);
            int remoteWindowShareStatsListCount = 0;
            IntPtr userIdPtr = MarshalPtrToUtf8.GetInstance().MarshalManagedToNative((userId != null) ? userId : string.Empty);
            // The counter serves as the slot index and, after the loop, as the element count
            // passed to the setter, so an empty list sends a count of zero.
            foreach (RemoteVideoSourceStats obj in remoteCameraStats)
            {
                Marshal.WriteIntPtr(remoteCameraStatsListPtr + (remoteCameraStatsListCount * Marshal.SizeOf(typeof(IntPtr))), obj.GetObjectPtr());
                ++remoteCameraStatsListCount;
            }
            foreach (RemoteMicrophoneStats obj in remoteMicrophoneStats)
            {
                Marshal.WriteIntPtr(remoteMicrophoneStatsListPtr + (remoteMicrophoneStatsListCount * Marshal.SizeOf(typeof(IntPtr))), obj.GetObjectPtr());
                ++remoteMicrophoneStatsListCount;
            }
            foreach (RemoteVideoSourceStats obj in remoteWindowShareStats)
            {
                Marshal.WriteIntPtr(remoteWindowShareStatsListPtr + (remoteWindowShareStatsListCount * Marshal.SizeOf(typeof(IntPtr))), obj.GetObjectPtr());
                ++remoteWindowShareStatsListCount;
            }
            // The setters run only after every buffer and child handle is ready, and the frees
            // follow them, so no buffer is released before the native side has received it.
            VidyoParticipantStatsSetidNative(objPtr, idPtr);
            VidyoParticipantStatsSetnameNative(objPtr, namePtr);
            VidyoParticipantStatsSetremoteCameraStatsNative(objPtr, remoteCameraStatsListPtr, remoteCameraStatsListCount);
            VidyoParticipantStatsSetremoteMicrophoneStatsNative(objPtr, remoteMicrophoneStatsListPtr, remoteMicrophoneStatsListCount);
            VidyoParticipantStatsSetremoteWindowShareStatsNative(objPtr, remoteWindowShareStatsListPtr, remoteWindowShareStatsListCount);
            VidyoParticipantStatsSetuserIdNative(objPtr, userIdPtr);
            Marshal.FreeHGlobal(userIdPtr);
            Marshal.FreeHGlobal(remoteWindowShareStatsListPtr);
            Marshal.FreeHGlobal(remoteMicrophoneStatsListPtr);
            Marshal.FreeHGlobal(remoteCameraStatsListPtr);
            Marshal.FreeHGlobal(namePtr);
            Marshal.FreeHGlobal(idPtr);
            return objPtr;
        }

        /// <summary>
        /// A zero pointer yields a fresh default native record. Any other pointer is
        /// copy-constructed into a new record that this instance owns, leaving obj for the caller
        /// to manage. Field values are then read from the owned record, not from obj.
        /// </summary>
        public ParticipantStats(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
            {
                objPtr = VidyoParticipantStatsConstructDefaultNative();
            }
            else
            {
                objPtr = VidyoParticipantStatsConstructCopyNative(obj);
            }
            System.Collections.Generic.List<RemoteVideoSourceStats> remoteCameraStatsList = new System.Collections.Generic.List<RemoteVideoSourceStats>();
            int remoteCameraStatsArrayCount = 0;
            // The inner call fetches the native collection, and the outer one turns it into a
            // pointer array and sets the count through ref. The count starts at zero, so if it is
            // left unchanged the loop adds nothing and the list stays empty.
            IntPtr remoteCameraStatsArray = VidyoParticipantStatsGetremoteCameraStatsArrayNative(VidyoParticipantStatsGetremoteCameraStatsNative(objPtr), ref remoteCameraStatsArrayCount);
            for (int i = 0; i < remoteCameraStatsArrayCount; ++i)
            {
                // Marshal.SizeOf on an IntPtr value gives the pointer size, so in a 64-bit process
                // element i is read at offset i * 8. Each element pointer is handed to a new
                // wrapper.
                RemoteVideoSourceStats stats = new RemoteVideoSourceStats(Marshal.ReadIntPtr(remoteCameraStatsArray + (i * Marshal.SizeOf(remoteCameraStatsArray))));
                remoteCameraStatsList.Add(stats);
            }
            System.Collections.Generic.List<RemoteMicrophoneStats> remoteMicrophoneStatsList = new System.Collections.Generic.List<RemoteMicrophoneStats>();
            int remoteMicrophoneStatsArrayCount = 0;
            IntPtr remoteMicrophoneStatsArray = VidyoParticipantStatsGetremoteMicrophoneStatsArrayNative(VidyoParticipantStatsGetremoteMicrophoneStatsNative(objPtr), ref remoteMicrophoneStatsArrayCount);
            for (int i = 0; i < remoteMicrophoneStatsArrayCount; ++i)
            {
                RemoteMicrophoneStats stats = new RemoteMicrophoneStats(Marshal.ReadIntPtr(remoteMicrophoneStatsArray + (i * Marshal.SizeOf(remoteMicrophoneStatsArray))));
                remoteMicrophoneStatsList.Add(stats);
            }
            System.Collections.Generic.List<RemoteVideoSourceStats> remoteWindowShareStatsList = new System.Collections.Generic.List<RemoteVideoSourceStats>();
            int remoteWindowShareStatsArrayCount = 0;
            IntPtr remoteWindowShareStatsArray = VidyoParticipantStatsGetremoteWindowShareStatsArrayNative(VidyoParticipantStatsGetremoteWindowShareStatsNative(objPtr), ref remoteWindowShareStatsArrayCount);
            for (int i = 0; i < remoteWindowShareStatsArrayCount; ++i)
            {
                RemoteVideoSourceStats stats = new RemoteVideoSourceStats(Marshal.ReadIntPtr(remoteWindowShareStatsArray + (i * Marshal.SizeOf(remoteWindowShareStatsArray))));
                remoteWindowShareStatsList.Add(stats);
            }
            id = (System.String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoParticipantStatsGetidNative(objPtr));
            name = (System.String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoParticipantStatsGetnameNative(objPtr));
            remoteCameraStats = remoteCameraStatsList;
            remoteMicrophoneStats = remoteMicrophoneStatsList;
            remoteWindowShareStats = remoteWindowShareStatsList;
            userId = (System.String)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoParticipantStatsGetuserIdNative(objPtr));
            // These Free calls come after the loops because those loops read element pointers out
            // of these arrays.
            VidyoParticipantStatsFreeremoteWindowShareStatsArrayNative(remoteWindowShareStatsArray, remoteWindowShareStatsArrayCount);
            VidyoParticipantStatsFreeremoteMicrophoneStatsArrayNative(remoteMicrophoneStatsArray, remoteMicrophoneStatsArrayCount);
            VidyoParticipantStatsFreeremoteCameraStatsArrayNative(remoteCameraStatsArray, remoteCameraStatsArrayCount);
        }

        /// <summary>
        /// Destructs the owned native record when the garbage collector finalizes this wrapper.
        /// There is no Dispose, so the timing of the release follows the GC.
        /// </summary>
        ~ParticipantStats()
        {
            VidyoParticipantStatsDestructNative(objPtr);
        }
    }
}
