// Stand-in for ABP's Autofac integration (the Volo.Abp.Autofac package), which no registry here
// serves. It does only the part that this module needs: when the container is built, it runs the
// OnRegistered callbacks for each registration that has an implementation type, then builds the
// default Microsoft container. It applies no interceptors and uses no Autofac.
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp;

public static class AbpAutofacAbpApplicationCreationOptionsExtensions
{
    public static void UseAutofac(this AbpApplicationCreationOptions options)
    {
        options.Services.AddSingleton<IServiceProviderFactory<IServiceCollection>>(new AbpAutofacServiceProviderFactory());
    }
}

public class AbpAutofacServiceProviderFactory : IServiceProviderFactory<IServiceCollection>
{
    public IServiceCollection CreateBuilder(IServiceCollection services)
    {
        return services;
    }

    public IServiceProvider CreateServiceProvider(IServiceCollection services)
    {
        var registrationActions = services.GetRegistrationActionList();
        foreach (var service in services.ToList())
        {
            var implementationType = service.IsKeyedService ? service.KeyedImplementationType : service.ImplementationType;
            if (implementationType == null)
            {
                continue;
            }

            var context = new OnServiceRegistredContext(service.ServiceType, implementationType, service.ServiceKey);
            foreach (var registrationAction in registrationActions)
            {
                registrationAction(context);
            }
        }

        return services.BuildServiceProvider();
    }
}
