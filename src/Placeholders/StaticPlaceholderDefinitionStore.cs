/*
 * Serves placeholder groups, by name or as a list, from a dictionary built by running the
 * configured definition providers in the order they are listed. Each provider is resolved from one
 * scope created for the build and is handed one shared context. The context's current group is
 * switched for each provider before Define runs, and the group is then stored under its name. No
 * provider runs until one of the two reads happens.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification.Placeholders;

/// <summary>
/// Built once, on first access. Each provider defines into the group named after its assembly.
/// </summary>
public class StaticPlaceholderDefinitionStore : IStaticPlaceholderDefinitionStore, ISingletonDependency
{
    protected Lazy<IDictionary<string, PlaceholderGroupDefinition>> PlaceholderGroups { get; }
    protected IServiceProvider ServiceProvider { get; }
    protected PlaceholderDefinitionOptions Options { get; }

    public StaticPlaceholderDefinitionStore(
               IOptions<PlaceholderDefinitionOptions> options, IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        Options = options.Value;

        // A thread-safe Lazy makes concurrent first readers wait for a single build instead of
        // running the providers twice.
        PlaceholderGroups = new Lazy<IDictionary<string, PlaceholderGroupDefinition>>(
            CreatePlaceholderGroups, isThreadSafe: true);
    }

    public async Task<IReadOnlyList<PlaceholderGroupDefinition>> GetAllAsync()
    {
        // Returns an immutable copy, so callers cannot change the stored groups.
        return await Task.FromResult(PlaceholderGroups.Value.Values.ToImmutableList());
    }

    public async Task<PlaceholderGroupDefinition> GetOrNullAsync(string name)
    {
        return await Task.FromResult(PlaceholderGroups.Value.GetOrDefault(name));
    }

    /// <summary>
    /// The scope is disposed when the build ends, so any scoped services the providers use live
    /// only for the build.
    /// </summary>
    protected virtual IDictionary<string, PlaceholderGroupDefinition> CreatePlaceholderGroups()
    {
        var groups = new Dictionary<string, PlaceholderGroupDefinition>();
        using var scope = ServiceProvider.CreateScope();
        var context = new PlaceholderDefinitionContext(scope.ServiceProvider);

        foreach (var definitionProvider in Options
                          .DefinitionProviders
                          .Select(p => scope.ServiceProvider.GetRequiredService(p) as IPlaceholderDefinitionProvider)
                          .ToList())
        {
            // A provider whose assembly already has a group defines into that group again.
            context.Group = groups.GetOrDefault(definitionProvider.GetType().Assembly.GetName().Name);
            var group = context.CreateGroup(definitionProvider.GetType().Assembly.GetName().Name);
            definitionProvider.Define(context);
            // Keyed by group name; a second provider from the same assembly writes the entry again
            // under that name.
            groups[group.Name] = group;
        }

        return groups;
    }
}
