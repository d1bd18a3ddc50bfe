using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities.Devices;

/// <summary>Fire-alarm zone (or partition) of a panel, with the exits it drives.</summary>
public class Ray : ICopySettings<Ray>
{
    /// <summary>Highest zone address a panel takes.</summary>
    public const int MaxRayAddress = 255;

    /// <summary>Most devices one fire zone holds.</summary>
    public const int MaxDevicesInZone = 32;

    [JsonIgnore]
    public Guid ElementGuid { get; set; }

    public string? Name { get; set; }
    public int? Address { get; set; }
    public ERayType ERayType { get; set; }
    public EAlgorithm Algorithm { get; set; }
    public EStateBlocked Blocked { get; set; }
    public EStateWhileReask Reask { get; set; }
    public int ReaskTime { get; set; }

    [JsonIgnore]
    public Panel? ParentPanel { get; set; }

    /// <summary>The zone's root node in the logical tree.</summary>
    [JsonIgnore]
    public LogicalElement? LogicalElement { get; set; }

    /// <summary>Outputs driven by this zone (the other side is <see cref="Device.ExitsRays"/>).</summary>
    [JsonIgnore]
    public List<Device> ExitsDevices { get; set; } = new();

    [NotMapped, JsonIgnore]
    public int MaxAddress => MaxRayAddress;

    [NotMapped, JsonIgnore]
    public string AddressString => ParentPanel == null ? Address.ToString() : $"{ParentPanel.Address}.{Address}";

    [NotMapped, JsonIgnore]
    public List<Entity> FireDevicesList => ExitsBySignal(EExitTypeSignal.OnFire);

    [NotMapped, JsonIgnore]
    public List<Entity> AttentionDevicesList => ExitsBySignal(EExitTypeSignal.OnAttention);

    [NotMapped, JsonIgnore]
    public List<Entity> DefectDevicesList => ExitsBySignal(EExitTypeSignal.OnFailure);

    /// <summary>Detectors and inputs of the zone: the devices of the root node's leaves.</summary>
    [NotMapped, JsonIgnore]
    public int CountDetector => GetLogicalElements().Count(item => item.Device != null);

    private List<Entity> ExitsBySignal(EExitTypeSignal signal) =>
        ExitsDevices.OfType<ExitDevice>().Where(item => item.Signal == signal).Cast<Entity>().ToList();

    /// <summary>Takes over the zone settings of another zone (not its name, address or panel).</summary>
    public void CopySetting(Ray element)
    {
        Algorithm = element.Algorithm;
        Blocked = element.Blocked;
        Reask = element.Reask;
        ReaskTime = element.ReaskTime;
    }

    /// <summary>Every node under the zone's root.</summary>
    public IEnumerable<LogicalElement> GetLogicalElements()
    {
        if (LogicalElement == null) yield break;
        var stack = new Stack<LogicalElement>(LogicalElement.Children);
        while (stack.Count > 0)
        {
            var item = stack.Pop();
            yield return item;
            item.Children.ForEach(stack.Push);
        }
    }

    /// <summary>Number of devices in the zone.</summary>
    public int GetDevicesInZone() => CountDetector;

    /// <summary>Most devices this zone may hold.</summary>
    public int ReadLogicalMax() => MaxDevicesInZone;
}
