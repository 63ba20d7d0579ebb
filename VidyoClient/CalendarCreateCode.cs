using System;
#if !(__IOS__ && !__UNIFIED__)
#endif
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace VidyoClient
{
	public enum CalendarCreateCode
	{
		CalendarcreatecodeOk = 0,
		CalendarcreatecodeSvcNotRegistered = 1,
		CalendarcreatecodeLibraryLoadFailed = 2,
		CalendarcreatecodeExistingInstance = 3,
		CalendarcreatecodeCalendarPluginConstructFailure = 4,
		CalendarcreatecodeCalendarPluginInvalidCredentials = 5,
		CalendarcreatecodeCalendarPluginInvalidCalendarId = 6,
		CalendarcreatecodeVidyoCalendarConstructFailure = 7,
		CalendarcreatecodeVidyoCalendarDestroyed = 8,
		CalendarcreatecodeGeneralError = 9,
	}
}
