/*
 * Resolves the value lists of notification actions by combining definitions from the static store
 * with the registered value providers. Providers are walked from last registered to first, and the
 * first one that answers for an action wins. The name-filtered GetAllAsync asks each provider for
 * a batch of actions at once. GetOrNullAsync asks providers about one action, and the
 * parameterless GetAllAsync calls it once per defined action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public class NotificationActionProvider : INotificationActionProvider, ITransientDependency
{
    private IStaticNotificationActionDefinitionStore StaticNotificationActionDefinitionStore;
    private readonly INotificationActionValueProviderManager NotificationActionValueProviderManager;


    public NotificationActionProvider(
            IStaticNotificationActionDefinitionStore staticNotificationActionDefinitionStore,
            INotificationActionValueProviderManager notificationActionValueProviderManager)
    {
        StaticNotificationActionDefinitionStore = staticNotificationActionDefinitionStore;
        NotificationActionValueProviderManager = notificationActionValueProviderManager;
    }

    /// <summary>
    /// Names with no definition are dropped without error, and an action no provider answers keeps
    /// a null Value.
    /// </summary>
    public virtual async Task<List<NotificationActionValue>> GetAllAsync(string[] names)
    {
        var result = new Dictionary<string, NotificationActionValue>();
        // For names {"a", "zz"}, where only "a" is defined, the result holds one entry for "a".
        var actionDefinitions = (await StaticNotificationActionDefinitionStore.GetAllAsync()).Where(x => names.Contains(x.Name)).ToList();
        foreach (var actionDefinition in actionDefinitions)
        {
            // Every matched action starts with no value, so the first provider that answers fills it.
            result.Add(actionDefinition.Name, new NotificationActionValue { Name = actionDefinition.Name });
        }

        // With providers registered as [D, X], X is asked first and D only for what X left
        // unanswered.
        foreach (var provider in NotificationActionValueProviderManager.Providers.Reverse<INotificationActionValueProvider>())
        {
            var actionValues = await provider.GetAllAsync(
                     actionDefinitions
                         .Where(x => !x.Providers.Any() || x.Providers.Contains(provider.Name))
                         .ToArray()
                 );

            // Only null counts as no answer here, so an empty list stops the search.
            // GetOrNullValueFromProvidersAsync instead skips empty lists.
            var notNullValues = actionValues.Where(x => x.Value != null).ToList();

            foreach (var actionValue in notNullValues)
            {
                var actionDefinition = actionDefinitions.First(x => x.Name == actionValue.Name);

                // The null check keeps the value from the earlier provider in the reversed order.
                if (result.ContainsKey(actionValue.Name) &&
                     result[actionValue.Name].Value == null)
                {
                    result[actionValue.Name].Value = actionValue.Value;
                }
            }

            // Answered actions are removed so later providers are not asked for them, and the loop
            // ends early once none remain.
            actionDefinitions.RemoveAll(x => notNullValues.Any(v => v.Name == x.Name));

            if (!actionDefinitions.Any())
            {
                break;
            }
        }

        return result.Values.ToList();
    }

    public virtual async Task<List<NotificationActionValue>> GetAllAsync()
    {
        var actionValues = new List<NotificationActionValue>();

        var actionDefinitions = await StaticNotificationActionDefinitionStore.GetAllAsync();
        foreach (var actionDefinition in actionDefinitions)
        {
            // A null result from GetOrNullAsync becomes an empty list through the
            // NotificationActionValue constructor.
            actionValues.Add(new NotificationActionValue(actionDefinition.Name, await GetOrNullAsync(actionDefinition.Name)));
        }

        return actionValues;
    }

    public virtual async Task<List<NotificationActionValues>> GetOrNullAsync(string name)
    {
        // GetAsync throws AbpException when the name is not defined.
        var actionDefinition = await StaticNotificationActionDefinitionStore.GetAsync(name);

        var providers = NotificationActionValueProviderManager.Providers.Reverse<INotificationActionValueProvider>();

        // The same provider restriction as the batch path, in reversed registration order.
        if (actionDefinition.Providers != null && actionDefinition.Providers.Any())
        {
            providers = providers.Where(p => actionDefinition.Providers.Contains(p.Name));
        }

        return await GetOrNullValueFromProvidersAsync(providers, actionDefinition);
    }

    protected async virtual Task<List<NotificationActionValues>> GetOrNullValueFromProvidersAsync(IEnumerable<INotificationActionValueProvider> providers, NotificationActionDefinition action)
    {
        foreach (var provider in providers)
        {
            var value = await provider.GetOrNullAsync(action);
            // Null and empty lists both mean no answer. Null is returned only when no provider
            // gives a non-empty list.
            if (value != null && value.Count > 0)
            {
                return value;
            }
        }

        return null;
    }
}
