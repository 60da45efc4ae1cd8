/*
 * One entry of an action's value: a notification type, a receiver type and a body text.
 */
using gardenor.abp.notification.Enums;

namespace gardenor.abp.notification;

public class NotificationActionValues
{
    public NotificationTypeEnum NotificationType { get; set; }
    public NotificationReceiverTypeEnum NotificationReceiverType { get; set; }
    public string Body { get; set; } = string.Empty;

    /// <summary>
    /// A null body is stored as an empty string, so Body is not null right after construction.
    /// </summary>
    public NotificationActionValues(NotificationTypeEnum notificationType, NotificationReceiverTypeEnum notificationReceiverType, string body = null)
    {
        this.NotificationType = notificationType;
        this.NotificationReceiverType = notificationReceiverType;
        this.Body = body ?? string.Empty;
    }
}
