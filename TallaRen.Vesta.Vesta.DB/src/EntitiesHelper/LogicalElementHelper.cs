namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>
/// Addresses of new zones under a panel's node: the lowest one that no zone of the panel (in its
/// tree or its lists) and no zone being added holds, fire zone or protection zone alike, since the
/// panel's XML names a zone by its number alone.
/// </summary>
public static class LogicalElementHelper
{
    /// <summary>Address for a new protection zone, or 0 when all are taken.</summary>
    public static int GetAddress(LogicalElement parent, List<Group> groups) =>
        FindFree(ZoneAddresses(parent, groups, new List<Ray>()), Group.MaxGroupAddress) ?? 0;

    /// <summary>Address for a new fire zone, or null when all are taken.</summary>
    public static int? GetAddress(LogicalElement parent, List<Ray> rays) =>
        FindFree(ZoneAddresses(parent, new List<Group>(), rays), Ray.MaxRayAddress);

    private static IEnumerable<int?> ZoneAddresses(LogicalElement parent, List<Group> groups, List<Ray> rays)
    {
        var panel = parent.Device as Panel;
        return Walk(Top(parent)).Select(item => item.Group?.Address ?? item.Ray?.Address)
            .Concat((panel?.Groups ?? new List<Group>()).Concat(groups).Select(item => (int?)item.Address))
            .Concat((panel?.PanelRays ?? new List<Ray>()).Concat(rays).Select(item => item.Address));
    }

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
