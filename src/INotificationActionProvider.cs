/*
 * Resolves the values of notification actions: for several named actions, for every action, or for
 * one action by name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.abp.notification;

public interface INotificationActionProvider
{
    Task<List<NotificationActionValue>> GetAllAsync(string[] names);

    Task<List<NotificationActionValue>> GetAllAsync();

    Task<List<NotificationActionValues>> GetOrNullAsync(string name);
}
