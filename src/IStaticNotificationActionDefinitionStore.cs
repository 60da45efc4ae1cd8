/*
 * Reads declared action definitions, all at once or by name, and names the module each one came
 * from; GetAsync throws on an unknown name, while GetOrNullAsync returns null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.abp.notification;

public interface IStaticNotificationActionDefinitionStore
{
    Task<IReadOnlyList<NotificationActionDefinition>> GetAllAsync();

    Task<NotificationActionDefinition> GetAsync(string name);

    Task<NotificationActionDefinition> GetOrNullAsync(string name);

    Task<string> GetModuleNameByActionAsync(string name);
}
