/*
 * Plugs the notification module into ABP startup. Before services are configured, it hooks service
 * registration so that registered implementations of the action or placeholder definition provider
 * interfaces are recorded and later added to the matching options. During configuration, it adds
 * the default value provider as a value provider type.
 */
using System;
using System.Collections.Generic;
using Volo.Abp;
using Volo.Abp.Modularity;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using gardenor.abp.notification.Placeholders;

namespace gardenor.abp.notification;

public class NotificationModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        AutoAddActionsDefinitionProviders(context.Services);
        AutoAddPlaceholderDefinitionProviders(context.Services);
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<NotificationActionOptions>(options =>
        {
            // Value provider types added after this one are asked before it, because providers are
            // walked in reverse.
            options.ValueProviders.Add<DefaultNotificationActionValueProvider>();
        });
    }

    private static void AutoAddActionsDefinitionProviders(IServiceCollection services)
    {
        var definitionProviders = new List<Type>();

        // The callback runs as each later service is registered, so the list fills during
        // registration. It is read only when the options are built, after registration is done.
        services.OnRegistered(context =>
        {
            if (typeof(INotificationActionsDefinitionProvider).IsAssignableFrom(context.ImplementationType))
            {
                definitionProviders.Add(context.ImplementationType);
            }
        });

        services.Configure<NotificationActionOptions>(options =>
        {
            // AddIfNotContains skips types already in the list, so a type recorded twice is added
            // once.
            options.DefinitionProviders.AddIfNotContains(definitionProviders);
        });
    }

    private static void AutoAddPlaceholderDefinitionProviders(IServiceCollection services)
    {
        var definitionProviders = new List<Type>();

        services.OnRegistered(context =>
        {
            if (typeof(IPlaceholderDefinitionProvider).IsAssignableFrom(context.ImplementationType))
            {
                definitionProviders.Add(context.ImplementationType);
            }
        });

        services.Configure<PlaceholderDefinitionOptions>(options =>
        {
            // Same deferred hand-over as for action definition providers, into the placeholder
            // options.
            options.DefinitionProviders.AddIfNotContains(definitionProviders);
        });
    }
}
