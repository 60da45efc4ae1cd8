/*
 * A named source of values for action definitions; two registered sources that share a name make
 * value lookups throw.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.abp.notification;

public interface INotificationActionValueProvider
{
    string Name { get; }

    Task<List<NotificationActionValue>> GetAllAsync(NotificationActionDefinition[] actions);

    Task<List<NotificationActionValues>> GetOrNullAsync(NotificationActionDefinition action);
}
