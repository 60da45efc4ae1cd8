/*
 * Gives each action its own default value list and is the fallback value provider that the
 * notification module registers. It does not use the action store passed to its base.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public class DefaultNotificationActionValueProvider : NotificationActionValueProvider
{
    /// <summary>
    /// Name this provider reports; an action whose Providers list is not empty must include this
    /// name for the provider to be asked.
    /// </summary>
    public const string ProviderName = "D";

    public DefaultNotificationActionValueProvider(INotificationActionsStore notificationActionStore)
        : base(notificationActionStore)
    {
    }

    public override string Name => ProviderName;

    public async override Task<List<NotificationActionValue>> GetAllAsync(NotificationActionDefinition[] actions)
    {
        // A null DefaultValue becomes an empty list, so every action passed in gets a non-null
        // Value. NotificationActionProvider counts that as an answer, even with zero entries.
        return await Task.FromResult(actions.Select(action => new NotificationActionValue
        {
            Name = action.Name,
            Value = action.DefaultValue ?? Enumerable.Empty<NotificationActionValues>().ToList()
        }).ToList());
    }

    /// <summary>
    /// Returns DefaultValue as stored. GetOrNullValueFromProvidersAsync treats an empty list here
    /// as no answer.
    /// </summary>
    public async override Task<List<NotificationActionValues>> GetOrNullAsync(NotificationActionDefinition action)
    {
        return await Task.FromResult(action.DefaultValue);
    }
}
