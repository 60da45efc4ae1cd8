namespace gardenor.abp.notification.Enums;

/// <summary>
/// Who receives a message.
/// </summary>
public enum NotificationReceiverTypeEnum
{
    User,
    Role
}
