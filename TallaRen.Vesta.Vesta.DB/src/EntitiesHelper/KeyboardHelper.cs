/*
 * Builds the empty keyboard of a display or control unit from a per-type count of keys, leds and
 * sections, and copies one keyboard's settings onto another. AddKeyboard numbers every element
 * from 1 and adds one shared led per ELedType value. PasteKeyboardSettings matches keys, leds and
 * sections by address and shared leds by type, so it lines up keyboards numbered as AddKeyboard
 * numbers them. List settings go through Replace, which leaves the target holding the same items
 * as the source.
 */
namespace TallaRen.Vesta.Vesta.DB.EntitiesHelper;

/// <summary>Keyboard layouts of the display and control units.</summary>
public static class KeyboardHelper
{
    /// <summary>Keys, leds and sections of each layout; other units have the common one.</summary>
    private static readonly Dictionary<EDeviceType, (int Keys, int Leds, int Sections)> Layouts = new()
    {
        [EDeviceType.D64] = (8, 64, 0),
        [EDeviceType.Dc3232] = (32, 32, 0),
        [EDeviceType.DCWF] = (16, 16, 0),
        [EDeviceType.ControlPanel] = (16, 16, 8),
        [EDeviceType.Indicator] = (0, 0, 8)
    };

    /// <summary>
    /// Used for any type missing from Layouts: 16 keys, 16 leds and no sections.
    /// </summary>
    private static readonly (int Keys, int Leds, int Sections) CommonLayout = (16, 16, 0);

    /// <summary>
    /// An empty keyboard for the device: its keys, leds and sections numbered from 1, and one
    /// shared led of each kind.
    /// </summary>
    public static Keyboard AddKeyboard(Device device)
    {
        // A ControlPanel gives 16 keys, 16 leds and 8 sections; an Indicator gives 8 sections and
        // no keys or leds.
        var (keys, leds, sections) = Layouts.GetValueOrDefault(device.Type, CommonLayout);
        var keyboard = new Keyboard
        {
            Device = device,
            DeviceGuid = device.ElementGuid,
            Name = device.Name
        };
        // Range(1, n) yields addresses 1 to n, each element named by its number; a count of 0 adds
        // none.
        keyboard.Keys.AddRange(Enumerable.Range(1, keys).Select(item => new Key { Address = item, Name = item.ToString(), Keyboard = keyboard }));
        keyboard.Leds.AddRange(Enumerable.Range(1, leds).Select(item => new Led { Address = item, Name = item.ToString(), Keyboard = keyboard }));
        keyboard.Sections.AddRange(Enumerable.Range(1, sections).Select(item => new Section { Address = item, Name = item.ToString(), Keyboard = keyboard }));
        // Addresses follow the order of the enum's values, 1 for the first; each led is named by
        // its enum member.
        keyboard.PublicLeds.AddRange(Enum.GetValues<ELedType>().Select((item, index) => new PublicLed
        {
            Address = index + 1,
            Type = item,
            Name = item.ToString(),
            Keyboard = keyboard
        }));
        return keyboard;
    }

    /// <summary>
    /// Gives the target keyboard the settings of the source: each key, led, section and shared led
    /// takes those of the one at the same address; elements the source lacks keep theirs.
    /// </summary>
    public static void PasteKeyboardSettings(Keyboard source, Keyboard target)
    {
        target.FontSize = source.FontSize;
        target.Orientation = source.Orientation;
        target.CheckConnectRs1 = source.CheckConnectRs1;
        target.CheckConnectRs2 = source.CheckConnectRs2;
        target.CheckLoopRs = source.CheckLoopRs;
        // Only the target's elements are visited: a source element with no partner at its address
        // is skipped, and the target keeps its own count.
        target.Keys.ForEach(key =>
        {
            var from = source.Keys.FirstOrDefault(item => item.Address == key.Address);
            if (from == null) return;
            key.Type = from.Type;
            key.Action = from.Action;
            key.Access = from.Access;
            key.ESwitchElement = from.ESwitchElement;
            key.Description = from.Description;
            key.FontSize = from.FontSize;
            key.Orientation = from.Orientation;
            // After Replace the target's lists hold the same items as the source's, so both
            // keyboards point at the same access keys and logical elements.
            Replace(key.AccessKeys, from.AccessKeys);
            Replace(key.DeviceLogicalElements, from.DeviceLogicalElements);
            Replace(key.ZoneLogicalElements, from.ZoneLogicalElements);
        });
        target.Leds.ForEach(led =>
        {
            var from = source.Leds.FirstOrDefault(item => item.Address == led.Address);
            if (from == null) return;
            led.Mode = from.Mode;
            led.Sound = from.Sound;
            led.ESwitchElement = from.ESwitchElement;
            led.Description = from.Description;
            led.FontSize = from.FontSize;
            led.Orientation = from.Orientation;
            Replace(led.DeviceLogicalElements, from.DeviceLogicalElements);
            Replace(led.ZoneLogicalElements, from.ZoneLogicalElements);
        });
        target.Sections.ForEach(section =>
        {
            var from = source.Sections.FirstOrDefault(item => item.Address == section.Address);
            if (from == null) return;
            section.Zone = from.Zone;
            section.LeakageSound = from.LeakageSound;
            section.Description = from.Description;
            section.FontSize = from.FontSize;
            section.Orientation = from.Orientation;
            Replace(section.FireZones, from.FireZones);
            Replace(section.DoorDevices, from.DoorDevices);
            Replace(section.LeakageDevices, from.LeakageDevices);
            Replace(section.DoneOkDevices, from.DoneOkDevices);
        });
        target.PublicLeds.ForEach(publicLed =>
        {
            // Shared leds are matched by Type, so their addresses need not agree.
            var from = source.PublicLeds.FirstOrDefault(item => item.Type == publicLed.Type);
            if (from == null) return;
            publicLed.FailType = from.FailType;
            publicLed.Sound = from.Sound;
            publicLed.Use = from.Use;
            Replace(publicLed.Devices, from.Devices);
        });
    }

    private static void Replace<T>(List<T> target, List<T> source)
    {
        // The source is copied before Clear so that pasting a list onto itself, as when source and
        // target are the same keyboard, does not leave it empty.
        var items = source.ToList();
        target.Clear();
        target.AddRange(items);
    }
}
