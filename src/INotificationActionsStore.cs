/*
 * Reads stored action values, for one action or for several, scoped by a provider name and a
 * provider key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.abp.notification;

public interface INotificationActionsStore
{
    Task<List<NotificationActionValues>> GetOrNullAsync(string name, string providerName, string providerKey);

    Task<List<NotificationActionValue>> GetAllAsync(string[] names, string providerName, string providerKey);
}
