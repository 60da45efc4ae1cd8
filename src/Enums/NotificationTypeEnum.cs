namespace gardenor.abp.notification.Enums;

/// <summary>
/// How a message is delivered.
/// </summary>
public enum NotificationTypeEnum
{
    Email,
    Sms
}
