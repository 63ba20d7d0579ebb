// Stand-in for the video SDK's device types (local and remote media devices, virtual sources,
// camera capabilities), with the members the vendored binding calls.
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public class Device
    {
        public enum DeviceOrientation
        {
        }

        public enum DeviceType
        {
        }
    }

    public class LocalMicrophone
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoLocalMicrophoneGetUserDataNative(IntPtr obj);

        public LocalMicrophone(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class LocalSpeaker
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoLocalSpeakerGetUserDataNative(IntPtr obj);

        public LocalSpeaker(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class LocalMonitor
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoLocalMonitorGetUserDataNative(IntPtr obj);

        public LocalMonitor(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class LocalRenderer
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoLocalRendererGetUserDataNative(IntPtr obj);

        public LocalRenderer(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class LocalWindowShare
    {
        private IntPtr objPtr;

        [DllImport("libVidyoClient", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VidyoLocalWindowShareGetUserDataNative(IntPtr obj);

        public LocalWindowShare(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class RemoteRenderer
    {
        /// <summary>
        /// Nothing here builds this type over a native object, so it has no handle to give.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            return IntPtr.Zero;
        }
    }

    public class VirtualVideoSource
    {
        /// <summary>
        /// Nothing here builds this type over a native object, so it has no handle to give.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            return IntPtr.Zero;
        }
    }

    public class VirtualWindowShare
    {
        /// <summary>
        /// Nothing here builds this type over a native object, so it has no handle to give.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            return IntPtr.Zero;
        }
    }

    public class VideoCapability
    {
        private IntPtr objPtr;

        public VideoCapability(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class CameraControlCapabilities
    {
        private IntPtr objPtr;

        public enum CameraControlDirection
        {
        }

        public CameraControlCapabilities(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }
}
