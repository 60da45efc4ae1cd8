/*
 * Collects the action definitions from one definition provider into a dictionary that the caller
 * owns, keyed by action name and tagged with a group name.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Volo.Abp;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public class NotificationActionDefintionContext : INotificationActionDefinitionContext, ITransientDependency
{
    /// <summary>
    /// The dictionary is the caller's own instance, so definitions added here appear in it
    /// directly.
    /// </summary>
    protected Dictionary<string, NotificationActionDefinition> NotifcationActions { get; }
    public string Group { get; }
    public NotificationActionDefintionContext(Dictionary<string, NotificationActionDefinition> notifcationActions, string group)
    {
        NotifcationActions = notifcationActions;
        Group = group;
    }

    public virtual void Add(params NotificationActionDefinition[] definitions)
    {
        if (definitions.IsNullOrEmpty())
        {
            return;
        }

        foreach (var action in definitions)
        {
            // A null name is stored under the empty key, and a repeated name replaces the earlier
            // definition.
            NotifcationActions[action.Name ?? ""] = action;
        }
    }

    public virtual IReadOnlyList<NotificationActionDefinition> GetAll()
    {
        // Returns a snapshot, so later Add calls do not change a list already returned.
        return NotifcationActions.Values.ToImmutableList();
    }

    public virtual NotificationActionDefinition GetOrNull(string name)
    {
        // Returns null when no definition has that name.
        return NotifcationActions.GetOrDefault(name);
    }
}
