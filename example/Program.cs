/*
 * Starts an ABP application that depends on the notification module and prints what the library
 * resolves. It lists every declared action with its module, defaults and current value, then runs
 * a batch lookup by name. It then shows how an unknown name is answered in two ways, and lists the
 * placeholder groups. The two definition providers at the end supply the data being printed, and
 * this code never calls them itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using gardenor.abp.notification;
using gardenor.abp.notification.Enums;
using gardenor.abp.notification.Placeholders;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

// Services are resolved only after InitializeAsync; the application is shut down at the end and
// then disposed by the using declaration.
using var application = await AbpApplicationFactory.CreateAsync<ExampleModule>(options => options.UseAutofac());
await application.InitializeAsync();

var definitions = application.ServiceProvider.GetRequiredService<IStaticNotificationActionDefinitionStore>();
var values = application.ServiceProvider.GetRequiredService<INotificationActionProvider>();

// Prints null apart from an empty list, because an action without defaults comes back as null from
// GetOrNullAsync but as an empty list from GetAllAsync.
static string Show(List<NotificationActionValues> list) =>
    list == null ? "null" : "[" + string.Join(", ", list.Select(v => $"{v.NotificationType}/{v.NotificationReceiverType}: {v.Body}")) + "]";

foreach (var action in await definitions.GetAllAsync())
{
    Console.WriteLine($"{action.Name} ({action.Description}), module {await definitions.GetModuleNameByActionAsync(action.Name)}");
    Console.WriteLine($"  defaults: {Show(action.DefaultValue)}; value: {Show(await values.GetOrNullAsync(action.Name))}");
}

// Order.Unknown is not declared, so it is left out of the result rather than returned empty.
foreach (var value in await values.GetAllAsync(["Order.Created", "Order.Shipped", "Order.Unknown"]))
{
    Console.WriteLine($"GetAllAsync(names): {value.Name} = {Show(value.Value)}");
}

Console.WriteLine($"Order.Unknown definition: {(await definitions.GetOrNullAsync("Order.Unknown"))?.Name ?? "null"}");
// The definition store answers an unknown name with null, but the value provider throws
// AbpException for it.
try
{
    await values.GetOrNullAsync("Order.Unknown");
}
catch (AbpException exception)
{
    Console.WriteLine($"Order.Unknown value: {exception.Message}");
}

foreach (var group in await application.ServiceProvider.GetRequiredService<IStaticPlaceholderDefinitionStore>().GetAllAsync())
{
    Console.WriteLine($"Placeholder group {group.Name}: {string.Join(", ", group.Placeholders.Select(p => p.Name))}");
}

await application.ShutdownAsync();

[DependsOn(typeof(NotificationModule))]
public class ExampleModule : AbpModule
{
}

public class ExampleNotificationActionsDefinitionProvider : NotificationActionsDefinitionProvider
{
    public override void Define(INotificationActionDefinitionContext context)
    {
        context.Add(
            new NotificationActionDefinition("Order.Created", "An order was placed",
            [
                new NotificationActionValues(NotificationTypeEnum.Email, NotificationReceiverTypeEnum.User, "Thank you for your order."),
                new NotificationActionValues(NotificationTypeEnum.Sms, NotificationReceiverTypeEnum.Role, "A new order came in.")
            ]),
            new NotificationActionDefinition("Order.Shipped"));
    }
}

public class ExamplePlaceholderDefinitionProvider : PlaceholderDefinitionProvider
{
    public override void Define(IPlaceholderDefinitionContext context)
    {
        context.AddPlaceholder(new PlaceholderDefinition("UserName"));
        context.AddPlaceholder(new PlaceholderDefinition("OrderNumber"));
    }
}
