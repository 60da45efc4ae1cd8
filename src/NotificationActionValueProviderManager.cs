/*
 * Builds the list of value provider instances once, on first use, from the types in
 * NotificationActionOptions.ValueProviders and in their registration order. It rejects providers
 * that share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.DependencyInjection;

namespace gardenor.abp.notification;

public class NotificationActionValueProviderManager : INotificationActionValueProviderManager, ISingletonDependency
{
    public List<INotificationActionValueProvider> Providers => LazyProviders.Value;

    protected NotificationActionOptions Options { get; }
    protected IServiceProvider ServiceProvider { get; }

    private readonly Lazy<List<INotificationActionValueProvider>> LazyProviders;

    public NotificationActionValueProviderManager(
        IServiceProvider serviceProvider,
        IOptions<NotificationActionOptions> options)
    {
        Options = options.Value;
        ServiceProvider = serviceProvider;
        // The thread-safe Lazy builds the list only once even under concurrent first access, and
        // the options are read when that happens.
        LazyProviders = new Lazy<List<INotificationActionValueProvider>>(
            GetProviders,
            isThreadSafe: true
        );
    }

    protected virtual List<INotificationActionValueProvider> GetProviders()
    {
        var providers = Options
                      .ValueProviders
                      .Select(type => ServiceProvider.GetRequiredService(type) as INotificationActionValueProvider)
                      .ToList();

        // Only the first duplicate group is reported. For example, two providers both named "D"
        // give an exception listing both type names.
        var duplicateNames = providers.GroupBy(p => p.Name).FirstOrDefault(x => x.Count() > 1);
        if (duplicateNames != null)
        {
            throw new AbpException($"Duplicate notification action value provider name detected: {duplicateNames.Key}. Providers:{Environment.NewLine}{duplicateNames.Select(p => p.GetType().FullName).JoinAsString(Environment.NewLine)}");
        }

        return providers;
    }
}
