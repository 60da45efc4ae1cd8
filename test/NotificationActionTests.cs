/*
 * Tests the notification action services end to end, starting a real application per case from one
 * of three modules. The base module adds nothing; one module adds a store and a store-backed value
 * provider; one adds a second provider that reuses the default provider's name. The definition
 * providers and store below return fixed data, so each assertion can tell which provider answered
 * from the body it reads back. StartAsync is shared with the placeholder tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using gardenor.abp.notification.Enums;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Xunit;

namespace gardenor.abp.notification.Tests;

public class NotificationActionTests
{
    /// <summary>
    /// Action modules and placeholder groups are named after the declaring assembly, which here is
    /// this test assembly.
    /// </summary>
    private static readonly string ModuleName = typeof(TestModule).Assembly.GetName().Name;

    [Fact]
    public async Task Declared_actions_are_read_back_from_the_static_store()
    {
        using var application = await StartAsync<TestModule>();
        var store = application.ServiceProvider.GetRequiredService<IStaticNotificationActionDefinitionStore>();

        // The order follows the providers: Created, Shipped and Paid come from the first, and
        // Refunded from the second, which shares this assembly and therefore the module name.
        Assert.Equal(["Created", "Shipped", "Paid", "Refunded"], (await store.GetAllAsync()).Select(a => a.Name));
        Assert.Equal("default", (await store.GetAsync("Created")).DefaultValue.Single().Body);
        Assert.Equal(ModuleName, await store.GetModuleNameByActionAsync("Shipped"));
        Assert.Equal(ModuleName, await store.GetModuleNameByActionAsync("Refunded"));
        // Unknown names split: GetOrNullAsync gives null, while GetAsync throws an AbpException
        // that names the action.
        Assert.Null(await store.GetOrNullAsync("Unknown"));
        var exception = await Assert.ThrowsAsync<AbpException>(() => store.GetAsync("Unknown"));
        Assert.Contains("Unknown", exception.Message);
    }

    [Fact]
    public async Task Values_resolve_to_the_defaults_through_the_three_calls()
    {
        using var application = await StartAsync<TestModule>();
        var provider = application.ServiceProvider.GetRequiredService<INotificationActionProvider>();

        Assert.Equal("default", (await provider.GetOrNullAsync("Created")).Single().Body);
        // An action with no defaults yields null here but an empty list from GetAllAsync, and an
        // unknown name throws instead of returning null.
        Assert.Null(await provider.GetOrNullAsync("Shipped"));
        await Assert.ThrowsAsync<AbpException>(() => provider.GetOrNullAsync("Unknown"));

        var all = (await provider.GetAllAsync()).ToDictionary(v => v.Name, v => v.Value);
        Assert.Equal("default", all["Created"].Single().Body);
        Assert.Empty(all["Shipped"]);

        // Unknown names are dropped from the named batch rather than returned empty or thrown on.
        var named = (await provider.GetAllAsync(["Created", "Shipped", "Unknown"])).ToDictionary(v => v.Name, v => v.Value);
        Assert.Equal(["Created", "Shipped"], named.Keys);
        Assert.Equal("default", named["Created"].Single().Body);
        Assert.Empty(named["Shipped"]);
    }

    [Fact]
    public async Task The_null_store_answers_unless_the_application_registers_its_own()
    {
        // With no application registration, the library's null store is the one resolved.
        using (var application = await StartAsync<TestModule>())
        {
            Assert.IsType<NullNotificationActionStore>(application.ServiceProvider.GetRequiredService<INotificationActionsStore>());
        }

        // StoreTestModule depends on TestModule, so its singleton registration comes later and is
        // the one GetRequiredService returns.
        using (var application = await StartAsync<StoreTestModule>())
        {
            Assert.IsType<TestStore>(application.ServiceProvider.GetRequiredService<INotificationActionsStore>());
        }
    }

    [Fact]
    public async Task A_later_value_provider_wins_where_the_action_lets_it_answer()
    {
        using var application = await StartAsync<StoreTestModule>();
        var provider = application.ServiceProvider.GetRequiredService<INotificationActionProvider>();

        // Created names no allowed providers, so StoreValueProvider, added after the default one,
        // answers with its own name; Paid allows only the default provider and keeps its default.
        Assert.Equal(StoreValueProvider.ProviderName, (await provider.GetOrNullAsync("Created")).Single().Body);
        Assert.Equal("default", (await provider.GetOrNullAsync("Paid")).Single().Body);

        var named = (await provider.GetAllAsync(["Created", "Paid"])).ToDictionary(v => v.Name, v => v.Value);
        Assert.Equal(StoreValueProvider.ProviderName, named["Created"].Single().Body);
        Assert.Equal("default", named["Paid"].Single().Body);
    }

    [Fact]
    public async Task Two_value_providers_with_one_name_throw()
    {
        using var application = await StartAsync<DuplicateNameTestModule>();
        var provider = application.ServiceProvider.GetRequiredService<INotificationActionProvider>();

        // Both providers inherit one name; the clash shows up on the first value request, with the
        // second type named in the message.
        var exception = await Assert.ThrowsAsync<AbpException>(() => provider.GetOrNullAsync("Created"));
        Assert.Contains(nameof(SecondDefaultValueProvider), exception.Message);
    }

    /// <summary>
    /// Creates and initializes an application for the given module; the caller owns it and disposes
    /// it.
    /// </summary>
    internal static async Task<IAbpApplicationWithInternalServiceProvider> StartAsync<TModule>()
        where TModule : IAbpModule
    {
        var application = await AbpApplicationFactory.CreateAsync<TModule>(options => options.UseAutofac());
        await application.InitializeAsync();
        return application;
    }
}

[DependsOn(typeof(NotificationModule))]
public class TestModule : AbpModule
{
}

[DependsOn(typeof(TestModule))]
public class StoreTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddSingleton<INotificationActionsStore, TestStore>();
        // The override test needs both lines: the store replaces the null store, and the value
        // provider is appended after the default one.
        Configure<NotificationActionOptions>(options => options.ValueProviders.Add<StoreValueProvider>());
    }
}

[DependsOn(typeof(TestModule))]
public class DuplicateNameTestModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Adds a provider whose Name is inherited from the default provider, to cause the
        // duplicate-name error.
        Configure<NotificationActionOptions>(options => options.ValueProviders.Add<SecondDefaultValueProvider>());
    }
}

public class TestActionsDefinitionProvider : NotificationActionsDefinitionProvider
{
    public override void Define(INotificationActionDefinitionContext context)
    {
        // Created has a default and no provider list, Shipped has neither, and Paid limits its
        // values to the default provider, giving each test its own case.
        context.Add(
            new NotificationActionDefinition("Created", values: [new(NotificationTypeEnum.Email, NotificationReceiverTypeEnum.User, "default")]),
            new NotificationActionDefinition("Shipped"),
            new NotificationActionDefinition("Paid", values: [new(NotificationTypeEnum.Email, NotificationReceiverTypeEnum.User, "default")])
            {
                Providers = [DefaultNotificationActionValueProvider.ProviderName]
            });
    }
}

public class SecondActionsDefinitionProvider : NotificationActionsDefinitionProvider
{
    public override void Define(INotificationActionDefinitionContext context)
    {
        // A second provider in the same assembly, so its action shares the module name.
        context.Add(new NotificationActionDefinition("Refunded"));
    }
}

/// <summary>
/// An application's own store: it answers every action with one value whose body is the provider's name.
/// </summary>
public class TestStore : INotificationActionsStore
{
    /// <summary>
    /// The name and the key are ignored; putting providerName in the body lets tests see which
    /// value provider reached the store.
    /// </summary>
    public Task<List<NotificationActionValues>> GetOrNullAsync(string name, string providerName, string providerKey)
    {
        return Task.FromResult(Stored(providerName));
    }

    public Task<List<NotificationActionValue>> GetAllAsync(string[] names, string providerName, string providerKey)
    {
        return Task.FromResult(names.Select(name => new NotificationActionValue(name, Stored(providerName))).ToList());
    }

    private static List<NotificationActionValues> Stored(string providerName) => [new(NotificationTypeEnum.Sms, NotificationReceiverTypeEnum.Role, providerName)];
}

/// <summary>
/// Reads from the store under its own name with a null provider key, so TestStore answers every
/// action with the body S.
/// </summary>
public class StoreValueProvider(INotificationActionsStore store) : NotificationActionValueProvider(store)
{
    public const string ProviderName = "S";

    public override string Name => ProviderName;

    public override Task<List<NotificationActionValue>> GetAllAsync(NotificationActionDefinition[] actions)
    {
        return NotificationActionStore.GetAllAsync(actions.Select(a => a.Name).ToArray(), Name, null);
    }

    public override Task<List<NotificationActionValues>> GetOrNullAsync(NotificationActionDefinition action)
    {
        return NotificationActionStore.GetOrNullAsync(action.Name, Name, null);
    }
}

/// <summary>
/// Only the type changes; Name stays the default provider's name.
/// </summary>
public class SecondDefaultValueProvider(INotificationActionsStore store) : DefaultNotificationActionValueProvider(store);
