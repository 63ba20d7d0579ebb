/*
 * Creates LocalRendererStreamStats wrappers backed by a default native instance; Destroy does
 * nothing.
 */
using System;

namespace VidyoClient
{
    public class LocalRendererStreamStatsFactory
    {
        public static LocalRendererStreamStats Create()
        {
            return new LocalRendererStreamStats(IntPtr.Zero);
        }

        public static void Destroy(LocalRendererStreamStats obj)
        {
            
        }

    }
}
