using System;
#if !(__IOS__ && !__UNIFIED__)
#endif
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace VidyoClient
{
	public enum CalendarServiceStatus
	{
		CalendarservicestatusInit = 0,
		CalendarservicestatusLoaded = 1,
		CalendarservicestatusLoadError = 2,
		CalendarservicestatusInvalidVersion = 3,
		CalendarservicestatusDllNotFound = 4,
		CalendarservicestatusApiProcError = 5,
		CalendarservicestatusPluginSvcNotInstalled = 6,
		CalendarservicestatusPluginSvcNotActive = 7,
		CalendarservicestatusPluginSvcAuthRequired = 8,
		CalendarservicestatusUnloaded = 9,
	}
}
