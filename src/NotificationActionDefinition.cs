/*
 * Describes one notification action: its name, a description, the value providers allowed to
 * supply it, and its default value list.
 */
using System.Collections.Generic;
using System.Linq;
using Volo.Abp;

namespace gardenor.abp.notification;

public class NotificationActionDefinition
{
    public string Name { get; set; }
    public string Description { get; set; }
    public List<string> Providers { get; set; }
    public List<NotificationActionValues> DefaultValue { get; set; }

    /// <summary>
    /// Description falls back to the name. DefaultValue and Providers start as empty lists, and an
    /// empty Providers list lets any provider answer.
    /// </summary>
    public NotificationActionDefinition(string name, string description = null, List<NotificationActionValues> values = null)
    {
        Name = name;
        Description = description ?? name;
        DefaultValue = values ?? Enumerable.Empty<NotificationActionValues>().ToList();
        Providers = Enumerable.Empty<string>().ToList();
    }
}
