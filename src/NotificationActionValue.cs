using System.Linq;

namespace gardenor.abp.notification;

/// <summary>
/// A pair of an action name and its list of message settings.
/// </summary>
[System.Serializable]
public class NotificationActionValue : Volo.Abp.NameValue<System.Collections.Generic.List<NotificationActionValues>>
{
    public NotificationActionValue()
    {
    }

    public NotificationActionValue(string name, System.Collections.Generic.List<NotificationActionValues> values)
    {
        this.Name = name;
        // A null list is stored as an empty one, so Value is never null after this constructor.
        this.Value = values ?? Enumerable.Empty<NotificationActionValues>().ToList();
    }
}
