/*
 * Base for classes that add action definitions into a context; the module collects subclass types
 * when they are registered.
 */
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public abstract class NotificationActionsDefinitionProvider
       : INotificationActionsDefinitionProvider, ITransientDependency
{
    public abstract void Define(INotificationActionDefinitionContext context);
}
