using System;
#if !(__IOS__ && !__UNIFIED__)
#endif
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace VidyoClient
{
	public enum CalendarCapabilityKey
	{
		CalendarcapabilitykeySSO = 0,
		CalendarcapabilitykeyWebUrl = 1,
		CalendarcapabilitykeyWebUrlAutodiscovery = 2,
		CalendarcapabilitykeyUsername = 3,
		CalendarcapabilitykeyPassword = 4,
	}
}
