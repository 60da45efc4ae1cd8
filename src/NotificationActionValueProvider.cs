/*
 * Base for value providers. Subclasses supply a Name, a batch lookup and a single lookup, and can
 * reach the action store through a protected property.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public abstract class NotificationActionValueProvider : INotificationActionValueProvider, ITransientDependency
{
    /// <summary>
    /// Must be unique among registered providers, since the manager throws on duplicates;
    /// definitions list these names in their Providers.
    /// </summary>
    public abstract string Name { get; }

    public abstract Task<List<NotificationActionValue>> GetAllAsync(NotificationActionDefinition[] actions);

    public abstract Task<List<NotificationActionValues>> GetOrNullAsync(NotificationActionDefinition action);

    protected INotificationActionsStore NotificationActionStore { get; }

    protected NotificationActionValueProvider(INotificationActionsStore notificationActionStore)
    {
        NotificationActionStore = notificationActionStore;
    }
}
