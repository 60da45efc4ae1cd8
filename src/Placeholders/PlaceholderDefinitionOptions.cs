/*
 * Holds the placeholder definition provider types that the module collects during registration.
 */
using Volo.Abp.Collections;

namespace gardenor.abp.notification.Placeholders;

public class PlaceholderDefinitionOptions
{
    public ITypeList<IPlaceholderDefinitionProvider> DefinitionProviders { get; }

    public PlaceholderDefinitionOptions()
    {
        DefinitionProviders = new TypeList<IPlaceholderDefinitionProvider>();
    }
}
