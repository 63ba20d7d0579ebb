// Stand-in for the video SDK's Participant and User types, with the members the vendored
// binding calls.
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    /// <summary>
    /// Wraps the handle of a native participant.
    /// </summary>
    public class Participant
    {
        private IntPtr objPtr;

        public enum ParticipantHandState
        {
        }

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoParticipantGetUserDataNative(IntPtr obj);

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr VidyoParticipantGetIdNative(IntPtr p);

        public Participant(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }

        public string GetId()
        {
            return (string)MarshalPtrToUtf8.GetInstance().MarshalNativeToManaged(VidyoParticipantGetIdNative(objPtr));
        }
    }

    /// <summary>
    /// Wraps the handle of the native user a room belongs to.
    /// </summary>
    public class User
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoUserGetUserDataNative(IntPtr obj);

        public User(IntPtr obj)
        {
            objPtr = obj;
        }
    }
}
