/*
 * Marks whether a notification concerns the provider side or the patient side.
 */
using System;

namespace DraneTro.Common.Business.Enum
{
    public enum CurrentNotificationState
    {
        provider,
        patient
    }
}
