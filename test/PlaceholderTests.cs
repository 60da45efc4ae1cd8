/*
 * Checks that placeholders declared in the test assembly come back as one group named after that
 * assembly, in declaration order, and that an unknown group name gives null.
 */
using System.Linq;
using System.Threading.Tasks;
using gardenor.abp.notification.Placeholders;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace gardenor.abp.notification.Tests;

public class PlaceholderTests
{
    [Fact]
    public async Task Declared_placeholders_are_read_back_by_their_group()
    {
        using var application = await NotificationActionTests.StartAsync<TestModule>();
        var store = application.ServiceProvider.GetRequiredService<IStaticPlaceholderDefinitionStore>();
        var groupName = typeof(TestModule).Assembly.GetName().Name;

        // The test expects a single group, the one filled by TestPlaceholderDefinitionProvider.
        Assert.Equal([groupName], (await store.GetAllAsync()).Select(g => g.Name));
        var group = await store.GetOrNullAsync(groupName);
        // Placeholders keep the order in which they were added.
        Assert.Equal(["UserName", "OrderNumber"], group.Placeholders.Select(p => p.Name));
        Assert.Equal("UserName", group.GetPlaceholderOrNull("UserName").Name);
        Assert.Null(await store.GetOrNullAsync("Unknown"));
    }
}

public class TestPlaceholderDefinitionProvider : PlaceholderDefinitionProvider
{
    public override void Define(IPlaceholderDefinitionContext context)
    {
        context.AddPlaceholder(new PlaceholderDefinition("UserName"));
        context.AddPlaceholder(new PlaceholderDefinition("OrderNumber"));
    }
}
