/*
 * Action store that holds nothing. TryRegister makes it the INotificationActionsStore only when no
 * other implementation is already registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

[Dependency(TryRegister = true)]
[ExposeServices(typeof(INotificationActionsStore))]
public class NullNotificationActionStore : INotificationActionsStore, ISingletonDependency
{
    public ILogger<NullNotificationActionStore> Logger { get; set; }

    public NullNotificationActionStore()
    {
        Logger = NullLogger<NullNotificationActionStore>.Instance;
    }

    /// <summary>
    /// Returns null for every name, provider name and key.
    /// </summary>
    public Task<List<NotificationActionValues>> GetOrNullAsync(string name, string providerName, string providerKey)
    {
        return Task.FromResult<List<NotificationActionValues>>(null);
    }

    public Task<List<NotificationActionValue>> GetAllAsync(string[] names, string providerName, string providerKey)
    {
        // Each requested name comes back with an empty list, not null, through the
        // NotificationActionValue constructor.
        return Task.FromResult(names.Select(x => new NotificationActionValue(x, null)).ToList());
    }
}
