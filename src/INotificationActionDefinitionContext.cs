/*
 * Collects action definitions while providers define them, and reads them back as a list or by
 * name.
 */
using System.Collections.Generic;

namespace gardenor.abp.notification;

public interface INotificationActionDefinitionContext
{
    void Add(params NotificationActionDefinition[] definitions);

    IReadOnlyList<NotificationActionDefinition> GetAll();

    NotificationActionDefinition GetOrNull(string name);
}
