namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>
/// Addresses of new zones under a panel's node: the lowest one that no zone of the panel (in its
/// tree or its lists) and no zone being added holds.
/// </summary>
public static class LogicalElementHelper
{
    /// <summary>Address for a new protection zone, or 0 when all are taken.</summary>
    public static int GetAddress(LogicalElement parent, List<Group> groups) =>
        FindFree(Walk(Top(parent)).Select(item => item.Group?.Address)
            .Concat(((parent.Device as Panel)?.Groups ?? new List<Group>()).Concat(groups).Select(item => (int?)item.Address)), Group.MaxGroupAddress) ?? 0;

    /// <summary>Address for a new fire zone, or null when all are taken.</summary>
    public static int? GetAddress(LogicalElement parent, List<Ray> rays) =>
        FindFree(Walk(Top(parent)).Select(item => item.Ray?.Address)
            .Concat(((parent.Device as Panel)?.PanelRays ?? new List<Ray>()).Concat(rays).Select(item => (int?)item.Address)), Ray.MaxRayAddress);

    /// <summary>
    /// The device's own node, as the XML import makes it: named as the device, under the own node
    /// of its parent (the one in no zone).
    /// </summary>
    public static LogicalElement ForDevice(Device device)
    {
        var element = new LogicalElement
        {
            Device = device,
            Name = device.Name,
            Parent = device.Parent == null ? null : OwnElement(device.Parent)
        };
        device.LogicalElements.Add(element);
        return element;
    }

    /// <summary>The device's own node: the one in no zone.</summary>
    public static LogicalElement? OwnElement(Device device) => device.LogicalElements.FirstOrDefault(item => item.ZoneElement == null);

    private static LogicalElement Top(LogicalElement element) => element.Parent == null ? element : Top(element.Parent);

    private static IEnumerable<LogicalElement> Walk(LogicalElement element) => element.Children.SelectMany(Walk).Prepend(element);

    private static int? FindFree(IEnumerable<int?> taken, int max)
    {
        var set = taken.Where(item => item.HasValue).Select(item => item!.Value).ToHashSet();
        var free = Enumerable.Range(1, max).FirstOrDefault(item => !set.Contains(item));
        return free == 0 ? null : free;
    }
}
