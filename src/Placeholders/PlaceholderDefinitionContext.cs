/*
 * Context passed to placeholder definition providers. It keeps one current group and adds
 * placeholders to it.
 */
using System;
using Volo.Abp;

namespace gardenor.abp.notification.Placeholders;

public class PlaceholderDefinitionContext : IPlaceholderDefinitionContext
{
    public IServiceProvider ServiceProvider;
    public PlaceholderGroupDefinition Group { get; set; }

    public PlaceholderDefinitionContext(IServiceProvider serviceProvider)
    {
        this.ServiceProvider = serviceProvider;
    }

    internal PlaceholderGroupDefinition CreateGroup(string name)
    {
        Check.NotNull(name, nameof(name));

        // The same name returns the existing group. A different name replaces it, so the context
        // no longer holds the earlier group's placeholders.
        if (Group == null || Group.Name != name)
        {
            Group = new PlaceholderGroupDefinition(name);
        }

        return Group;
    }

    public PlaceholderDefinition AddPlaceholder(PlaceholderDefinition definition)
    {
        // CreateGroup must run first, or adding a placeholder throws.
        if (Group == null)
        {
            throw new ArgumentNullException(nameof(Group));
        }

        return Group.AddPlaceholder(definition);
    }
}
