/*
 * Creates participant statistics objects from a zero pointer; Destroy does nothing with its
 * argument.
 */
using System;

namespace VidyoClient
{
	public class ParticipantStatsFactory
	{
		public static ParticipantStats Create()
		{
			return new ParticipantStats(IntPtr.Zero /*construct default*/);
		}

		public static void Destroy(ParticipantStats obj)
		{

		}


	}
}
