/*
 * Holds the provider type lists that are filled at startup. The static definition store reads the
 * definition provider types, and the value provider manager resolves the value provider types.
 */
using System.Collections.Generic;
using Volo.Abp.Collections;

namespace gardenor.abp.notification;

public class NotificationActionOptions
{
    public ITypeList<INotificationActionsDefinitionProvider> DefinitionProviders { get; }

    /// <summary>
    /// Nothing in this module reads this set.
    /// </summary>
    public HashSet<string> DeletedActions { get; }
    /// <summary>
    /// Order matters. The manager keeps this order and NotificationActionProvider walks it in
    /// reverse, so types added later are asked first.
    /// </summary>
    public ITypeList<INotificationActionValueProvider> ValueProviders { get; }

    public NotificationActionOptions()
    {
        DefinitionProviders = new TypeList<INotificationActionsDefinitionProvider>();
        ValueProviders = new TypeList<INotificationActionValueProvider>();
        DeletedActions = new HashSet<string>();
    }
}
