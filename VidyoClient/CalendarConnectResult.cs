using System;
#if !(__IOS__ && !__UNIFIED__)
#endif
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace VidyoClient
{
	public enum CalendarConnectResult
	{
		CalendarconnectresultOk = 0,
		CalendarconnectresultNoService = 1,
		CalendarconnectresultConnectionFailed = 2,
		CalendarconnectresultConnectionLost = 3,
		CalendarconnectresultConnectionTimeout = 4,
		CalendarconnectresultInvalidCredentials = 5,
		CalendarconnectresultInvalidCalendarId = 6,
		CalendarconnectresultDisconnected = 7,
		CalendarconnectresultGeneralError = 8,
	}
}
