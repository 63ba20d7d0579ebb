// Stand-in for the video SDK's statistics types that the vendored stats classes and their
// factories build, with the members the binding calls.
using System;

namespace VidyoClient
{
    public class LocalRendererStreamStats
    {
        private IntPtr objPtr;

        public LocalRendererStreamStats(IntPtr obj)
        {
            objPtr = obj;
        }
    }

    public class ParticipantGenerationStats
    {
        private IntPtr objPtr;

        public ParticipantGenerationStats(IntPtr obj)
        {
            objPtr = obj;
        }
    }

    public class RemoteMicrophoneStats
    {
        private IntPtr objPtr;

        public RemoteMicrophoneStats(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }

    public class RemoteVideoSourceStats
    {
        private IntPtr objPtr;

        public RemoteVideoSourceStats(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }
}
