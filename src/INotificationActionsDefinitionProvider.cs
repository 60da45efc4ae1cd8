/*
 * Declares notification actions into the context it is given.
 */
namespace gardenor.abp.notification;

public interface INotificationActionsDefinitionProvider
{
    void Define(INotificationActionDefinitionContext context);
}
