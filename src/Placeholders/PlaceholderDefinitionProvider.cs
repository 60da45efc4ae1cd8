/*
 * Base for classes that define placeholders into a placeholder context.
 */
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification.Placeholders;

public abstract class PlaceholderDefinitionProvider : IPlaceholderDefinitionProvider, ITransientDependency
{
    public abstract void Define(IPlaceholderDefinitionContext context);
}
