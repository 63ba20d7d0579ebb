/*
 * Creates participant generation statistics objects, built from a zero pointer; Destroy has an
 * empty body.
 */
using System;

namespace VidyoClient
{
	public class ParticipantGenerationStatsFactory
	{
		public static ParticipantGenerationStats Create()
		{
			return new ParticipantGenerationStats(IntPtr.Zero /*construct default*/);
		}

		public static void Destroy(ParticipantGenerationStats obj)
		{
		}
	}
}
