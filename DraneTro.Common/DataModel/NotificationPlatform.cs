/*
 * Names the push notification services a device may be registered with; the zero default is
 * WindowsNotificationService.
 */
namespace DraneTro.Common.DataModel
{
    public enum NotificationPlatform
    {
        WindowsNotificationService,
        ApplePlatformNotificationService,
        MicrosoftPlatformNotificationService,
        GoogleCloudMessaging,
        AmazonDeviceMessaging,
        SignalR
    }
}
