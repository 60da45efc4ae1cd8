/*
 * Holds a placeholder name, fixed at construction, and formats it in brackets for display.
 */
namespace gardenor.abp.notification.Placeholders;

public class PlaceholderDefinition
{
    public string Name { get; }

    public PlaceholderDefinition(string name)
    {
        Name = name;
    }

    public override string ToString()
    {
        // A name of "x" gives "[PlaceholderDefinition x]"; a null name leaves it blank.
        return $"[{nameof(PlaceholderDefinition)} {Name}]";
    }
}
