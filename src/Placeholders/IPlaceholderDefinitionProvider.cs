/*
 * Declares placeholders into the context it is given.
 */
namespace gardenor.abp.notification.Placeholders;

public interface IPlaceholderDefinitionProvider
{
    void Define(IPlaceholderDefinitionContext context);
}
