/*
 * Reads placeholder groups, all at once or one by name, and returns null for an unknown name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace gardenor.abp.notification.Placeholders;

public interface IStaticPlaceholderDefinitionStore
{
    Task<IReadOnlyList<PlaceholderGroupDefinition>> GetAllAsync();

    Task<PlaceholderGroupDefinition> GetOrNullAsync(string name);
}
