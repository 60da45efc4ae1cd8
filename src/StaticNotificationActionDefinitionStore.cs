/*
 * Builds and serves notification action definitions, grouped by the assembly name of the
 * definition provider that declared them. The two-level dictionary is built lazily on first access
 * by running each registered definition provider in a new scope, and is then reused for the
 * store's lifetime. Lookups flatten the groups, so callers see one list of definitions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public class StaticNotificationActionDefinitionStore : IStaticNotificationActionDefinitionStore, ISingletonDependency
{
    /// <summary>
    /// The outer key is the provider's assembly name; the inner key is the action name.
    /// </summary>
    protected Lazy<IDictionary<string, IDictionary<string, NotificationActionDefinition>>> NotificationActionsDefinitions { get; }
    protected IServiceProvider ServiceProvider { get; }
    protected NotificationActionOptions Options { get; }

    public StaticNotificationActionDefinitionStore(
               IOptions<NotificationActionOptions> options, IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        Options = options.Value;

        NotificationActionsDefinitions = new Lazy<IDictionary<string, IDictionary<string, NotificationActionDefinition>>>(
            CreateActionDefinitions, isThreadSafe: true);
    }

    public async Task<IReadOnlyList<NotificationActionDefinition>> GetAllAsync()
    {
        // Flattens every group into one snapshot list.
        return await Task.FromResult(NotificationActionsDefinitions.Value
            .SelectMany(x => x.Value.Values)
            .ToImmutableList());
    }

    public async Task<NotificationActionDefinition> GetAsync(string name)
    {
        // A null name throws here, and an undefined name throws below.
        Check.NotNull(name, nameof(name));

        var definition = await GetOrNullAsync(name);
        if (definition == null)
        {
            throw new AbpException("Undefined notification action: " + name);
        }

        return definition;
    }

    public async Task<NotificationActionDefinition> GetOrNullAsync(string name)
    {
        // When nothing matches, FirstOrDefault gives a default pair whose Value is null. If two
        // groups define the same name, the first group in enumeration order wins.
        return await Task.FromResult(NotificationActionsDefinitions.Value
        .SelectMany(x => x.Value)
        .FirstOrDefault(x => x.Key == name).Value
     );
    }

    public async Task<string> GetModuleNameByActionAsync(string name)
    {
        // Matches on the definition's Name rather than the dictionary key, and returns null when
        // no group holds the action.
        return await Task.FromResult(NotificationActionsDefinitions.Value
      .FirstOrDefault(category => category.Value.Any(action => action.Value.Name == name)).Key
     );
    }

    protected virtual IDictionary<string, IDictionary<string, NotificationActionDefinition>> CreateActionDefinitions()
    {
        var notifications = new Dictionary<string, IDictionary<string, NotificationActionDefinition>>();
        // The scope is disposed when this method returns, after every provider has run.
        using var scope = ServiceProvider.CreateScope();

        foreach (var definitionProvider in Options
                          .DefinitionProviders
                          .Select(p => scope.ServiceProvider.GetRequiredService(p) as INotificationActionsDefinitionProvider)
                          .ToList())
        {
            var actions = new Dictionary<string, NotificationActionDefinition>();
            // Each provider gets its own empty dictionary, so it cannot see or override another
            // provider's definitions while defining.
            definitionProvider?.Define(new NotificationActionDefintionContext(actions, definitionProvider.GetType().Assembly.GetName().Name));

            if (definitionProvider != null)
            {
                // Providers from the same assembly share one group; a later definition with the
                // same name replaces the earlier one.
                var group = notifications.GetOrAdd(definitionProvider.GetType().Assembly.GetName().Name, () => new Dictionary<string, NotificationActionDefinition>());
                foreach (var action in actions)
                {
                    group[action.Key] = action.Value;
                }
            }
        }

        return notifications;
    }
}
