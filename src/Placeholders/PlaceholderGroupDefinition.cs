/*
 * A named group of placeholder definitions kept in insertion order, with lookup by name.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Volo.Abp;

namespace gardenor.abp.notification.Placeholders;

public class PlaceholderGroupDefinition
{
    public string Name { get; }
    private readonly List<PlaceholderDefinition> placeholders;
    /// <summary>
    /// Each read makes a new immutable copy, so callers cannot change the group, and a loop over it
    /// sees a snapshot.
    /// </summary>
    public IReadOnlyList<PlaceholderDefinition> Placeholders => placeholders.ToImmutableList();

    protected internal PlaceholderGroupDefinition(string name)
    {
        Name = name;
        placeholders = [];
    }

    public virtual PlaceholderDefinition AddPlaceholder(PlaceholderDefinition placeholder)
    {
        // Names are not checked for duplicates; a lookup returns the first placeholder added with
        // that name.
        placeholders.Add(placeholder);
        return placeholder;
    }
    public override string ToString()
    {
        return $"[{nameof(PlaceholderGroupDefinition)} {Name}]";
    }

    public PlaceholderDefinition GetPlaceholderOrNull(string name)
    {
        // Check.NotNull throws for a null name.
        Check.NotNull(name, nameof(name));

        return GetPlaceholderOrNull(this.Placeholders, name);
    }

    /// <summary>
    /// Linear scan with exact, case-sensitive string comparison.
    /// </summary>
    private PlaceholderDefinition GetPlaceholderOrNull(IReadOnlyList<PlaceholderDefinition> placeholders, string name)
    {
        foreach (var placeholder in placeholders)
        {
            if (placeholder.Name == name)
            {
                return placeholder;
            }
        }

        return null;
    }
}
