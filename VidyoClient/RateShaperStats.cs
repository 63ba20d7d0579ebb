/*
 * Wraps a native rate-shaper statistics record that holds five unsigned counters. The constructor
 * creates a default record or copies the given one, then reads every counter into a public field.
 * GetObjectPtr pushes the fields back in the same order and returns the owned handle, which the
 * finalizer destructs. The values are plain uints passed by value, so no buffers need allocating
 * or freeing.
 */
using System;
using System.Runtime.InteropServices;

namespace VidyoClient
{
    public class RateShaperStatsFactory
    {
        /// <summary>
        /// Passing a zero pointer makes the constructor build a default native record, so the
        /// fields start from whatever defaults the native side supplies.
        /// </summary>
        public static RateShaperStats Create()
        {
            return new RateShaperStats(IntPtr.Zero);
        }

        /// <summary>
        /// Does nothing; the record is released only when the wrapper's finalizer runs.
        /// </summary>
        public static void Destroy(RateShaperStats obj)
        {
        }
    }

    public class RateShaperStats
    {        
        private const string importLib = "libVidyoClient";
        private IntPtr objPtr;

        /// <summary>
        /// Snapshot of the native counters. Changes here reach the native record only on the next
        /// GetObjectPtr call.
        /// </summary>
        public uint delayNormal, delayRetransmit, dropNormal, packetsNormal, packetsRetransmit;

        [DllImport(importLib)]
        private static extern uint VidyoRateShaperStatsGetdelayNormalNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoRateShaperStatsSetdelayNormalNative(IntPtr obj, uint delayNormal);

        [DllImport(importLib)]
        private static extern uint VidyoRateShaperStatsGetdelayRetransmitNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoRateShaperStatsSetdelayRetransmitNative(IntPtr obj, uint delayRetransmit);

        [DllImport(importLib)]
        private static extern uint VidyoRateShaperStatsGetdropNormalNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoRateShaperStatsSetdropNormalNative(IntPtr obj, uint dropNormal);

        [DllImport(importLib)]
        private static extern uint VidyoRateShaperStatsGetpacketsNormalNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoRateShaperStatsSetpacketsNormalNative(IntPtr obj, uint packetsNormal);

        [DllImport(importLib)]
        private static extern uint VidyoRateShaperStatsGetpacketsRetransmitNative(IntPtr obj);

        [DllImport(importLib)]
        private static extern void VidyoRateShaperStatsSetpacketsRetransmitNative(IntPtr obj, uint packetsRetransmit);

        [DllImport(importLib)]
        public static extern IntPtr VidyoRateShaperStatsConstructCopyNative(IntPtr obj);

        [DllImport(importLib)]
        public static extern IntPtr VidyoRateShaperStatsConstructDefaultNative();

        [DllImport(importLib)]
        public static extern void VidyoRateShaperStatsDestructNative(IntPtr obj);

        /// <summary>
        /// Copies all five fields into the native record before returning its handle, so the caller
        /// always receives a record that matches the current managed values.
        /// </summary>
        public IntPtr GetObjectPtr()
        {
            VidyoRateShaperStatsSetdelayNormalNative(objPtr, delayNormal);
            VidyoRateShaperStatsSetdelayRetransmitNative(objPtr, delayRetransmit);
            VidyoRateShaperStatsSetdropNormalNative(objPtr, dropNormal);
            VidyoRateShaperStatsSetpacketsNormalNative(objPtr, packetsNormal);
            VidyoRateShaperStatsSetpacketsRetransmitNative(objPtr, packetsRetransmit);
            return objPtr;
        }

        /// <summary>
        /// A nonzero obj is copy-constructed rather than adopted, so the caller still owns obj and
        /// this instance owns objPtr.
        /// </summary>
        public RateShaperStats(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
            {
                objPtr = VidyoRateShaperStatsConstructDefaultNative();
            }
            else
            {
                objPtr = VidyoRateShaperStatsConstructCopyNative(obj);
            }
            delayNormal = VidyoRateShaperStatsGetdelayNormalNative(objPtr);
            delayRetransmit = VidyoRateShaperStatsGetdelayRetransmitNative(objPtr);
            dropNormal = VidyoRateShaperStatsGetdropNormalNative(objPtr);
            packetsNormal = VidyoRateShaperStatsGetpacketsNormalNative(objPtr);
            packetsRetransmit = VidyoRateShaperStatsGetpacketsRetransmitNative(objPtr);
        }

        /// <summary>
        /// Runs on garbage collection and destructs objPtr. Handles obtained earlier from
        /// GetObjectPtr must not be used after that.
        /// </summary>
        ~RateShaperStats()
        {
            VidyoRateShaperStatsDestructNative(objPtr);
        }
    }
}
