using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace TallaRen.Vesta.Vesta.DB.Entities;

/// <summary>
/// Layout of a controller's keyboard: keys, leds, sections and shared leds on a grid, each at
/// its <c>Address</c> (numbered row by row, <see cref="Columns"/> to a row).
/// </summary>
public class Keyboard : KeyboardElement, ISvgImageSourse, INoCompareMessage<Keyboard>
{
    /// <summary>Elements to a row of the layout grid.</summary>
    public const int Columns = 4;

    public Guid DeviceGuid { get; set; }

    [JsonIgnore]
    public Device Device { get; set; } = null!;

    public bool CheckConnectRs1 { get; set; }
    public bool CheckConnectRs2 { get; set; }
    public bool CheckLoopRs { get; set; }
    public double FontSize { get; set; }
    public EOrientation Orientation { get; set; }

    /// <summary>Configuration format the keyboard reported; 0 while unknown.</summary>
    public uint Format { get; set; }

    /// <summary>Configuration last written to the keyboard.</summary>
    public string? OldConfig { get; set; }

    /// <summary>Configuration built for the next write.</summary>
    [NotMapped, JsonIgnore]
    public string? NewConfig { get; set; }

    [JsonIgnore] public List<Key> Keys { get; set; } = new();
    [JsonIgnore] public List<Led> Leds { get; set; } = new();
    [JsonIgnore] public List<Section> Sections { get; set; } = new();
    [JsonIgnore] public List<PublicLed> PublicLeds { get; set; } = new();
    [JsonIgnore] public List<AccessKey> AccessKeys { get; set; } = new();

    [NotMapped, JsonIgnore]
    public override string? ParentElementId => Device?.ElementGuid.ToString();

    [NotMapped, JsonIgnore]
    public string SvgSourse => "KeyboardSvg";

    /// <summary>True when what is built now equals what the keyboard holds.</summary>
    public bool CompareConfig() => string.Equals(NewConfig, OldConfig, StringComparison.Ordinal);

    /// <summary>The keyboard's device needs a name and an address.</summary>
    public void Validate()
    {
        SetError("Name", string.IsNullOrWhiteSpace(Device?.Name) ? "Не задано название БИ" : null);
        SetError("Address", Device?.Address == null ? "Не задан адрес БИ" : null);
    }

    /// <summary>Describes how the settings of another copy of this keyboard differ; empty when they agree.</summary>
    public string GetNoCompareMessage(Keyboard element)
    {
        var differences = new List<string>();
        if (element.CheckConnectRs1 != CheckConnectRs1) differences.Add($"{nameof(CheckConnectRs1)}: {CheckConnectRs1} <> {element.CheckConnectRs1}");
        if (element.CheckConnectRs2 != CheckConnectRs2) differences.Add($"{nameof(CheckConnectRs2)}: {CheckConnectRs2} <> {element.CheckConnectRs2}");
        if (element.CheckLoopRs != CheckLoopRs) differences.Add($"{nameof(CheckLoopRs)}: {CheckLoopRs} <> {element.CheckLoopRs}");
        if (element.Device?.TextForLoading != Device?.TextForLoading) differences.Add($"{Device?.TextForLoading} <> {element.Device?.TextForLoading}");
        return string.Join(Environment.NewLine, differences);
    }

    /// <summary>Resets every element of the layout to its empty state, keeping the elements.</summary>
    public void Clear()
    {
        Keys.ForEach(item => item.ClearSetting());
        Leds.ForEach(item => item.ClearSetting());
        Sections.ForEach(item => item.ClearSettings());
        PublicLeds.ForEach(item => item.ClearSettings());
        AccessKeys.Clear();
    }

    public T? LeftMove<T>(T element) where T : KeyboardElement => Move(element, -1, 0);
    public T? RightMove<T>(T element) where T : KeyboardElement => Move(element, 1, 0);
    public T? UpMove<T>(T element) where T : KeyboardElement => Move(element, 0, -1);
    public T? DownMove<T>(T element) where T : KeyboardElement => Move(element, 0, 1);

    /// <summary>The element of the same kind next to the given one in that direction, or null at the edge.</summary>
    private T? Move<T>(T element, int dx, int dy) where T : KeyboardElement
    {
        var items = ElementsOf(element);
        if (items == null || !items.Contains(element)) return null;
        var address = AddressOf(element);
        var column = (address - 1) % Columns + dx;
        if (column < 0 || column >= Columns) return null;
        var target = address + dx + dy * Columns;
        return items.Cast<KeyboardElement>().FirstOrDefault(item => AddressOf(item) == target) as T;
    }

    private System.Collections.IList? ElementsOf(KeyboardElement element) => element switch
    {
        Key => Keys,
        Led => Leds,
        Section => Sections,
        PublicLed => PublicLeds,
        _ => null
    };

    private static int AddressOf(KeyboardElement element) => element switch
    {
        Key key => key.Address,
        Led led => led.Address,
        Section section => section.Address,
        PublicLed publicLed => publicLed.Address,
        _ => 0
    };
}
