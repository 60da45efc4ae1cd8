/*
 * Receives placeholder definitions from a definition provider.
 */
namespace gardenor.abp.notification.Placeholders;

public interface IPlaceholderDefinitionContext
{
    PlaceholderDefinition AddPlaceholder(PlaceholderDefinition definition);
}
