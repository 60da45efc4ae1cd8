/*
 * Pairs an action name with its value list and can be serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Volo.Abp;

namespace gardenor.abp.notification;

[Serializable]
public class NotificationActionValue : NameValue<List<NotificationActionValues>>
{
    public NotificationActionValue()
    {
    }

    /// <summary>
    /// Null values become an empty list. The parameterless constructor leaves Value null, which
    /// NotificationActionProvider reads as not yet answered.
    /// </summary>
    public NotificationActionValue(string name, List<NotificationActionValues> values)
    {
        this.Name = name;
        this.Value = values ?? Enumerable.Empty<NotificationActionValues>().ToList();
    }
}
