/*
 * Exposes the list of value providers that lookups consult.
 */
using System.Collections.Generic;

namespace gardenor.abp.notification;

public interface INotificationActionValueProviderManager
{
    List<INotificationActionValueProvider> Providers { get; }
}
