/*
 * Turns a panel, display unit or Modbus extender from the configuration into an XML element named
 * PanelConfig. Each Add*Config method first calls its builder to get a model, then writes the
 * model's string, int and long properties as attributes by reflection. After that it appends child
 * elements by hand for the lists, such as panels, devices, zones, keys, LEDs, sections and
 * buttons. SetAttribute drops null values, so missing data leaves no attribute behind.
 * IsNeedReturn runs before writing and lets the user drop configurations that fail the check.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Xml;
using TallaRen.Vesta.Common.BuilderXML.Model;
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Configurator.BuilderXML.Builder;
using TallaRen.Vesta.Configurator.BuilderXML.Model.Builder;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.XtraEditors.DXErrorProvider;

namespace TallaRen.Vesta.Configurator.BuilderXML;

/// <summary>
/// Configuration → XML: builds the configuration model of a panel, display unit or Modbus
/// extender and writes it as the element that ImportXML reads back (root "PanelConfig").
/// </summary>
internal static class ExportXML
{
    /// <summary>
    /// All three root methods give their root element this name.
    /// </summary>
    private const string RootName = "PanelConfig";

    /// <summary>
    /// Attribute names that are not the camel-case property name (as ImportXML reads them).
    /// </summary>
    private static readonly Dictionary<string, string> AttributeNames = new()
    {
        [nameof(PanelConfig.KeepAttentionMsg)] = "keepAttenMsg",
        [nameof(ModbusConfig.ModbusBaud)] = "modbus_baud",
        [nameof(ModbusConfig.ModbusParity)] = "modbus_parity",
    };

    #region Root configurations

    public static (XmlElement Element, PanelConfig Config) AddPanelConfig(XmlDocument document, Device device, uint format,
        List<Device> rootDevices, ObservableCollection<Tactic> globalTactics, IRepositoryManager manager)
    {
        // The cast requires a Panel; any other device type throws InvalidCastException here.
        var config = BuilderPanelConfig.BuildPanelConfig((Panel)device, format, rootDevices, globalTactics, manager);
        // The panel's script is written back as the text it was read or typed in.
        config.Script ??= ((Panel)device).Script?.Code;
        var root = document.CreateElement(RootName);
        // In the panel configuration, aux data follows the root attributes directly and comes
        // before all list elements; the display-unit configuration writes it last.
        AddAttributes(root, config);
        AddAuxData(root, config.AuxDate);
        config.Panels.ForEach(item => root.AppendChild(CreatePanel(document, item)));
        config.Devices.ForEach(item => root.AppendChild(CreateElement(document, "device", item, item.TextForLoading)));
        config.Zones.ForEach(item =>
        {
            // Only three zone kinds are written. A zone of any other runtime type maps to null and
            // is skipped entirely rather than written without a type.
            var zoneType = item switch
            {
                ZKPS => "zkps",
                APT => "apt",
                ONOFF => "on_off",
                _ => null
            };
            if (zoneType == null)
                return;

            var zone = document.CreateElement("zone");
            zone.SetAttribute("type", zoneType);
            AddAttributes(zone, item);
            // The zone name goes into the element text, which is why AddAttributes skips Name.
            zone.InnerText = item.Name ?? string.Empty;
            root.AppendChild(zone);
        });
        config.Links.ForEach(item => root.AppendChild(CreateElement(document, "extStart", item)));
        config.CommonRooms.ForEach(item => root.AppendChild(CreateElement(document, "commonRoom", item)));
        if (!string.IsNullOrEmpty(config.Script))
        {
            var script = document.CreateElement("script");
            // InnerXml parses the script as markup, so its tags become child nodes, and text that
            // is not well-formed XML makes this assignment throw an XmlException.
            script.InnerXml = config.Script;
            root.AppendChild(script);
        }

        AddButtons(document, root, config.Buttons);
        return (root, config);
    }

    public static (XmlElement Element, KeyboardConfig Config) AddKeyboardConfig(XmlDocument document, Keyboard keyboard, uint format,
        List<Device> rootDevices, IRepositoryManager manager)
    {
        var config = BuilderKeyboardConfig.BuildKeyboardConfig(keyboard, format, rootDevices, manager);
        var root = document.CreateElement(RootName);
        AddAttributes(root, config);
        config.Panels.ForEach(item => root.AppendChild(CreatePanel(document, item)));
        // The comparison relies on enum order: every EKeyType declared up to AutoOnSection is
        // named by GetTypeString, and any later value gets key_{Id}.
        config.Keys.ForEach(key =>
        {
            // Numbered, reset, test and section keys are named as ImportXML reads them; keys of
            // other kinds are written as numbered keys.
            var name = (int)key.Type <= (int)EKeyType.AutoOnSection
                ? key.Type.GetTypeString(key.Id, config.DeviceType)
                : $"key_{key.Id}";
            var element = document.CreateElement(name);
            SetAttribute(element, "access", key.Access);
            // The action is written whenever the name came out as key_{Id}, including when
            // GetTypeString itself returned that name. For example, Action "A" with Elements
            // {"1","2"} gives action="A 1 2".
            if (name == $"key_{key.Id}")
                SetAttribute(element, "action", JoinAction(key.Action, key.Elements));
            root.AppendChild(element);
        });
        config.Leds.ForEach(led =>
        {
            // The LED's Id is carried only by the element name (Id 2 gives led_2), so no id
            // attribute is written.
            var element = document.CreateElement($"led_{led.Id}");
            SetAttribute(element, "mode", JoinAction(led.Mode, led.Elements));
            SetAttribute(element, "sound", led.Sound);
            root.AppendChild(element);
        });
        config.PublicLeds.ForEach(led =>
        {
            // Public LEDs are named by Type, appended to "led" with no underscore, unlike the
            // numbered LEDs above.
            var element = document.CreateElement($"led{led.Type}");
            SetAttribute(element, "use", led.Use);
            SetAttribute(element, "sound", led.Sound);
            SetAttribute(element, "device", led.Device);
            root.AppendChild(element);
        });
        config.Sections.ForEach(section =>
        {
            var element = document.CreateElement("section");
            SetAttribute(element, "id", section.Id);
            SetAttribute(element, "zone", section.Zone);
            // A null or empty list writes no attribute, because JoinList returns null for it.
            SetAttribute(element, "fireZone", JoinList(section.FireZone));
            SetAttribute(element, "leakageDevice", JoinList(section.LeakageDevice));
            SetAttribute(element, "doorDevice", JoinList(section.DoorDevice));
            SetAttribute(element, "doneOkDevice", JoinList(section.DoneOkDevice));
            SetAttribute(element, "leakageSound", section.LeakageSound);
            root.AppendChild(element);
        });
        AddButtons(document, root, config.Buttons);
        // Keys, LEDs, sections and buttons are all built here by hand rather than through
        // AddAttributes.
        AddAuxData(root, config.AuxDate);
        return (root, config);
    }

    public static XmlElement AddModbusConfig(XmlDocument document, Device device, bool shouldConvertToRS = false)
    {
        var config = BuilderModbusConfig.BuildModbusConfig((Modbus)device, shouldConvertToRS);
        var root = document.CreateElement(RootName);
        AddAttributes(root, config);
        config.Tags.ForEach(item => root.AppendChild(CreateElement(document, "tag", item)));
        return root;
    }

    #endregion

    #region Check before writing

    /// <summary>
    /// Checks the panels and display units about to be written. When any of them has an error or
    /// a warning, the check window lets the user tick which to write; closing it without OK
    /// cancels the whole write (IsNeedReturn = true).
    /// </summary>
    public static (bool IsNeedReturn, List<Panel> Panels, List<Device> Keyboards) IsNeedReturn(List<Panel> panels, List<Device> keyboards)
    {
        // With no panels and no device carrying a Keyboard, nothing is checked and both input
        // lists come back unchanged.
        if (!panels.Any() && !keyboards.Any(item => item.Keyboard != null))
            return (false, panels, keyboards);

        // Panels without logical elements are left out of the check, and only devices with a
        // Keyboard are passed.
        var check = new CheckConfigurationViewModel(panels.Where(item => item.LogicalElements.Any()).ToList(),
            keyboards.Where(item => item.Keyboard != null).ToList());
        // Any Error.Item1 other than ErrorType.None, warnings included, opens the window.
        if (check.Elements.All(item => item.Error.Item1 is ErrorType.None))
            return (false, panels, keyboards);

        var window = new NeedWriteConfigurationWindow
        {
            DataContext = check,
            Owner = App.CurrentWindow,
            WindowStartupLocation = WindowStartupLocation.CenterOwner
        };
        // Cancel or closing the window returns empty lists along with IsNeedReturn true, so the
        // caller has nothing to write.
        if (window.ShowDialog(MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            return (true, new List<Panel>(), new List<Device>());

        // Selection is matched by element GUID text. A panel is kept if any of its logical
        // elements was ticked, and a device only if its own Keyboard was ticked, so panels without
        // logical elements and devices without a Keyboard are dropped here.
        var checkedIds = check.Elements.OfType<CheckErrorElement>().Where(item => item.Check)
            .Select(item => item.ElementId).ToHashSet();
        return (false,
            panels.Where(item => item.LogicalElements.Any(it => checkedIds.Contains(it.ElementGuid.ToString()))).ToList(),
            keyboards.Where(item => item.Keyboard != null && checkedIds.Contains(item.Keyboard.ElementGuid.ToString())).ToList());
    }

    #endregion

    #region Writing

    private static XmlElement CreatePanel(XmlDocument document, XmlPanel panel)
    {
        var element = document.CreateElement("panel");
        SetAttribute(element, "id", panel.Id);
        SetAttribute(element, "serial", panel.Serial);
        SetAttribute(element, "type", panel.Type);
        SetAttribute(element, "showMsg", panel.ShowMsg);
        // A missing TextForLoading gives the panel element empty text.
        element.InnerText = panel.TextForLoading ?? string.Empty;
        return element;
    }

    private static XmlElement CreateElement(XmlDocument document, string name, object model, string text = null)
    {
        var element = document.CreateElement(name);
        AddAttributes(element, model);
        // Only a non-null text is set; device elements get TextForLoading this way, and the other
        // callers pass none.
        if (text != null)
            element.InnerText = text;
        return element;
    }

    /// <summary>
    /// A null button list writes nothing.
    /// </summary>
    private static void AddButtons(XmlDocument document, XmlElement root, IEnumerable<XmlButton> buttons) =>
        buttons?.ForEach(button =>
        {
            var element = document.CreateElement("iButton");
            SetAttribute(element, "code", button.Code);
            SetAttribute(element, "enable", JoinList(button.Enable));
            SetAttribute(element, "action", JoinAction(button.Action, button.Elements));
            root.AppendChild(element);
        });

    /// <summary>
    /// Writes every text and number property of the model as an attribute; the element text
    /// (Name, TextForLoading), the script, lists, byte arrays and enums are written by their
    /// callers.
    /// </summary>
    private static void AddAttributes(XmlElement element, object model)
    {
        foreach (var property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexers are skipped because GetValue would need index arguments. Name,
            // TextForLoading and Script are written as element text or as their own elements
            // instead.
            if (property.GetIndexParameters().Length > 0 || property.Name is "Name" or "TextForLoading" or "Script")
                continue;
            // Properties of any other type are not written here, so their callers must write them
            // explicitly if needed.
            if (property.PropertyType != typeof(string) && property.PropertyType != typeof(int) && property.PropertyType != typeof(long))
                continue;

            // Names listed in AttributeNames win; otherwise the first letter is lowered, e.g.
            // ModbusBaud gives modbus_baud from the table, while a property named Serial would
            // give serial.
            var name = AttributeNames.TryGetValue(property.Name, out var special)
                ? special
                : char.ToLowerInvariant(property.Name[0]) + property.Name[1..];
            SetAttribute(element, name, property.GetValue(model)?.ToString());
        }
    }

    private static void SetAttribute(XmlElement element, string name, string value)
    {
        // Only null is dropped; an empty string is still written as an empty attribute.
        if (value != null)
            element.SetAttribute(name, value);
    }

    private static void AddAuxData(XmlElement root, byte[] auxData)
    {
        if (auxData == null)
            return;

        var element = root.OwnerDocument.CreateElement("auxData");
        // Bytes become two-digit uppercase hex separated by spaces, e.g. {0x0A, 0xFF} gives "0A
        // FF". An empty array still appends an auxData element with empty text.
        element.InnerText = string.Join(" ", auxData.Select(item => item.ToString("X2")));
        root.AppendChild(element);
    }

    /// <summary>
    /// A null action writes nothing even when elements exist, and null elements leave the action
    /// alone. For example, "A" with {"1","2"} gives "A 1 2".
    /// </summary>
    private static string JoinAction(string action, IEnumerable<string> elements) =>
        action == null ? null : string.Join(" ", new[] { action }.Concat(elements ?? Enumerable.Empty<string>()));

    /// <summary>
    /// A null or empty list gives null, so no attribute is written; {"3","5"} gives "3 5".
    /// </summary>
    private static string JoinList(IEnumerable<string> items) =>
        items == null || !items.Any() ? null : string.Join(" ", items);

    #endregion
}
